// Stand-in for NGUI: widgets, labels, sprites, panels and sliders as plain value holders, and a panel alpha tween.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int depth;
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize = 16;
}

public class UI2DSprite : UIWidget {
	public float fillAmount = 1f;
}

public class UISprite : UIWidget {
}

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
}

public class UISlider : MonoBehaviour {
	/// <summary>
	/// A plain field here, whereas NGUI's slider notifies listeners when its value changes.
	/// </summary>
	public float value;
}

public class TweenAlpha : MonoBehaviour {
	float from, to, duration, elapsed;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tw = go.GetComponent<TweenAlpha>();
		if (tw == null) tw = go.AddComponent<TweenAlpha>();
		// Only a UIPanel's alpha is tweened here, whereas NGUI's TweenAlpha also fades widgets.
		UIPanel panel = go.GetComponent<UIPanel>();
		tw.from = panel != null ? panel.alpha : alpha;
		tw.to = alpha;
		tw.duration = duration;
		tw.elapsed = 0f;
		tw.enabled = true;
		if (duration <= 0f) tw.Step(0f);
		return tw;
	}

	void Update() {
		Step(Time.deltaTime);
	}

	void Step(float dt) {
		elapsed += dt;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.alpha = Mathf.Lerp(from, to, t);
		if (t >= 1f) enabled = false;
	}
}
