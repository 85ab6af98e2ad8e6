// The host's part: registers the game's scenes, loads "Preloading", runs frames and turns stdin lines into taps.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

static class Program
{
	/// <summary>The methods that take a purchase's result: only the billing service calls them.</summary>
	static readonly HashSet<string> purchaseResults = new HashSet<string> {
		"RENVATEC_API.OnProductBought", "RENVATEC_API.onProductFailed", "StoreMenuUI.BoughtHearts", "StoreMenuUI.BoughtAds",
		"RENVATEC.googleBillingSupported", "RENVATEC.googlePurchasesForUser", "RENVATEC.googlePurchaseSucceededEvent", "RENVATEC.googleConsumePurchaseSucceededEvent" };

	static void Main()
	{
		// An unset or empty PREFS_FILE becomes the full path of player.prefs in the current
		// directory; a value already given is kept.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PREFS_FILE")))
			Environment.SetEnvironmentVariable("PREFS_FILE", Path.GetFullPath("player.prefs"));
		Scenes.Register();
		Engine.LoadNow("Preloading");
		Run(3);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped without an echo; the others are
			// echoed trimmed, so the output follows the command it answers.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			// quit and end of input both leave the loop, so prefs are saved either way; a bare
			// wait runs 1 second; any line that is not a command and has two or more words is a
			// tap followed by one frame.
			if (words[0] == "quit") break;
			else if (words[0] == "wait") Run(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1);
			else if (words[0] == "background" || words[0] == "foreground") { Engine.ApplicationPause(words[0] == "background"); Engine.Frame(); }
			else if (words[0] == "show") foreach (GameObject root in Engine.Roots()) Show(root, 0);
			else if (words.Length < 2) Console.WriteLine("[player] a tap is: <object> <method> [args]");
			else { Tap(words[0], words[1], words.Skip(2).ToArray()); Engine.Frame(); }
		}
		PlayerPrefs.Save();
	}

	/// <summary>Calls the method on each component of the active object of that name that has it; with no such
	/// object, a public static method of the game's class of that name (a call the gameplay would make).</summary>
	static void Tap(string objectName, string method, string[] args)
	{
		// An active object of that name wins; only when none exists is the name looked up as a
		// type in the assembly holding Scenes, whose static methods are searched instead of the
		// components' instance methods.
		GameObject go = GameObject.Find(objectName);
		object[] targets = go != null ? go.GetComponents<Component>() : new object[0];
		Type type = go == null ? typeof(Scenes).Assembly.GetType(objectName) : null;
		BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (type != null ? BindingFlags.Static : BindingFlags.Instance);
		if (go == null && type == null) { Console.WriteLine("[player] no active object '" + objectName + "'"); return; }
		bool called = false;
		foreach (object target in type != null ? new object[] { null } : targets)
		{
			// The first method of that name whose parameter counts fit the arguments: for M(int a,
			// float b = 1), 'Obj M 3' fits with b at its default 1, while 'Obj M' does not.
			// Overloads are not told apart by argument type.
			MethodInfo m = (type ?? target.GetType()).GetMethods(flags).FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Count(p => !p.IsOptional) <= args.Length && mi.GetParameters().Length >= args.Length);
			if (m == null) continue;
			called = true;
			// A purchase-result method stops the whole tap, so no later component is tried.
			if (purchaseResults.Contains(m.DeclaringType.Name + "." + m.Name)) { Console.WriteLine("[player] a purchase goes through `RENVATEC purchaseItem <id>`"); return; }
			ParameterInfo[] ps = m.GetParameters();
			object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
			// Only the given arguments are checked, since a default filling a later slot may
			// itself be null.
			int wrong = Array.FindIndex(values, 0, args.Length, v => v == null);
			if (wrong >= 0) { Console.WriteLine("[player] argument '" + args[wrong] + "' does not convert to " + ps[wrong].ParameterType.Name); return; }
			try { m.Invoke(target, values); }
			catch (TargetInvocationException ex) { Console.WriteLine("[exception] " + ex.InnerException); }
		}
		if (!called) Console.WriteLine("[player] '" + objectName + "' has no method " + method + " for " + args.Length + " argument(s)");
	}

	/// <summary>Runs frames at the engine's 60 a second of real time, as the device does.</summary>
	static void Run(float seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// The frame count is seconds times 60, rounded: 'wait 0.5' runs 30 frames, and 'wait
		// 0.005' rounds 0.3 down to none.
		for (int i = 1; i <= (int)Math.Round(seconds * 60); i++)
		{
			Engine.Frame();
			TimeSpan due = TimeSpan.FromSeconds(i / 60.0);
			// Frame i is due i/60 s after the start; sleeping only when ahead lets late frames run
			// back to back until they catch up.
			if (due > clock.Elapsed) Thread.Sleep(due - clock.Elapsed);
		}
	}

	/// <summary>The argument as the parameter's type, or null when it does not convert.</summary>
	static object Convert(string text, Type type)
	{
		try
		{
			if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
			if (type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
			if (type == typeof(bool)) return bool.Parse(text);
			if (type == typeof(Vector3))
			{
				// A Vector3 is written x,y or x,y,z: '1,2' gives (1, 2, 0), while '1' fails on
				// v[1] and yields null.
				float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
			}
			if (type.IsEnum) return Enum.Parse(type, text);
			return type.IsAssignableFrom(typeof(string)) ? text : null;
		}
		catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException || ex is IndexOutOfRangeException) { return null; }
	}

	static void Show(GameObject go, int depth)
	{
		if (!go.activeSelf) return;
		UILabel label = go.GetComponent<UILabel>();
		Console.WriteLine(new string(' ', depth * 2) + go.name + (label != null ? " \"" + label.text + "\"" : ""));
		foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
	}
}
