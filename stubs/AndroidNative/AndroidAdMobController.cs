// Stand-in for the Android native plug-in: AdMob banners and interstitials, printed as they would show.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER, BANNER }

public class GoogleMobileAdBanner {
	public int id;
	public TextAnchor anchor;

	public void Refresh() {
		Console.WriteLine("[ads] banner " + id + " refreshed");
	}
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {

	public List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();
	public int interstitialsShown = 0;

	private bool interstitialLoaded = false;
	private int lastBannerId = 0;
	private Dictionary<string, Action> listeners = new Dictionary<string, Action>();

	/// <summary>
	/// This stub's Init ignores the id and does nothing, whereas the plug-in's Init sets up AdMob
	/// with it.
	/// </summary>
	public void Init(string id) { }

	public void SetInterstisialsUnitID(string id) { }

	public void addEventListener(string eventName, Action handler) {
		Action current;
		listeners.TryGetValue(eventName, out current);
		listeners[eventName] = current + handler;
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner();
		banner.id = ++lastBannerId;
		banner.anchor = anchor;
		banners.Add(banner);
		string side = anchor <= TextAnchor.UpperRight ? "top" : anchor >= TextAnchor.LowerLeft ? "bottom" : "middle";
		Console.WriteLine("[ads] banner " + side + " shown (id " + banner.id + ")");
		return banner;
	}

	public void DestroyBanner(int id) {
		if (banners.RemoveAll(b => b.id == id) > 0) {
			Console.WriteLine("[ads] banner " + id + " removed");
		}
	}

	public void LoadInterstitialAd() {
		interstitialLoaded = true;
		Console.WriteLine("[ads] interstitial loaded");
		Action handler;
		if (listeners.TryGetValue("on_interstitial_ad_loaded", out handler) && handler != null) {
			handler();
		}
	}

	public void ShowInterstitialAd() {
		if (interstitialLoaded) {
			interstitialLoaded = false;
			interstitialsShown++;
			Console.WriteLine("[ads] interstitial shown");
		}
	}
}
