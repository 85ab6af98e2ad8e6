// Stand-in for Flurry analytics: prints sessions and events and keeps a record of them.
using System.Collections.Generic;
using UnityEngine;

public class FlurryPlugin {
	static FlurryPlugin instance;

	public string ApiKey;
	public bool sessionActive;
	public List<string> events = new List<string>();

	static FlurryPlugin() {
		Engine.Resetting += () => instance = null;
	}

	public static FlurryPlugin getInstance() {
		if (instance == null) instance = new FlurryPlugin();
		return instance;
	}

	public void start() {
		sessionActive = true;
		System.Console.WriteLine("[analytics] session start");
	}

	public void end() {
		sessionActive = false;
		System.Console.WriteLine("[analytics] session end");
	}

	/// <summary>
	/// Events are only printed and kept in memory here, whereas Flurry sends them to its servers.
	/// </summary>
	public void log(string ev) {
		events.Add(ev);
		System.Console.WriteLine("[analytics] " + ev);
	}
}
