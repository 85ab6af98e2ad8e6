/*
 * Moves its object back and forth around a fixed local centre once StartAnim is called. Each time
 * it reaches its target, Update picks a random distance and the other of two fixed directions,
 * then travels there at constant speed.
 */
using UnityEngine;

public class Floating : MonoBehaviour {
	public bool isFloat;
	Vector3 target;
	Vector3 from;
	Vector3 center;
	float startTime;
	float journeyLength;

	Vector3 preCalculation;
	float range = 100;
	float speed = 40;
	bool toLeft = true;
	// Use this for initialization
	void Awake () {
		//initialize
		center = new Vector3(-31f, 56f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if(isFloat) {
			if(samePosition(target, transform.localPosition)) {
				range = Random.Range(40, 140);
				toLeft = !toLeft;
				if(toLeft) {
					preCalculation = new Vector3(range* Mathf.Cos(0.654498469f), range * Mathf.Sin(0.654498469f), 0f);
				}
				else { 
					preCalculation = new Vector3(range* Mathf.Cos(3.796091014f), range * Mathf.Sin(3.796091014f), 0f);
				}
				target = center + preCalculation;
				startTime = Time.time;
				journeyLength = Vector3.Distance(transform.localPosition, target);
				from = transform.localPosition;
			}

			// Lerp clamps the fraction at 1, so the object rests on the target, where samePosition
			// starts the next leg.
			float distCovered = (Time.time - startTime)*speed;
			float fracJourney = distCovered/journeyLength;
			transform.localPosition = Vector3.Lerp(from, target, fracJourney);
		}
	}
	
	public void StartAnim() {
		isFloat = true;
		// Targeting the current position makes the first Update choose a real destination at once.
		target = transform.localPosition;
	}


	bool samePosition(Vector3 a, Vector3 b) {
		Vector3 diff = a - b;
		float ERROR_RANGE = 2;
		if(Mathf.Abs(diff.x) < ERROR_RANGE && Mathf.Abs(diff.y) < ERROR_RANGE) return true;
		return false;
	}
}
