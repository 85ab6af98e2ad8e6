/*
 * Checks the menu side of the game from a fresh start each time: launch and first-start rewards,
 * screen size and quality, play, help, friends mode, settings and the store, then GameData's
 * counters for continues, score-to-heart carry, score rounding and the rating countdown. Tests
 * that persist give Harness a unique prefs file, call PlayerPrefs.Save, restart on that file to
 * show the values survive, and delete it at the end. Results are read from active object names,
 * label texts, local x positions, saved prefs and the printed Output.
 */
using System.IO;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A new GUID per call keeps tests that save prefs from sharing a file.
	/// </summary>
	static string Prefs() { return Path.Combine(Path.GetTempPath(), "menu-" + System.Guid.NewGuid() + ".prefs"); }
	static float X(string name) { return GameObject.Find(name).transform.localPosition.x; }
	static int Count(string text) { return Regex.Matches(Harness.Output, Regex.Escape(text)).Count; }

	/// Start: restart counter, services, leaderboard best raises the local score, first-start hearts and reward panel once, Splash then Menu.
	[Fact]
	public void StartTheGame()
	{
		string file = Prefs();
		// Reset without Start so the saved best and the leaderboard can be seeded before
		// Preloading runs.
		Harness.Reset("PREFS_FILE", file);
		// A local best of 100 and a board score of 777: the start takes the higher board value
		// into memory and prefs.
		ObscuredPrefs.SetInt("highscore_all_time", 100);
		SA_Singleton<GooglePlayManager>.instance.submitScoreById(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID, 777);
		Engine.LoadNow("Preloading");
		Engine.Frame();
		Assert.Equal("Splash", Application.loadedLevelName);
		Engine.Run(3);
		Assert.Equal("Menu", Application.loadedLevelName);
		// First start: counter 1, services up with four store prices, the first-start achievement,
		// and the first-connect gift bringing hearts to 20 with its event and reward panel.
		Assert.Equal(1, ObscuredPrefs.GetInt("game_restart_counter"));
		Assert.True(RENVATEC.BILLING_ENABLED && RENVATEC.GOOGLE_PLAY_ACCOUNT_AVAILABLE);
		Assert.Equal(4, RENVATEC.requestStorePrices().Count);
		Assert.Contains("[services] signed in as", Harness.Output);
		Assert.Equal(777, (int)PlayerData.highscoreAllTime);
		Assert.Equal(777, ObscuredPrefs.GetInt("highscore_all_time"));
		Assert.Equal(GPAchievementState.STATE_UNLOCKED, SA_Singleton<GooglePlayManager>.instance.GetAchievement(RENVATEC_Config.ACHIEVEMENT_FIRST_START).state);
		Assert.Equal(20, (int)PlayerData.currentHearts);
		Assert.Contains(FlurryComponent.EVENT_FREE_HEARTS_FIRST_CONNECT, FlurryPlugin.getInstance().events);
		Assert.True(Harness.Active("RewardText"));
		Harness.Tap("Managers", "OnClickCloseReward");
		Assert.False(Harness.Active("Reward"));
		Assert.Contains("[audio] themeMenu", Harness.Output);
		Assert.True(Harness.Active("SideMenu"));
		Assert.Empty(Engine.Errors);
		PlayerPrefs.Save();
		// Restart on the same file: the counter is 2, hearts stay 20, and neither the
		// first-connect event nor the reward panel repeats.
		Harness.Start("PREFS_FILE", file);
		Assert.Equal(2, ObscuredPrefs.GetInt("game_restart_counter"));
		Assert.Equal(20, (int)PlayerData.currentHearts);
		Assert.Contains("[services] achievement unlocked: " + RENVATEC_Config.ACHIEVEMENT_FIRST_START, Harness.Output);
		Assert.DoesNotContain(FlurryComponent.EVENT_FREE_HEARTS_FIRST_CONNECT, FlurryPlugin.getInstance().events);
		Assert.False(Harness.Active("Reward"));
		File.Delete(file);
	}

	/// Screen height picks the quality and the scenes; the side menu sits at the scaled width less 5.
	[Fact]
	public void ScreenSizeAndQuality()
	{
		// A 700 height gives quality 0 and the _low scenes; the side menu sits at the width scaled
		// to a 1920 height less 5: round(1080 * 1920 / 700) = 2962, so 2957.
		Harness.Start("SCREEN", "1080x700");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal("Menu_low", Application.loadedLevelName);
		Assert.Equal(Mathf.Round(1080 * 1920f / 700) - 5, X("SideMenu"));
		Harness.Start("SCREEN", "1080x1280");
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal("Menu", Application.loadedLevelName);
		Harness.Start();
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(1075, X("SideMenu"));
	}

	/// Play: tutorial on the first start, then the start menu, then the run starts with its sounds; a new run shows 0.
	[Fact]
	public void PlayFromTheMenu()
	{
		Harness.Start();
		Harness.Tap("MainMenu", "SingleMode");
		Engine.Run(1);
		Assert.Equal("Main", Application.loadedLevelName);
		// First start shows the tutorial; passing it opens the start menu and clears the
		// first-start flag.
		Assert.True(Harness.Active("Tutorial"));
		Harness.Tap("InGameUI", "UnTutorial");
		Engine.Run(1);
		Assert.False(Harness.Active("Tutorial"));
		Assert.True(Harness.Active("StartMenu"));
		Assert.False(RoadManager.tutorialModeFirstStart);
		Harness.Tap("StartMenu", "StartGame");
		Engine.Run(1.5f);
		Assert.True(RoadManager.running);
		Assert.Equal("0", Harness.Text("Score"));
		// Each sound must be a whole printed line; "\r" is removed so the "\n" match also works
		// with Windows line endings.
		foreach (string s in new[] { "menu_start", "themeGame", "ingame_startButton", "inGame_GetReady" })
			Assert.Contains("[audio] " + s + "\n", Harness.Output.Replace("\r", ""));
		GameData.instance.IncreaseScore(41.6f);
		Harness.Tap("InGameUI", "UpdateScore");
		Assert.Equal("42", Harness.Text("Score"));
		Harness.Tap("InGameUI", "PauseReal");
		Harness.Tap("Pause", "Home");
		Engine.Run(3);
		Harness.Tap("MainMenu", "SingleMode");
		Engine.Run(1);
		Harness.Tap("StartMenu", "StartGame");
		Assert.Equal("0", Harness.Text("Score"));
		Assert.Empty(Engine.Errors);
	}

	/// Friends mode only tells that it comes soon; the side panels open again once the notice is closed.
	[Fact]
	public void FriendsMode()
	{
		Harness.Start();
		Harness.Tap("MainMenu", "FriendsMode");
		Assert.True(Harness.Active("Notification"));
		Assert.Equal("Friends mode will be available soon!", Harness.Text("NotificationText"));
		Assert.Equal("Menu", Application.loadedLevelName);
		Harness.Tap("Managers", "OnClickClose");
		Harness.Tap("MainMenu", "OpenSettings");
		Engine.Run(2);
		Assert.True(Harness.Active("SettingsHome"));
	}

	/// Settings: panel and camera slide, switches flip and are saved, read back after a restart.
	[Fact]
	public void Settings()
	{
		string file = Prefs();
		Harness.Start("PREFS_FILE", file);
		Harness.Tap("MainMenu", "OpenSettings");
		Assert.True(Harness.Active("Settings"));
		// The panel starts at x 1075 and slides to 0 within 1.6 s while the UI camera moves out to
		// 1075.
		Assert.Equal(1075, X("SettingsHome"));
		Engine.Run(1.6f);
		Assert.Equal(0, X("SettingsHome"));
		Assert.Equal(1075, X("UICamera"));
		// Each switch starts on; vibrate is toggled three times and only turning it back on
		// vibrates, so all three end off and saved as 0.
		Harness.Tap("Audio", "ToggleSound");
		Harness.Tap("Audio", "ToggleMusic");
		Harness.Tap("Audio", "ToggleVibrate");
		Assert.DoesNotContain("[device] vibrate", Harness.Output);
		Harness.Tap("Audio", "ToggleVibrate");
		Assert.Contains("[device] vibrate", Harness.Output);
		Harness.Tap("Audio", "ToggleVibrate");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { PlayerPrefs.GetInt("isVolumeSound"), PlayerPrefs.GetInt("isVolumeMusic"), PlayerPrefs.GetInt("isVibrate") });
		Harness.Tap("MainMenu", "BackToHome");
		Engine.Run(1.2f);
		Assert.Equal(0, X("UICamera"));
		PlayerPrefs.Save();
		// After the restart all switches are off, so neither the menu theme nor the menu_start
		// sound plays.
		Harness.Start("PREFS_FILE", file);
		Audio audio = Audio.instance;
		Assert.False(audio.isVolumeSound || audio.isVolumeMusic || audio.isVibrate);
		Assert.DoesNotContain("[audio] themeMenu", Harness.Output);
		Harness.Tap("MainMenu", "FriendsMode");
		Assert.DoesNotContain("[audio] menu_start", Harness.Output);
		Assert.Empty(Engine.Errors);
		File.Delete(file);
	}

	/// Help opens the game scene on the tutorial; passing it returns to the menu.
	[Fact]
	public void Help()
	{
		Harness.Start();
		Harness.Tap("MainMenu", "OpenHelp");
		Engine.Run(1);
		Assert.Equal("Main", Application.loadedLevelName);
		// Help loads Main with the tutorial in help mode; passing it returns to Menu and clears
		// the flag.
		Assert.True(Harness.Active("Tutorial") && RoadManager.tutorialModeHelpScreen);
		Harness.Tap("InGameUI", "UnTutorial");
		Engine.Run(1);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(RoadManager.tutorialModeHelpScreen);
		Assert.Empty(Engine.Errors);
	}

	/// Store: hearts shown, a video gives one, unpaid purchases are refused, paid ones add hearts and no-ads stops banners.
	[Fact]
	public void Store()
	{
		Harness.Start();
		int hearts = PlayerData.currentHearts;
		Harness.Tap("MainMenu", "OpenStore");
		Assert.True(Harness.Active("Store"));
		Assert.Equal(hearts.ToString(), Harness.Text("StoreHearts"));
		Harness.Tap("Managers", "showUnityAds");
		Assert.Equal(hearts + 1, (int)PlayerData.currentHearts);
		Assert.Equal((hearts + 1).ToString(), Harness.Text("StoreHearts"));
		// Purchases are declined until testPurchasesSucceed is set, and the hearts stay.
		RENVATEC.purchaseItem(RENVATEC_Config.IAP_ANDROID_10_HEARTS);
		Assert.Equal("Payment declined: this device has no payment method", Harness.Text("NotificationText"));
		Assert.Equal(hearts + 1, (int)PlayerData.currentHearts);
		AndroidInAppPurchaseManager.testPurchasesSucceed = true;
		RENVATEC.purchaseItem(RENVATEC_Config.IAP_ANDROID_10_HEARTS);
		Assert.Equal(hearts + 11, ObscuredPrefs.GetInt("hearts"));
		Engine.Run(0.5f);
		Harness.StartRun();
		// A pause in a run shows one banner while no-ads is not bought.
		Harness.Tap("InGameUI", "LoadPause", false);
		Assert.Single(SA_Singleton<AndroidAdMobController>.instance.banners);
		Harness.Tap("InGameUI", "LoadStore");
		Assert.False(Harness.Active("PauseMenu"));
		GameObject store = GameObject.Find("Store");
		// Back from the store the pause menu shows at once; the store stays active about half a
		// second, then hides at the origin.
		Harness.Tap("InGameUI", "LoadPauseFromStore");
		Assert.True(Harness.Active("PauseMenu") && store.activeSelf);
		Engine.Run(0.6f);
		Assert.False(store.activeSelf);
		Assert.Equal(Vector3.zero, store.transform.position);
		Harness.Tap("InGameUI", "LoadStore");
		RENVATEC.purchaseItem(RENVATEC_Config.IAP_ANDROID_25_HEARTS);
		Assert.True(Harness.Active("PauseMenu"));
		RENVATEC.purchaseItem(RENVATEC_Config.IAP_ANDROID_100_HEARTS);
		// 1 + 10 + 25 + 100 = 136 hearts added, and buying in the game's store keeps the pause
		// menu open.
		Assert.Equal(hearts + 136, (int)PlayerData.currentHearts);
		Assert.Equal((hearts + 136).ToString(), Harness.Text("PauseHearts"));
		RENVATEC.purchaseItem(RENVATEC_Config.IAP_ANDROID_NO_ADS);
		Assert.True(ObscuredPrefs.GetBool("no ads") && RENVATEC.USER_HAS_PURCHASED_ADS_FREE_PACKAGE);
		Harness.Tap("InGameUI", "LoadAgain");
		Harness.Tap("StartMenu", "StartGame");
		Harness.Tap("InGameUI", "LoadPause", false);
		Assert.Empty(SA_Singleton<AndroidAdMobController>.instance.banners);
		Assert.Empty(Engine.Errors);
	}

	/// Continue counter 3,2,1 costs -1,1,3; at 0 it is reset to 15 and saved; hearts pay only what is available.
	[Fact]
	public void ContinueCounterAndCost()
	{
		Harness.Start();
		GameData data = GameData.instance;
		// Before any continue the counter is -1, isAvailableHearts is false and paying 1 fails.
		Assert.Equal(-1, data.GetNoOfContinue());
		Assert.False(data.isAvailableHearts());
		Assert.False(data.UseHeart(1));
		// Costs step -1, 1, 3; the third use returns false, saves the counter as 15 and keeps the
		// cost at 3.
		Assert.True(data.UseContinue());
		Assert.Equal(1, data.GetNoOfContinue());
		Assert.True(data.UseContinue());
		Assert.Equal(3, data.GetNoOfContinue());
		// UseHeart pays only when hearts cover the cost: 2 < 3 fails, 5 - 3 leaves 2, saved.
		PlayerData.currentHearts = 2;
		Assert.False(data.UseHeart(3));
		PlayerData.currentHearts = 5;
		Assert.True(data.UseHeart(3));
		Assert.Equal(2, ObscuredPrefs.GetInt("hearts"));
		Assert.False(data.UseContinue());
		Assert.Equal(15, ObscuredPrefs.GetInt("currentUseContinue"));
		Assert.Equal(3, data.GetNoOfContinue());
	}

	/// Score carry: 14000 + 32000 gives 3 hearts and leaves 1000, kept across a restart.
	[Fact]
	public void ScoreToHeartsCarry()
	{
		string file = Prefs();
		Harness.Start("PREFS_FILE", file);
		// 14000 is below one heart's 15000 and is carried; after the restart 14000 + 32000 = 46000
		// gives 3 hearts for 45000 and leaves 1000, saved.
		PlayerData.currentScore = 14000;
		Assert.Equal(0, GameData.instance.CalculateScore());
		PlayerPrefs.Save();
		Harness.Start("PREFS_FILE", file);
		PlayerData.currentScore = 32000;
		Assert.Equal(3, GameData.instance.CalculateScore());
		Assert.Equal(1000, GameData.instance.GetCurrentScoreToLife());
		Assert.Equal(1000, ObscuredPrefs.GetInt("currentScoreToLife"));
		File.Delete(file);
	}

	/// Fractional points add up and the score is their rounded sum; true only when it changes.
	[Fact]
	public void ScoreRounding()
	{
		Harness.Start();
		GameData data = GameData.instance;
		// 0.3 rounds to 0, no change, so false; 0.6 rounds to 1, so true.
		Assert.False(data.IncreaseScore(0.3f));
		Assert.True(data.IncreaseScore(0.3f));
		Assert.Equal(1, data.GetScore());
	}

	/// Rating countdown: true once every 15 calls, saved; a RETURN_DIALOG other than 1 turns it off.
	[Fact]
	public void RatingCountdown()
	{
		string file = Prefs();
		Harness.Start("PREFS_FILE", file);
		// Ten calls, a restart, then five more: the fifteenth gives true and the saved count is
		// back at 15.
		for (int i = 0; i < 10; i++) Assert.False(GameData.instance.CountdownRate());
		PlayerPrefs.Save();
		Harness.Start("PREFS_FILE", file);
		for (int i = 0; i < 4; i++) Assert.False(GameData.instance.CountdownRate());
		Assert.True(GameData.instance.CountdownRate());
		Assert.Equal(15, ObscuredPrefs.GetInt("countToDisplayRating"));
		// RETURN_DIALOG at 0 turns it off: fifteen more calls give false and the count stays 15.
		ObscuredPrefs.SetInt("RETURN_DIALOG", 0);
		for (int i = 0; i < 15; i++) Assert.False(GameData.instance.CountdownRate());
		Assert.Equal(15, ObscuredPrefs.GetInt("countToDisplayRating"));
		File.Delete(file);
	}
}
