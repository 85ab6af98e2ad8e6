// Stand-in for the game engine's player loop: frames, lifecycle messages, invokes, coroutines, scene loads, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: the player and the tests drive the game through it.</summary>
	public static class Engine
	{
		internal struct Pending { public MonoBehaviour owner; public string method; public float due; }
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		internal static string pendingLevel;

		/// <summary>Raised by Reset before objects, time and PlayerPrefs are cleared; stand-ins clear their state here.</summary>
		public static event Action Resetting;
		/// <summary>Every exception thrown by a script during a message, invoke or coroutine.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static bool HasScene(string name) { return scenes.ContainsKey(name); }
		public static IEnumerable<GameObject> Roots() { foreach (GameObject go in Live()) if (go.transform.parent == null) yield return go; }

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static List<GameObject> Live() { return objects; }

		public static void Reset()
		{
			Resetting?.Invoke();
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); invokes.Clear(); coroutines.Clear(); Errors.Clear();
			pendingLevel = null; building = false;
			Time.time = 0;
			Application.loadedLevelName = "";
			PlayerPrefs.Reset();
			AndroidJavaObject.Calls.Clear();
			Random.InitState(0);
		}

		/// <summary>Loads a scene at once (the host's first scene).</summary>
		public static void LoadNow(string name)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep && !go.destroyed) DestroyGameObject(go);
			Application.loadedLevelName = name;
			building = true;
			try { scenes[name](); } finally { building = false; }
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Refresh(go);
		}

		public static void Run(float seconds) { for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame(); }

		/// <summary>One frame: pending Starts, Updates, due invokes and coroutines, OnGUI, then a pending level load.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			List<Behaviour> all = Behaviours();
			foreach (Behaviour b in all)
				if (!b.started && b.enableSent && Running(b)) { b.started = true; Call(b, "Start", null, false); }
			foreach (Behaviour b in all)
				if (b.started && Running(b)) Call(b, "Update", null, false);
			foreach (Pending p in invokes.ToArray())
			{
				if (p.due > Time.time + 1e-4f || !invokes.Remove(p)) continue;
				if (!p.owner.destroyed) Call(p.owner, p.method, null, false);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.wakeAt <= Time.time + 1e-4f) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Behaviour b in Behaviours())
				if (b.started && Running(b)) Call(b, "OnGUI", null, false);
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadNow(level); }
		}

		/// <summary>Sends OnApplicationPause(paused) to every active component, as the device does.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (Behaviour b in Behaviours()) if (b.gameObject.activeInHierarchy && b.awoken) Call(b, "OnApplicationPause", paused, false);
		}

		static bool Running(Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }
		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray()) if (c is Behaviour b) list.Add(b);
			return list;
		}

		internal static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Report(ex); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				// Yielding a Coroutine here resumes on the next frame. Unity instead waits until
				// that coroutine has finished.
				if (y is Coroutine) { c.wakeAt = Time.time; return; }
				c.wakeAt = y is WaitForSeconds w ? Time.time + w.seconds : Time.time + Time.deltaTime / 2;
				return;
			}
			c.done = true;
		}

		/// <summary>Runs Awake/OnEnable/OnDisable for go and its children after an activation change.</summary>
		internal static void Refresh(GameObject go)
		{
			if (building || go.prefab || go.destroyed) return;
			bool live = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (live && !b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
				if (b.destroyed || go.destroyed) return;
				bool on = live && b.enabled && go.activeInHierarchy;
				if (on && !b.enableSent) { b.enableSent = true; Call(b, "OnEnable", null, false); }
				else if (!on && b.enableSent)
				{
					b.enableSent = false;
					Call(b, "OnDisable", null, false);
					if (!go.activeInHierarchy) foreach (Coroutine co in coroutines) if (co.owner == (object)b) co.done = true;
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void DestroyGameObject(GameObject go)
		{
			foreach (Transform t in go.transform.children.ToArray()) DestroyGameObject(t.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
			go.transform.SetParent(null);
			objects.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				if (b.enableSent) { b.enableSent = false; Call(b, "OnDisable", null, false); }
				c.destroyed = true;
				if (b.awoken) Call(b, "OnDestroy", null, false);
			}
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
			invokes.RemoveAll(p => p.owner == (object)c);
			foreach (Coroutine co in coroutines) if (co.owner == (object)c) co.done = true;
		}

		/// <summary>Marks go (and its children) as a prefab: kept out of the scene, only copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform t in go.transform.children) Prefab(t.gameObject);
			return go;
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a message by name (private ones too); exceptions are printed and recorded, as the engine logs them.</summary>
		internal static bool Call(Component target, string name, object arg, bool withArg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			try { m.Invoke(target, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException ex) { Report(ex.InnerException); }
			return true;
		}

		static void Report(Exception ex)
		{
			Errors.Add(ex);
			Console.WriteLine("[exception] " + ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}

		/// <summary>Copies a GameObject (or a component's GameObject) with its children and components; references
		/// inside the copied hierarchy point at the copies, as the engine's Instantiate does.</summary>
		internal static Object Clone(Object original)
		{
			GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true) { tag = src.tag, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			go.transform.SetParent(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
				n.gameObject = go;
				n.name = go.name;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.children) CopyTree(t.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(Behaviour) && f.Name != "_enabled") continue;
					// Every instance field of the script's own types is copied, including private
					// and non-serialized ones. Unity's Instantiate copies only serialized fields
					// and leaves the others as the constructor and initialisers set them.
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
						for (int i = 0; i < a.Length; i++) { object e = a.GetValue(i); na.SetValue(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e, i); }
						v = na;
					}
					// A list, or an array of non-engine values, is shared by reference between
					// original and clone. Unity gives the clone its own copy of each serialized
					// list or array.
					f.SetValue(to, v);
				}
		}
	}
}
