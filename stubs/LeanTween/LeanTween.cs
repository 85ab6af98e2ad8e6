// Stand-in for LeanTween: scale and sprite-alpha tweens over game time, run by a hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only easeOutExpo exists here, whereas LeanTween itself offers many more ease types.
/// </summary>
public enum LeanTweenType { easeOutExpo }

public class LTDescr {
	internal GameObject target;
	internal bool isAlpha, started;
	internal Vector3 from, to;
	internal float time, delay, passed;
	internal LeanTweenType? ease;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }

	float Get() {
		return target.GetComponent<SpriteRenderer>().color.a;
	}

	// Returns false when the tween is over.
	internal bool Step(float dt) {
		passed += dt;
		if (passed < delay) return true;
		if (!started) {
			started = true;
			from = isAlpha ? new Vector3(Get(), 0f, 0f) : target.transform.localScale;
		}
		float t = time > 0f ? Mathf.Clamp01((passed - delay) / time) : 1f;
		float f = t >= 1f ? 1f : ease == null ? t : 1f - (float)Math.Pow(2.0, -10.0 * t);
		Vector3 v = from + (to - from) * f;
		if (isAlpha) {
			SpriteRenderer sr = target.GetComponent<SpriteRenderer>();
			Color c = sr.color;
			sr.color = new Color(c.r, c.g, c.b, v.x);
		} else {
			target.transform.localScale = v;
		}
		return t < 1f;
	}
}

public class LeanTween {
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static GameObject runner;

	static LeanTween() {
		Engine.Resetting += () => { tweens.Clear(); runner = null; };
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) {
		return Add(new LTDescr { target = gameObject, to = to, time = time });
	}

	public static LTDescr alpha(GameObject gameObject, float to, float time) {
		return Add(new LTDescr { target = gameObject, isAlpha = true, to = new Vector3(to, 0f, 0f), time = time });
	}

	static LTDescr Add(LTDescr d) {
		if (runner == null) {
			runner = new GameObject("~LeanTween");
			runner.AddComponent<LeanTweenRunner>();
			UnityEngine.Object.DontDestroyOnLoad(runner);
		}
		tweens.Add(d);
		return d;
	}

	internal static void Tick(float dt) {
		foreach (LTDescr d in tweens.ToArray()) {
			if (d.target == null || !d.Step(dt)) tweens.Remove(d);
		}
	}
}

class LeanTweenRunner : MonoBehaviour {
	void Update() {
		LeanTween.Tick(Time.deltaTime);
	}
}
