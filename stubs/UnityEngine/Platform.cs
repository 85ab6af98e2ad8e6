// Stand-in for the game engine's platform classes: application, saved prefs, screen, quality, device and Android JNI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate;
		/// <summary>Loads the named scene at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			if (!Engine.HasScene(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it is not registered");
			Engine.pendingLevel = name;
		}
	}

	/// <summary>In memory; loaded from and saved to the file named by PREFS_FILE when that is set.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				string file = Environment.GetEnvironmentVariable("PREFS_FILE");
				if (!string.IsNullOrEmpty(file) && File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}
		internal static void Reset() { values = null; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static void Save()
		{
			string file = Environment.GetEnvironmentVariable("PREFS_FILE");
			if (string.IsNullOrEmpty(file)) return;
			File.WriteAllLines(file, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}
	}

	public struct Resolution { public int width, height; }

	/// <summary>Size from SCREEN=WxH, 1080x1920 by default.</summary>
	public static class Screen
	{
		static int Part(int i)
		{
			string s = Environment.GetEnvironmentVariable("SCREEN");
			string[] p = string.IsNullOrEmpty(s) ? new string[0] : s.ToLowerInvariant().Split('x');
			// The size comes from the SCREEN variable rather than a device and is read again on
			// each access. A value like "1080" with no second part gives 1080x1920.
			return p.Length == 2 && int.TryParse(p[i], out int v) ? v : (i == 0 ? 1080 : 1920);
		}
		public static int width { get { return Part(0); } }
		public static int height { get { return Part(1); } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class Resources
	{
		/// <summary>
		/// Empty body. Unity frees unused assets here and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[device] vibrate"); }
	}

	public static class GUILayout
	{
		public static void Label(string text) { Console.WriteLine("[gui] " + text); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class AndroidJNI
	{
		/// <summary>
		/// Attaches nothing and always returns 0.
		/// </summary>
		public static int AttachCurrentThread() { return 0; }
	}

	/// <summary>A device stand-in: each static call is printed and recorded in Calls.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		/// <summary>
		/// Reads no Java field. Any type other than AndroidJavaObject gives its default, so
		/// GetStatic&lt;int&gt; is 0.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T); }
		public void CallStatic(string methodName, params object[] args)
		{
			string call = className + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")";
			Calls.Add(call);
			Console.WriteLine("[device] " + call);
		}
		public override string ToString() { return className; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
