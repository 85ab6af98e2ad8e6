/*
 * Flashes a UI2DSprite to a grey level and back when it is pressed. OnPress arms a cycle that
 * Update plays frame by frame, easing the red channel toward animateColor, then back to the
 * starting value, and writing it to all three channels.
 */
using UnityEngine;

[RequireComponent (typeof(UI2DSprite))]
public class ButtonHoverBehaviour : MonoBehaviour {
	
	[Tooltip("The speed of flashing animation")]
	public float speed = 10;
	[Tooltip("The alpha value of transition")]
	public float animateColor=0.7f;

	UI2DSprite imageSprite;
	bool isHovering;
	bool isAnimating;
	float targetColorValue;
	float originalColorValue;
	bool wasDisabled;
	float fineTuningLastStep =0.01f;
	// Use this for initialization

	void Start () {

		imageSprite = GetComponent<UI2DSprite>();
		// Only the red channel is read here and in Update, so the sprite is treated as grey; this
		// value is the level every cycle returns to.
		originalColorValue = imageSprite.color.r;
		targetColorValue = animateColor;
	}
	
	// Update is called once per frame
	void Update () {
		if(isHovering) {
			isAnimating = true;
			isHovering = false;
		}

		if(isAnimating) {
			float colorValueAnimated = imageSprite.color.r;// start value
			// Covers a fraction of the remaining gap each frame: with speed 10 at 0.016 s, going
			// from 1.0 toward 0.7 gives 1.0 + (0.7 - 1.0) * 0.16 = 0.952.
			colorValueAnimated = Mathf.Lerp(colorValueAnimated, targetColorValue, Time.deltaTime * speed);

			// Snapping to the exact target lets the equality test below hold; the first arrival
			// turns back toward the original, the second ends the cycle.
			if(Mathf.Abs(colorValueAnimated - targetColorValue) < fineTuningLastStep) {
				imageSprite.color = new Color(targetColorValue, targetColorValue, targetColorValue);
				if(targetColorValue == originalColorValue) {
					isAnimating = false;
				}
				else {
					targetColorValue = originalColorValue;
				}
			}
			else {
				imageSprite.color = new Color(colorValueAnimated, colorValueAnimated, colorValueAnimated);
			}
		}
	}

	void initState() {
		// to make start value for animating
		if(imageSprite != null) {
			imageSprite.color = new Color(originalColorValue, originalColorValue, originalColorValue);
		}
		targetColorValue = animateColor;
	}

	void resetState() {
		initState();
		isHovering = false;
		isAnimating = false;
	}

	void tryAnimate() {
		if(!isAnimating) {
			isHovering = true;
			initState();
		}
	}

	void OnEnable() {
		// Skipped on the first enable; after a disable it clears a cycle cut off midway.
		if(wasDisabled) {
			resetState();
			wasDisabled = false;
		}
	}
	void OnDisable() {
		wasDisabled = true;
	}





	void OnPress(bool pressed) {
		if(pressed) tryAnimate();
	}
}
