// Stand-in for the Facebook SDK: init, login and the app-invite dialog, which sends to the friends in FB_INVITE_TO.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FBResult {
	public string Text;

	public FBResult(string text) { Text = text; }
}

public static class FB {

	private static bool loggedIn = false;
	private static long lastRequestId = 0;

	static FB() {
		Engine.Resetting += () => { loggedIn = false; lastRequestId = 0; };
	}

	public static bool IsLoggedIn { get { return loggedIn; } }

	public static void Init(Action onInit, Action<bool> onHideUnity = null, string authResponse = null) {
		// Calls onInit at once and never calls onHideUnity, where the SDK initialises
		// asynchronously.
		if (onInit != null) onInit();
	}

	public static void Login(string scope, Action<FBResult> callback) {
		// Login always succeeds here, whereas the SDK shows a login dialog that the player can
		// cancel.
		loggedIn = true;
		Console.WriteLine("[facebook] logged in (" + scope + ")");
		if (callback != null) callback(new FBResult("{\"is_logged_in\":true}"));
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients,
		string data, string title, Action<FBResult> callback) {
		List<string> ids = new List<string>();
		string env = Environment.GetEnvironmentVariable("FB_INVITE_TO");
		if (to != null) ids.AddRange(to);
		else if (env != null)
			foreach (string id in env.Split(',')) if (id.Trim().Length > 0) ids.Add(id.Trim());
		if (maxRecipients.HasValue && ids.Count > maxRecipients.Value) ids.RemoveRange(maxRecipients.Value, ids.Count - maxRecipients.Value);
		string request = (1000000000000000 + ++lastRequestId).ToString();
		Console.WriteLine("[facebook] invite " + title + ": " + message + " sent to " + ids.Count + " friends");
		string text = "{\"request\":\"" + request + "\",\"to\":[" + (ids.Count > 0 ? "\"" + string.Join("\",\"", ids) + "\"" : "") + "]}";
		if (callback != null) callback(new FBResult(text));
	}
}
