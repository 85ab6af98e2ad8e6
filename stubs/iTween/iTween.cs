// Stand-in for iTween: move and scale tweens over game time with delay, easing and an oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutCubic, easeInCubic, easeInOutQuad }

	bool scaling, local, started, stopped;
	Vector3 from, to;
	float time, delay, elapsed;
	EaseType? ease;
	string oncomplete;
	GameObject oncompletetarget;
	object oncompleteparams;

	/// <summary>
	/// An odd argument count silently drops the last key here, unlike iTween, whose Hash logs an
	/// error and returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, false, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, true, true); }

	/// <summary>
	/// Only the Vector3 position or scale, islocal, time, delay, easetype and the oncomplete keys
	/// are read; iTween's other keys, such as speed or looptype, are ignored in this stub.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, bool scaling, bool isFrom) {
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLower()] = e.Value;
		iTween tw = target.AddComponent<iTween>();
		tw.scaling = scaling;
		tw.local = a.ContainsKey("islocal") && (bool)a["islocal"];
		tw.to = (Vector3)a[scaling ? "scale" : "position"];
		tw.time = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
		tw.delay = a.ContainsKey("delay") ? Convert.ToSingle(a["delay"]) : 0f;
		if (a.ContainsKey("easetype")) tw.ease = (EaseType)a["easetype"];
		tw.oncomplete = a["oncomplete"] as string;
		tw.oncompletetarget = a.ContainsKey("oncompletetarget") ? (GameObject)a["oncompletetarget"] : target;
		tw.oncompleteparams = a["oncompleteparams"];
		if (isFrom) {
			tw.from = tw.to;
			tw.to = tw.Get();
			tw.Set(tw.from);
			tw.Begin();
		}
	}

	void Begin() {
		started = true;
		foreach (iTween other in GetComponents<iTween>()) {
			if (other != this && other.started && !other.stopped && other.scaling == scaling) {
				other.stopped = true;
				Destroy(other);
			}
		}
	}

	Vector3 Get() {
		if (scaling) return transform.localScale;
		return local ? transform.localPosition : transform.position;
	}

	void Set(Vector3 v) {
		if (scaling) transform.localScale = v;
		else if (local) transform.localPosition = v;
		else transform.position = v;
	}

	float Ease(float t) {
		if (ease == null) return 1f - (float)Math.Pow(2.0, -10.0 * t);
		switch (ease.Value) {
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
			default: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		}
	}

	void Update() {
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) {
			from = Get();
			Begin();
		}
		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		if (t < 1f) {
			Set(from + (to - from) * Ease(t));
			return;
		}
		Set(to);
		stopped = true;
		Destroy(this);
		if (oncomplete != null && oncompletetarget != null) oncompletetarget.SendMessage(oncomplete, oncompleteparams);
	}
}
