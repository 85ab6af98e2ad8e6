using UnityEngine;

public class ScoreEffect : MonoBehaviour {
	/// <summary>
	/// The pool it was spawned from.
	/// </summary>
	public string namePool;

	/// <summary>
	/// PoolManager calls this on every spawn.
	/// </summary>
	public void OnSpawned(){
		Invoke("Despawn", 0.5f);
	}

	void Despawn(){
		PathologicalGames.PoolManager.Pools[namePool].Despawn(transform);
	}
}
