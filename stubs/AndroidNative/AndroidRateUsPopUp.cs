// Stand-in for the Android native plug-in: the native rate-us dialog as a scene object whose buttons are its handlers.
using System;
using UnityEngine;

/// <summary>
/// Prints the dialog instead of showing it natively; Rate prints the link instead of opening it.
/// </summary>
public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidRateUsPopUp : MonoBehaviour {

	public event Action<AndroidDialogResult> OnComplete;
	public string url;

	public static AndroidRateUsPopUp Create(string title, string text, string url) {
		GameObject go = new GameObject("AndroidRateUsPopUp");
		DontDestroyOnLoad(go);
		AndroidRateUsPopUp popup = go.AddComponent<AndroidRateUsPopUp>();
		popup.url = url;
		Console.WriteLine("[dialog] " + title + ": " + text + " (Rate / Remind / Decline)");
		return popup;
	}

	public void Rate() {
		Console.WriteLine("[dialog] opening store page " + url);
		Close(AndroidDialogResult.RATED);
	}

	public void Remind() { Close(AndroidDialogResult.REMIND); }

	public void Decline() { Close(AndroidDialogResult.DECLINED); }

	private void Close(AndroidDialogResult result) {
		Destroy(gameObject);
		if (OnComplete != null) OnComplete(result);
	}
}
