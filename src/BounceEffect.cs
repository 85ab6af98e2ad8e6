/*
 * Plays a pooled ripple effect. For type1, OnSpawned tweens four rings outward to size while
 * fading them, each ring starting slightly later than the one before. It then despawns itself back
 * to the "BounceEffects" pool. Type2 only despawns after 1.5 s. Awake records the rings' starting
 * scales so reset can restore them before every reuse.
 */
using UnityEngine;

public class BounceEffect : MonoBehaviour
{
	public enum BounceEffectType{
		type1 = 0, type2 = 1
	}
	
	public BounceEffectType bounceStyle;
	
	public float time;
	public float size;
	public GameObject[] rounds;
	float[] alphas;
	Vector3[] scales;

	/// <summary>
	/// Restores the rings before despawning, so the next spawn of this reused instance starts from
	/// its resting look.
	/// </summary>
	public void suicide(){
		reset();
		PathologicalGames.PoolManager.Pools["BounceEffects"].Despawn(transform);
	}
	
	void Awake()
	{
		switch(bounceStyle){
			case BounceEffectType.type1:
				alphas = new float[4];
				scales = new Vector3[4];
				for(int i=0; i<rounds.Length; i++){
					// Captured once per instance; reset relies on scales to undo the scale tweens.
					alphas[i] = rounds[i].GetComponent<SpriteRenderer>().color.a;
					scales[i] = rounds[i].transform.localScale;
				}
				break;
			case BounceEffectType.type2:
				break;
		}
	}

	public void OnSpawned(){
		switch(bounceStyle){
			case BounceEffectType.type1:
				if(rounds[0] != null){
					reset();
					// Ring k starts growing at k*0.04 s, and fading starts 0.04 s later, except
					// ring 0, whose fade waits 0.2 s.
					LeanTween.scale(rounds[0], Vector3.one*size, time).setEase(LeanTweenType.easeOutExpo).setDelay(0);
					LeanTween.alpha(rounds[0], 0, time).setEase(LeanTweenType.easeOutExpo).setDelay(0.2f);
					LeanTween.scale(rounds[1], Vector3.one*size, time).setEase(LeanTweenType.easeOutExpo).setDelay(0.04f);
					LeanTween.alpha(rounds[1], 0, time).setEase(LeanTweenType.easeOutExpo).setDelay(0.08f);
					LeanTween.scale(rounds[2], Vector3.one*size, time).setEase(LeanTweenType.easeOutExpo).setDelay(0.08f);
					LeanTween.alpha(rounds[2], 0, time).setEase(LeanTweenType.easeOutExpo).setDelay(0.12f);
					LeanTween.scale(rounds[3], Vector3.one*size, time).setEase(LeanTweenType.easeOutExpo).setDelay(0.12f);
					LeanTween.alpha(rounds[3], 0, time).setEase(LeanTweenType.easeOutExpo).setDelay(0.16f);
				}
				// Despawns 0.08 s after the nominal tween length, although later rings' tweens
				// start up to 0.16 s late.
				Invoke("suicide", time+0.08f);
				break;
			case BounceEffectType.type2:
				Invoke("suicide", 1.5f);
				break;
		}
	}

	void reset(){
		switch(bounceStyle){
			case BounceEffectType.type1:
				for(int i=0; i<rounds.Length; i++){
					Color tmpColor = rounds[i].GetComponent<SpriteRenderer>().color;
					// Forces alpha back to 1, undoing the fade tween while keeping the ring's
					// tint.
					rounds[i].GetComponent<SpriteRenderer>().color = new Color(tmpColor.r, tmpColor.g, tmpColor.b, 1);
					rounds[i].transform.localScale = scales[i];
				}
				break;
			case BounceEffectType.type2:
				break;
		}
	}
}
