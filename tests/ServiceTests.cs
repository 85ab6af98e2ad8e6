using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;
using Vectrosity;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>
/// Each test starts the game through Harness.Start, drives it by screen changes, taps, direct calls
/// and engine frames, and then checks the ad, prefs, analytics and UI state it leaves behind.
/// </summary>
public class ServiceTests
{
	/// <summary>
	/// The ad controller singleton: tests read its live banner list and its count of interstitials
	/// shown.
	/// </summary>
	static AndroidAdMobController Ads { get { return SA_Singleton<AndroidAdMobController>.instance; } }
	static void Screen(string s) { RENVATEC.handleScreenChange(s); }
	/// <summary>
	/// GetField returns null for an unknown name, so a renamed private field fails here with a
	/// NullReferenceException instead of being silently skipped.
	/// </summary>
	static void Set(string field, object v) { typeof(RENVATEC).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, v); }
	/// Another second than the last screen change, and a seed whose first draw is under (low) or over the interstitial rate.
	static void Fresh(bool low) { Set("SEC_SINCE_LAST_SCREEN_CHANGE", (DateTime.Now.Second + 30) % 60); Seed(low); }
	static void Seed(bool low)
	{
		// Precedence makes this (Random.value < rate) == low. Seeds 1, 2, 3… are tried until the
		// first draw falls on the wanted side. The winning seed is then set again, so the code
		// under test draws that same value next. No seed can satisfy a rate of 0 with low true, so
		// the loop would never end.
		for (int s = 1; ; s++) { Random.InitState(s); if (Random.value < RENVATEC_Config.INTERSTITIAL_RATE == low) { Random.InitState(s); return; } }
	}
	static string Notice { get { return Harness.Text("NotificationText"); } }
	static int Hearts { get { return PlayerData.currentHearts; } }
	/// <summary>
	/// A null status leaves the stored answer as it was, so a call without a status sees whatever
	/// an earlier tap stored.
	/// </summary>
	static void Rating(int restarts, int day, string status = null)
	{
		ObscuredPrefs.SetInt(RENVATEC_Config.PREF_GAME_RESTART_COUNTER, restarts);
		ObscuredPrefs.SetInt(RENVATEC_Config.PREF_RATING_LAST_TIME, day);
		if (status != null) ObscuredPrefs.SetString(RENVATEC_Config.PREF_RATING_STATUS, status);
		RENVATEC.showRatingDialog();
	}
	static int Today { get { return DateTime.Now.DayOfYear; } }
	/// <summary>
	/// Gives a day in 1..366 that never equals Today: day 100 gives 101, day 365 gives 366, and day
	/// 366 gives 1.
	/// </summary>
	static int OtherDay { get { return Today % 366 + 1; } }

	/// Banner top by the screen's config, refreshed on the same, removed on a screen without; interstitial on game over; video results; pause during a video fails it.
	[Fact]
	public void AdsPerScreen()
	{
		Harness.Start();
		Assert.Empty(Ads.banners);
		Screen(RENVATEC_Config.SCREEN_IN_GAME_PAUSE);
		// The pause screen creates exactly one banner, anchored to the top.
		GoogleMobileAdBanner top = Assert.Single(Ads.banners);
		Assert.Equal(TextAnchor.UpperCenter, top.anchor);
		Screen(RENVATEC_Config.SCREEN_IN_GAME_CONTINUE_1);
		// The continue screen keeps the same banner object and logs a refresh instead of creating
		// a new banner.
		Assert.Same(top, Assert.Single(Ads.banners));
		Assert.Contains("[ads] banner " + top.id + " refreshed", Harness.Output);
		// A new second and a draw under the rate, so game over both removes the banner and shows
		// one interstitial.
		Fresh(true);
		Screen(RENVATEC_Config.SCREEN_GAME_OVER);
		Assert.Empty(Ads.banners);
		Assert.Equal(1, Ads.interstitialsShown);

		Harness.Tap("MainMenu", "OpenStore");
		int hearts = Hearts;
		// A finished video from the store gives one heart, updates the store label and logs the
		// reward event.
		Harness.Tap("Managers", "showUnityAds");
		Assert.Equal(hearts + 1, Hearts);
		Assert.Equal((hearts + 1).ToString(), Harness.Text("StoreHearts"));
		Assert.Contains(FlurryComponent.EVENT_LIFE_FOR_WATCHING_ADS, FlurryPlugin.getInstance().events);
		// The callback is called directly with Skipped and Failed, and each must show its own
		// notice text.
		RENVATEC_API.instance.OnViewAdsCallback(ShowResult.Skipped);
		Assert.Equal(MessageCustom.instance.UNITY_ADS_RESULT_SKIP, Notice);
		RENVATEC_API.instance.OnViewAdsCallback(ShowResult.Failed);
		Assert.Equal(MessageCustom.instance.UNITY_ADS_RESULT_FAIL, Notice);
		Harness.Tap("Managers", "OnClickClose");
		// With no video running, the pause handler must leave the notification hidden.
		Harness.Tap("Managers", "handleAdsGamePause");
		Assert.False(Harness.Active("Notification"));
		RENVATEC_API.instance.showUnityAds();
		// Pausing while a video plays reports a failure and gives no heart, so hearts stay at the
		// earlier hearts + 1.
		RENVATEC_API.instance.handleAdsGamePause();
		Assert.Equal(MessageCustom.instance.UNITY_ADS_RESULT_FAIL, Notice);
		Assert.Equal(hearts + 1, Hearts);
		Assert.Empty(Engine.Errors);
	}

	/// Top to bottom switch, a screen missing from the table, no interstitial on the first call, under the rate or twice in a second, and none after no-ads.
	[Fact]
	public void BannersAndInterstitialsPerScreen()
	{
		Harness.Start();
		// The config table is static, so this extra screen entry stays for the rest of the run.
		RENVATEC_Config.config["Bottom Screen"] = new List<string> { RENVATEC_Config.BANNER_BOTTOM };
		Screen(RENVATEC_Config.SCREEN_GET_READY);
		// The id is kept so the log can show this banner being removed when the bottom one
		// replaces it.
		int topId = Ads.banners[0].id;
		Screen("Bottom Screen");
		Assert.Equal(TextAnchor.LowerCenter, Assert.Single(Ads.banners).anchor);
		Assert.Contains("[ads] banner " + topId + " removed", Harness.Output);
		Screen(RENVATEC_Config.SCREEN_HELP);
		Assert.Empty(Ads.banners);

		// Resetting the private counter makes the next screen change the first ad call, which
		// shows no interstitial even under the rate.
		Set("AD_CALL_COUNTER", 0);
		Fresh(true);
		Screen(RENVATEC_Config.SCREEN_MAIN_MENU);
		Fresh(false);
		Screen(RENVATEC_Config.SCREEN_GAME_OVER);
		Assert.Equal(0, Ads.interstitialsShown);
		// The third call is in a new second with a draw under the rate, and it is the only one
		// here that shows an interstitial.
		Fresh(true);
		int second = DateTime.Now.Second;
		Screen(RENVATEC_Config.SCREEN_MAIN_MENU);
		Assert.Equal(1, Ads.interstitialsShown);
		// Seed only, not Fresh: the second stays the one just used, so this change can fall in the
		// same second as the last one.
		Seed(true);
		Screen(RENVATEC_Config.SCREEN_GAME_OVER);
		// The assertion applies only if the clock has not ticked; a new second would allow a
		// second interstitial.
		if (DateTime.Now.Second == second) Assert.Equal(1, Ads.interstitialsShown);

		Harness.Tap("MainMenu", "OpenStore");
		// The purchase double succeeds, so the no-ads item is recorded as bought.
		AndroidInAppPurchaseManager.testPurchasesSucceed = true;
		RENVATEC.purchaseItem(RENVATEC_Config.IAP_ANDROID_NO_ADS);
		Assert.True(RENVATEC.hasUserPurchasedAds());
		int shown = Ads.interstitialsShown;
		// After no-ads, the pause screen adds no banner, and a fresh under-rate game over adds no
		// interstitial.
		Screen(RENVATEC_Config.SCREEN_IN_GAME_PAUSE);
		Fresh(true);
		Screen(RENVATEC_Config.SCREEN_GAME_OVER);
		Assert.Empty(Ads.banners);
		Assert.Equal(shown, Ads.interstitialsShown);
		Assert.Empty(Engine.Errors);
	}

	/// The invite answer counts only numeric recipients after "to"; an empty answer is a failure.
	[Fact]
	public void InviteAnswerCount()
	{
		Harness.Start();
		int count = -1; string failure = null;
		RENVATEC.callback_fb_invite_success = n => count = n;
		RENVATEC.callback_fb_invite_failure = m => failure = m;
		// The handler is private and is invoked by reflection; anything it throws arrives wrapped
		// in TargetInvocationException.
		MethodInfo done = typeof(RENVATEC).GetMethod("inviteFacebookDialogCompleted", BindingFlags.NonPublic | BindingFlags.Static);
		// "x3" is not numeric, so three recipients count as 2.
		done.Invoke(null, new object[] { new FBResult("{\"request\":\"1000000000000001\",\"to\":[\"11\",\"22\",\"x3\"]}") });
		Assert.Equal(2, count);
		// An empty recipient list still reports success, with a count of 0.
		done.Invoke(null, new object[] { new FBResult("{\"request\":\"1000000000000002\",\"to\":[]}") });
		Assert.Equal(0, count);
		Assert.Null(failure);
		// An empty answer goes to the failure callback instead.
		done.Invoke(null, new object[] { new FBResult("") });
		Assert.StartsWith("Could not recognize", failure);
	}

	/// The third start shows the rating dialog; its answer is stored and it is not shown again that day.
	[Fact]
	public void RatingDialog()
	{
		// A unique temp prefs file lets the separate starts share stored counters without touching
		// other tests.
		string file = Path.Combine(Path.GetTempPath(), "service-" + Guid.NewGuid() + ".prefs");
		for (int i = 1; i <= 3; i++)
		{
			Harness.Start("PREFS_FILE", file);
			// Each start raises the restart counter, and only the third start shows the dialog.
			Assert.Equal(i == 3, Harness.Active("AndroidRateUsPopUp"));
			// Saving flushes the prefs, so the next Start reads them from the file.
			PlayerPrefs.Save();
		}
		Harness.Tap("AndroidRateUsPopUp", "Remind");
		Assert.False(Harness.Active("AndroidRateUsPopUp"));
		Assert.Equal(RENVATEC_Config.RATING_REMIND, ObscuredPrefs.GetString(RENVATEC_Config.PREF_RATING_STATUS));
		Assert.Equal(Today, ObscuredPrefs.GetInt(RENVATEC_Config.PREF_RATING_LAST_TIME));
		PlayerPrefs.Save();
		// The fourth start raises the counter to 4, but the dialog stays hidden because the last
		// rating day stored is today.
		Harness.Start("PREFS_FILE", file);
		Assert.Equal(4, ObscuredPrefs.GetInt(RENVATEC_Config.PREF_GAME_RESTART_COUNTER));
		Assert.False(Harness.Active("AndroidRateUsPopUp"));
		Assert.Empty(Engine.Errors);
		File.Delete(file);
	}

	/// Remind shows again the next day; rated or declined stop it; under 3 restarts or offline it is not shown.
	[Fact]
	public void RatingConditionsAndAnswers()
	{
		Harness.Start();
		// With two restarts, the dialog stays hidden even on another day.
		Rating(2, OtherDay);
		Assert.False(Harness.Active("AndroidRateUsPopUp"));
		Rating(3, OtherDay, RENVATEC_Config.RATING_REMIND);
		// Rate opens the store page and stores a success status, which blocks the next call.
		Harness.Tap("AndroidRateUsPopUp", "Rate");
		Assert.Contains("[dialog] opening store page " + RENVATEC_Config.RATING_URL_ANDROID, Harness.Output);
		Assert.Equal(RENVATEC_Config.RATING_SUCCESS, ObscuredPrefs.GetString(RENVATEC_Config.PREF_RATING_STATUS));
		Rating(3, OtherDay);
		Assert.False(Harness.Active("AndroidRateUsPopUp"));
		Rating(3, OtherDay, RENVATEC_Config.RATING_REMIND);
		// Decline stores its own status, which also keeps the dialog hidden afterwards.
		Harness.Tap("AndroidRateUsPopUp", "Decline");
		Assert.Equal(RENVATEC_Config.RATING_DECLINE, ObscuredPrefs.GetString(RENVATEC_Config.PREF_RATING_STATUS));
		Rating(3, OtherDay);
		Assert.False(Harness.Active("AndroidRateUsPopUp"));
		// Restarting offline hides the dialog even with three restarts on another day.
		Harness.Start("NET_OFFLINE", "1");
		Rating(3, OtherDay);
		Assert.False(Harness.Active("AndroidRateUsPopUp"));
	}

	/// Create, schedule and clear call the Android bridge with the same id.
	[Fact]
	public void LocalNotifications()
	{
		Harness.Start();
		LocalNotificationCustom.instance.createNotification("Title", "Come back");
		LocalNotificationCustom.instance.ScheduleNotificationAndroid("Title", "Come back", 60, 9, 30);
		LocalNotificationCustom.instance.clearNotificationAndroid();
		// Each call through the Android bridge is recorded as a string, in call order.
		List<string> calls = AndroidJavaObject.Calls;
		// The bridge class name is read from the private field and shared with the activity
		// prefix, so all three expected strings match the same prefix; 60, 9 and 30 must pass
		// through in order.
		string bridge = typeof(LocalNotificationCustom).GetField("LIB_BRIDGE_ANDROID", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) + ".", activity = "(com.unity3d.player.UnityPlayer.currentActivity, 1234";
		Assert.Equal(new[] {
			bridge + "createNotification" + activity + ", Title, Come back)",
			bridge + "scheduleNotification" + activity + ", Title, Come back, 60, 9, 30)",
			bridge + "clearNotification" + activity + ")" }, calls);
	}

	/// The analytics session starts, ends in the background, starts again in the foreground; events are logged by name.
	[Fact]
	public void Analytics()
	{
		Harness.Start();
		FlurryPlugin flurry = FlurryPlugin.getInstance();
		Assert.True(flurry.sessionActive);
		// Going to the background ends the analytics session, and returning to the foreground
		// starts a new one.
		Engine.ApplicationPause(true);
		Assert.False(flurry.sessionActive);
		Engine.ApplicationPause(false);
		Assert.True(flurry.sessionActive);
		Harness.Tap("MainMenu", "OpenSettings");
		Assert.Contains("Open Settings", flurry.events);
		Assert.Contains("[analytics] Open Settings", Harness.Output);
	}

	/// The test panel moves the start difficulty within 1..max+1 and toggles debug mode.
	[Fact]
	public void TestPanel()
	{
		Harness.Start();
		Harness.Tap("MainMenu", "SingleMode");
		Engine.Run(2);
		Assert.Equal("1", Harness.Text("StartDiff"));
		// Decreasing at 1 stays at 1.
		Harness.Tap("Test", "decreaseDiff");
		Assert.Equal("1", Harness.Text("StartDiff"));
		Harness.Tap("Test", "increaseDiff");
		Assert.Equal("2", Harness.Text("StartDiff"));
		// Tapping max+1 times from 2 overshoots the top, so the value must clamp.
		for (int i = 0; i < RoadManager.maxDifficultyInTestMode + 1; i++) Harness.Tap("Test", "increaseDiff");
		Assert.Equal((RoadManager.maxDifficultyInTestMode + 1).ToString(), Harness.Text("StartDiff"));
		// At the top the label reads max+1 while startDiff is max, so the label shows one more
		// than the stored value.
		Assert.Equal(RoadManager.maxDifficultyInTestMode, RoadManager.startDiff);
		Assert.Equal("OFF", Harness.Text("DebugMode"));
		Harness.Tap("Test", "toggleDebugMode");
		Assert.Equal("ON", Harness.Text("DebugMode"));
		Assert.True(SceneManager.debugMode);
		Harness.Tap("Test", "toggleDebugMode");
		Assert.Equal("OFF", Harness.Text("DebugMode"));
	}

	/// Floating play button, its tail while it moves in, the spinner, the press flash, the pause collider, tutorial triggers, the reporter.
	[Fact]
	public void UIPieces()
	{
		Harness.Start();
		Transform play = GameObject.Find("PlayButton").transform;
		Vector3 at = play.localPosition;
		Engine.Run(1);
		// The play button floats, so one run of the engine moves it.
		Assert.NotEqual(at, play.localPosition);
		Assert.Empty(VectorManager.Lines);
		Harness.Tap("MainMenu", "BackToHome");
		Engine.Run(1);
		// While the button moves in, a single point line with more than 10 points is drawn as its
		// tail, and it is gone two runs later.
		VectorLine tail = Assert.Single(VectorManager.Lines);
		Assert.True(tail.usePoints && tail.drawn && tail.points3.Count > 10);
		Engine.Run(2);
		Assert.Empty(VectorManager.Lines);

		Harness.Tap("MainMenu", "FriendsMode");
		Transform spinner = GameObject.Find("Spinner").transform;
		float y = spinner.eulerAngles.y;
		Engine.Run(1);
		// Wrapping the difference into 0..360 ignores rollover: a change from 300 to 40 gives
		// -260, which becomes 100.
		Assert.Equal(100, ((spinner.eulerAngles.y - y) % 360 + 360) % 360, 1);
		UI2DSprite sprite = Harness.Find<UI2DSprite>("FriendsButton");
		Harness.Tap("FriendsButton", "OnPress", true);
		float min = 1;
		// The press dims the sprite's red channel; its lowest value over 120 frames must be 0.7,
		// and it must be back at 1 afterwards.
		for (int i = 0; i < 120; i++) { Engine.Frame(); min = Math.Min(min, sprite.color.r); }
		Assert.Equal(0.7f, min, 3);
		Assert.Equal(1f, sprite.color.r);

		Harness.Tap("Managers", "OnClickClose");
		Harness.Tap("MainMenu", "SingleMode");
		Engine.Run(2);
		Harness.Tap("Tutorial", "nextSlide");
		Harness.Tap("Tutorial", "resetSlide");
		// The two tutorial taps fire their Animator triggers in tap order.
		Assert.Equal(new[] { "next_slide", "reset" }, Harness.Find<Animator>("TutorialSlides").triggers);
		Harness.Tap("InGameUI", "UnTutorial");
		Engine.Run(1);
		Harness.Tap("StartMenu", "StartGame");
		BoxCollider pause = Harness.Find<BoxCollider>("PauseButton");
		Harness.Tap("PauseButton", "DisableCollider");
		Assert.False(pause.enabled);
		Harness.Tap("PauseButton", "EnableCollider");
		Assert.True(pause.enabled);
		Reporter reporter = Harness.Find<Reporter>("Reporter");
		int draws = reporter.drawCount;
		Engine.Run(1);
		// The reporter is expected to draw 60 times during one run.
		Assert.Equal(draws + 60, reporter.drawCount);
		Assert.Empty(Engine.Errors);
	}

	/// Bezier points by arc length, a points line, the plain data holders, the current scene's name.
	[Fact]
	public void LibraryCalls()
	{
		Harness.Start();
		// All control points bunch at the start, so the raw curve gives x = 10t³, which is 1.25 at
		// t = 0.5. A result of 5 shows that points are placed by arc length.
		LTBezier line = new LTBezier(Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(10, 0, 0), 0.01f);
		Assert.Equal(10, line.length, 2);
		Assert.Equal(5, line.point(0.5f).x, 2);
		Assert.Equal(2.5f, line.point(0.25f).x, 2);
		LTBezier arc = new LTBezier(Vector3.zero, new Vector3(0, 10, 0), new Vector3(10, 10, 0), new Vector3(10, 0, 0), 0.01f);
		// Ten equal steps in t must cover ten equal arc spans, each within one decimal of length /
		// 10.
		for (int i = 0; i < 10; i++) Assert.Equal(arc.length / 10, Vector3.Distance(arc.point(i / 10f), arc.point((i + 1) / 10f)), 1);
		Assert.Equal(10, arc.point(1).x, 3);

		VectorPoints points = new VectorPoints("Dots", new[] { new Vector2(0, 0), new Vector2(1, 1) }, null, 2f);
		Assert.True(points.usePoints);
		Assert.Equal(2, points.points2.Count);
		Vector3Pair pair = new Vector3Pair(Vector3.one, Vector3.zero), copy = pair;
		// The pair must keep p1 after the copy changes, which requires value-type copy semantics.
		copy.p1 = Vector3.zero;
		Assert.Equal(Vector3.one, pair.p1);
		Assert.Equal(EndCap.Both, new CapInfo(EndCap.Both, null, null, 1, 2, 0.5f).capType);
		// After Start, the current scene counts as "Menu".
		Assert.True(Common.CheckCurrentScene("Menu"));
		Assert.False(Common.CheckCurrentScene("Main"));
	}

	/// The 20..2000 Hz band of the game theme: a 1 kHz tone gives a clear value, a 10 kHz one far less, a stopped source 0.
	[Fact]
	public void SpectrumBand()
	{
		Harness.Start();
		Harness.Tap("MainMenu", "SingleMode");
		Engine.Run(2);
		AudioSource theme = GameObject.FindWithTag("ThemeGame").GetComponent<AudioSource>();
		BandVolume band = Harness.Find<BandVolume>("BandVolume");
		Func<float, float> tone = hz =>
		{
			AudioClip clip = AudioClip.Create("tone", 48000, 1, 48000, false);
			// One second of a mono sine at amplitude 0.5 and 48 kHz; at 1 kHz each cycle spans 48
			// samples.
			clip.SetData(Enumerable.Range(0, 48000).Select(i => 0.5f * (float)Math.Sin(2 * Math.PI * hz * i / 48000)).ToArray(), 0);
			theme.clip = clip;
			theme.loop = true;
			theme.Play();
			// The band is read only while the music state is Game, so the state is set before the
			// frame that updates it.
			Common.stateMusicBG = Common.StateMusic.Game;
			Engine.Frame();
			return band.value;
		};
		float low = tone(1000), high = tone(10000);
		// 1 kHz lies inside the 20..2000 Hz band and must read above 1, while 10 kHz must read
		// under a hundredth of that.
		Assert.True(low > 1, "1 kHz: " + low);
		Assert.True(high < low / 100, "10 kHz: " + high);
		theme.Stop();
		Engine.Frame();
		// A stopped source must read exactly 0 after one frame.
		Assert.Equal(0, band.value);
	}
}
