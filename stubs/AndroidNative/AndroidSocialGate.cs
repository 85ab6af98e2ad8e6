// Stand-in for the Android native plug-in: the system share sheet, printed.
using System;
using UnityEngine;

public static class AndroidSocialGate {

	public static string lastSharedMessage = null;

	static AndroidSocialGate() {
		Engine.Resetting += () => { lastSharedMessage = null; };
	}

	public static void StartShareIntent(string title, string message, string files) {
		lastSharedMessage = message;
		Console.WriteLine("[share] " + title + ": " + message);
	}
}
