/*
 * Pulses a row of sprites with the music. Every 0.08 s while RoadManager.running is set, it reads
 * BandVolume.instance.value and offsets each sprite's scale from the scale recorded in Start, one
 * sprite after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BGEffect : MonoBehaviour
{
    float updateTime = 0.08f;
    float lastTime;

	public SpriteRenderer[] sprites;
	private Vector3[] scales;
	private float[] delayQueue;

	// Use this for initialization
	void Start () {
		scales = new Vector3[sprites.Length];
		delayQueue = new float[sprites.Length];
		for(int i=0; i<scales.Length; i++){
			scales[i] = sprites[i].transform.localScale;
			delayQueue[i] = updateTime - 0.02f*i;
		}
	}

    private struct RoundData
    {
        private float delay;
        private float scalable;
    }
		
	// Update is called once per frame
    void Update()
    {
        if (RoadManager.running)
        {
            if (Time.time - lastTime > updateTime)
            {
                lastTime = Time.time;
				// Maps volume to a uniform scale offset: a value of 7 gives 7/10 - 0.5 = 0.2, and
				// a value of 0 shrinks by 0.5.
				float boxScale = BandVolume.instance.value/10f - 0.5f;
				for(int i=sprites.Length -1; i>=0;i--){
						// Sprite i is resized after i*0.02 s, so with four sprites the last one
						// lags the first by 0.06 s, still inside one 0.08 s tick.
						StartCoroutine(UpdateScale(i, boxScale, i*0.02f));
				}
            }
        }
    }

	IEnumerator UpdateScale(int index, float multiple, float delay){
		yield return new WaitForSeconds(delay);
		sprites[index].transform.localScale = new Vector3(multiple, multiple, multiple) + scales[index];
	}
}
