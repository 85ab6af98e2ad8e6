// Stand-in for the game engine's built-in components: renderers, camera, collider, animation, particles, assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	/// <summary>
	/// Width and height are ignored here, whereas Unity allocates a texture of that size.
	/// </summary>
	public class Texture2D : Texture { public Texture2D(int width, int height) { } }
	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component { }

	public class BoxCollider : Behaviour { }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// Assumes an orthographic camera with no rotation, whereas Unity applies the camera's
			// own projection and rotation.
			return new Vector3((p.x - c.x) / HalfWidth * Screen.width / 2f + Screen.width / 2f, (p.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth, c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + s.z);
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length;
		internal bool playing;
	}

	/// <summary>Named clips with a length; a played clip runs its time at its speed until it leaves 0..length.</summary>
	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public void AddClip(string clipName, float length) { states.Add(new AnimationState { name = clipName, length = length }); }
		public AnimationState this[string clipName] { get { return states.Find(s => s.name == clipName); } }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool Play() { return states.Count > 0 && Play(states[0].name); }
		public bool Play(string clipName)
		{
			AnimationState s = this[clipName];
			if (s == null) return false;
			foreach (AnimationState o in states) o.playing = false;
			if (s.speed >= 0 && s.time >= s.length) s.time = 0;
			s.playing = true;
			return true;
		}
		void Update()
		{
			foreach (AnimationState s in states)
				if (s.playing)
				{
					s.time += s.speed * Time.deltaTime;
					if (s.time > s.length || s.time < 0) { s.time = Mathf.Clamp(s.time, 0, s.length); s.playing = false; }
				}
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>Every trigger set, in order.</summary>
		public readonly List<string> triggers = new List<string>();
		/// <summary>
		/// Only records the name, whereas Unity's Animator sets a trigger parameter that drives its
		/// transitions.
		/// </summary>
		public void SetTrigger(string triggerName) { triggers.Add(triggerName); }
	}
}
