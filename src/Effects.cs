/*
 * Spawns pooled score and bounce effects at a given position, reached through the static instance
 * set in Start. Special score points use their own prefab and pool, and the pool name is stored on
 * the spawned ScoreEffect.
 */
using UnityEngine;
using PathologicalGames;
public class Effects : MonoBehaviour {

	public static Effects instance;
	private int indexScorePrefab = 4, indexBouncePrefab = 1;
	public GameObject scoreEffect4Prefab;
	public GameObject scoreEffectSpecialPrefab;
	public GameObject bounceEffectPrefab;

	public void playScoreEffect(Vector3 pos, ScoreColorPointType color) {
		
		GameObject scoreEffect = scoreEffect4Prefab;
		string poolName = "ScoreEffect";
		if(color == ScoreColorPointType.Special) {
			scoreEffect = scoreEffectSpecialPrefab;
			poolName = "ScoreEffectSpecial";
		}
		Transform prefab = 	PoolManager.Pools[poolName].Spawn(scoreEffect.transform, pos, Quaternion.identity);
		prefab.GetComponent<ScoreEffect>().namePool = poolName;
	}

	public void playBounceEffect(Vector3 pos, float angle) {
		// The angle is in degrees, about the z axis.
		PoolManager.Pools["BounceEffects"].Spawn(bounceEffectPrefab.transform, pos, Quaternion.Euler(0, 0, angle));
	}

	void Start () {
		instance = this;
	}
}
