// Stand-in for the Android native plug-in: sign-in to the game services, which succeeds when the device has an account.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sign-in here finishes at once inside connect, succeeding only when
/// GooglePlayManager.DeviceAccounts lists an account; the plug-in instead signs in through Google
/// Play services and reports its events later.
/// </summary>
public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult {
	public bool IsSuccess;
	private string code;

	public GooglePlayConnectionResult(bool isSuccess, string code) {
		IsSuccess = isSuccess;
		this.code = code;
	}

	public override string ToString() { return code; }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {

	public static GPConnectionState state = GPConnectionState.STATE_UNCONFIGURED;

	public static event Action<GPConnectionState> ActionConnectionStateChanged;
	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	static GooglePlayConnection() {
		Engine.Resetting += () => {
			state = GPConnectionState.STATE_UNCONFIGURED;
			ActionConnectionStateChanged = null;
			ActionPlayerConnected = null;
			ActionPlayerDisconnected = null;
			ActionConnectionResultReceived = null;
		};
	}

	private static void SetState(GPConnectionState s) {
		state = s;
		if (ActionConnectionStateChanged != null) ActionConnectionStateChanged(s);
	}

	public void connect() {
		if (state == GPConnectionState.STATE_CONNECTED || state == GPConnectionState.STATE_CONNECTING) return;
		SetState(GPConnectionState.STATE_CONNECTING);
		List<string> accounts = GooglePlayManager.DeviceAccounts();
		GooglePlayConnectionResult result;
		if (accounts.Count > 0) {
			Console.WriteLine("[services] signed in as " + accounts[0]);
			SetState(GPConnectionState.STATE_CONNECTED);
			if (ActionPlayerConnected != null) ActionPlayerConnected();
			result = new GooglePlayConnectionResult(true, "SUCCESS");
		} else {
			Console.WriteLine("[services] sign-in failed: no account on this device");
			SetState(GPConnectionState.STATE_DISCONNECTED);
			result = new GooglePlayConnectionResult(false, "SIGN_IN_REQUIRED");
		}
		if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(result);
	}
}
