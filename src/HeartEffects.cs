/*
 * Hides the heart sprite and shows the effect object for one second, then restores the sprite and
 * deactivates this object.
 */
using UnityEngine;

public class HeartEffects : MonoBehaviour {

	public GameObject heartEffects;
	public SpriteRenderer heartRender;
	
	public void playEffect() { 
		heartRender.enabled = false;
		heartEffects.SetActive(true);
		Invoke("deative", 1f);
	}
	void deative() {
		heartEffects.SetActive(false);
		heartRender.enabled = true;
		gameObject.SetActive(false);
	}
}
