/*
 * Flies a pooled sprite between two points while fading it, then despawns it to the FlyScore pool
 * and adds its score to GameData. SetupAnimation must run at each spawn, since it resets alpha,
 * start time and score.
 */
using UnityEngine;
using PathologicalGames;

public class FlyEffect : MonoBehaviour {

	private Vector3 target;
	private Vector3 from;
	float startTime;
	private float journeyLength;
	private float speed = 1.5f;
	private float alpha = 1.0f;
	private SpriteRenderer sprite;
	private float score;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(samePosition(target, transform.position)) {
			PoolManager.Pools["FlyScore"].Despawn(transform);
			//score update
			GameData.instance.IncreaseScore(score);
			// Zeroed so any further pass through this branch adds nothing.
			score = 0;
		}

		float distCovered = (Time.time - startTime)*speed;
		float fracJourney = distCovered/journeyLength;
		transform.position = Vector3.Lerp(from, target, fracJourney);

		// Alpha drops 0.02 per frame, not per second, reaching 0 after 50 frames.
		alpha -= 0.02f;
		sprite.color = new Color(1,1,1,alpha);

	}

	public void SetupAnimation(Vector3 fromP, Vector3 toP, float pointScore) {
		alpha = 1.0f;
		from = fromP;
		target = toP;
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, target);
		score = pointScore;
	}

	bool samePosition(Vector3 a, Vector3 b) {
		Vector3 diff = a - b;
		float ERROR_RANGE = 0.01f;
		if(Mathf.Abs(diff.x) < ERROR_RANGE && Mathf.Abs(diff.y) < ERROR_RANGE) return true;
		return false;
	}
}
