using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the player does, on a fresh engine, and taps objects the same way.</summary>
public static class Harness
{
	static readonly StringWriter output = new StringWriter();
	static readonly System.Collections.Generic.List<(FieldInfo, object)> statics = new System.Collections.Generic.List<(FieldInfo, object)>();
	static Harness()
	{
		Scenes.Register();
		foreach (Type type in typeof(Scenes).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.FullName.Contains("<")))
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, f.GetValue(null)));
	}

	/// <summary>What the game and the stand-ins printed since the last reset.</summary>
	public static string Output { get { return output.ToString(); } }

	/// <summary>A fresh process: engine, prefs, settings and the game's statics back to their start.</summary>
	public static void Reset(params string[] environment)
	{
		foreach (string name in new[] { "PREFS_FILE", "SCREEN", "NET_OFFLINE", "GOOGLE_ACCOUNTS", "FB_INVITE_TO" })
			Environment.SetEnvironmentVariable(name, null);
		for (int i = 0; i + 1 < environment.Length; i += 2) Environment.SetEnvironmentVariable(environment[i], environment[i + 1]);
		Engine.Reset();
		foreach ((FieldInfo f, object value) in statics) f.SetValue(null, value);
		output.GetStringBuilder().Clear();
		Console.SetOut(output);
	}

	/// <summary>Resets, loads "Preloading" and runs three seconds: the game is then on its menu.</summary>
	public static void Start(params string[] environment)
	{
		Reset(environment);
		Engine.LoadNow("Preloading");
		Engine.Run(3);
	}

	/// <summary>From the menu into the game's start menu: play, pass the tutorial if it shows.</summary>
	public static void StartRun()
	{
		Tap("MainMenu", "SingleMode");
		Engine.Run(1);
		if (RoadManager.tutorialModeFirstStart) { Tap("InGameUI", "UnTutorial"); Engine.Run(1); }
		Tap("StartMenu", "StartGame");
		Engine.Run(1);
	}

	/// <summary>Calls the method on each component of the active object of that name, then runs one frame.</summary>
	public static void Tap(string objectName, string method, params object[] args)
	{
		GameObject go = GameObject.Find(objectName);
		Assert.True(go != null, "no active object " + objectName);
		bool called = false;
		foreach (Component c in go.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == args.Length);
			if (m == null) continue;
			called = true;
			try { m.Invoke(c, args); } catch (TargetInvocationException ex) { throw ex.InnerException; }
		}
		Assert.True(called, objectName + " has no " + method);
		Engine.Frame();
	}

	public static T Find<T>(string objectName) where T : class { return GameObject.Find(objectName).GetComponent<T>(); }
	public static string Text(string objectName) { return Find<UILabel>(objectName).text; }
	public static bool Active(string objectName) { return GameObject.Find(objectName) != null; }
}
