/*
 * Drives the game through Harness, which restarts it on a fresh engine, and checks leaderboards,
 * the run, effects, continues, game over, hearts, high scores, video results and purchases through
 * printed Output, active objects, label texts and saved prefs. Each test begins with Harness.Start
 * or Run, so state carries over only where a test saves prefs to a temp file and restarts on it.
 * Pause and GameOver end with one Engine frame so the UI has updated before the asserts read it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Output lines are matched on this exact id, so it must equal the leaderboard id the game
	/// submits to.
	/// </summary>
	const string LB = "YOUR_GOOGLE_PLAY_LEADERBOARD_ID";
	static int Hearts => PlayerData.currentHearts;
	static int Count(string text) { return Regex.Matches(Harness.Output, Regex.Escape(text)).Count; }
	/// <summary>
	/// Reads GameData's private cheatDetected field by reflection; if the field is renamed,
	/// GetField gives null and the call throws instead of returning false.
	/// </summary>
	static bool Cheat() { return (bool)typeof(GameData).GetField("cheatDetected", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameData.instance); }
	static void Run(params string[] env) { Harness.Start(env); Harness.StartRun(); }
	/// <summary>
	/// UseContinue moves the continue counter first, so the pause menu shows the cost of this
	/// continue: from -1 after a start, the first Pause shows 1 and the second 3.
	/// </summary>
	static void Pause() { GameData.instance.UseContinue(); InGameUI.instance.LoadPause(false); Engine.Frame(); }
	static void GameOver(int score) { GameData.instance.IncreaseScore(score); InGameUI.instance.LoadGameoverMenu(); Engine.Frame(); }
	/// <summary>
	/// Null when no Notification object is active, so Assert.Null(Note) means no notice is shown.
	/// </summary>
	static string Note => Harness.Active("Notification") ? Harness.Text("NotificationText") : null;

	/// Leaderboard: online today's best is submitted and shown; no account: register notice; offline: internet notice.
	[Fact]
	public void Leaderboard()
	{
		Harness.Start();
		// Opening the leaderboard submits today's best of 300, and the all-time best is raised to
		// it.
		PlayerData.highscoreToday = 300;
		Harness.Tap("MainMenu", "OpenLeaderboard");
		Assert.Contains("[services] score 300 submitted to " + LB, Harness.Output);
		Assert.Contains("[services] leaderboard " + LB + ": your best 300", Harness.Output);
		Assert.Equal(300, (int)PlayerData.highscoreAllTime);
		Assert.Null(Note);
		Harness.Start("GOOGLE_ACCOUNTS", "none");
		Harness.Tap("MainMenu", "OpenLeaderboard");
		Assert.StartsWith("Please register a Google Play account", Note);
		Run("NET_OFFLINE", "1");
		GameOver(10);
		Harness.Tap("GameOver", "Leaderboard");
		Assert.Equal(MessageCustom.instance.INTERNET_CONNECTION_FAIL, Note);
		Assert.DoesNotContain("[services] leaderboard", Harness.Output);
		Assert.Empty(Engine.Errors);
	}

	/// The run: BGEffect follows BandVolume while running; pause, unpause, background/foreground, home.
	[Fact]
	public void TheRun()
	{
		Harness.Start();
		// One second of mono sound at 48000 Hz, a 440 Hz sine at half amplitude, used as the game
		// theme so BandVolume measures a steady level.
		AudioClip tone = AudioClip.Create("tone", 48000, 1, 48000, false);
		float[] data = new float[48000];
		for (int i = 0; i < data.Length; i++) data[i] = 0.5f * Mathf.Sin(2 * Mathf.PI * 440 * i / 48000f);
		tone.SetData(data, 0);
		Audio.instance.themeGame.clip = tone;
		Harness.StartRun();
		Transform box = GameObject.Find("BGBox0").transform;
		float v = BandVolume.instance.value, s = box.localScale.x;
		Assert.True(v > 2, "volume " + v);
		// The box scale must be 0.5 + volume/10 to one decimal: a volume of 3 gives 0.8.
		Assert.Equal(0.5f + v / 10, s, 1);
		InGameUI game = InGameUI.instance;
		game.pauseGameUI.PauseGame();
		Engine.Frame();
		Assert.False(RoadManager.running);
		Assert.True(Harness.Active("Pause"));
		// With the theme stopped during the pause, the box keeps its scale for the half second.
		Audio.instance.themeGame.Stop();
		Engine.Run(0.5f);
		Assert.Equal(s, box.localScale.x);
		Harness.Tap("Pause", "UnPauseGame");
		Engine.Run(0.6f);
		Assert.True(RoadManager.running && game.pauseBtn.enabled);
		Assert.False(Harness.Active("Pause"));
		// Back in the run with no sound, the scale falls to 0.5, the zero-volume value of 0.5 +
		// v/10.
		Assert.Equal(0.5f, box.localScale.x, 2);
		// Going to the background stops the road; coming back shows the pause menu with the road
		// stopped and the pause button disabled.
		Engine.ApplicationPause(true);
		Assert.False(RoadManager.running);
		Engine.ApplicationPause(false);
		Engine.Frame();
		Assert.True(Harness.Active("Pause"));
		Assert.False(RoadManager.running || game.pauseBtn.enabled);
		Harness.Tap("Pause", "Home");
		Engine.Run(1);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	/// Scoring and effects: flying scores add rounded points; "+N" labels; pooled effects spawn and go back.
	[Fact]
	public void ScoringAndEffects()
	{
		Run();
		InGameUI game = InGameUI.instance;
		// Two flying scores of 0.3 each: once they reach the score label, 0.6 rounds to a score of
		// 1.
		game.EffectScoreCollecting(Vector3.zero, 0.3f);
		game.EffectScoreCollecting(Vector3.zero, 0.3f);
		GameObject fly = GameObject.Find("FlyScore(Clone)");
		Engine.Run(2);
		Assert.False(fly.activeSelf);
		Assert.True(Vector3.Distance(fly.transform.position, game.score.transform.position) < 0.02f);
		Assert.Equal(1, GameData.instance.GetScore());
		game.PlusScoreEffect(5);
		game.PlusScoreEffect(7);
		Assert.Equal("+5", Harness.Text("ScorePlus0"));
		Assert.Equal("+7", Harness.Text("ScorePlus1"));
		Effects.instance.playScoreEffect(Vector3.one, ScoreColorPointType.Normal);
		Effects.instance.playScoreEffect(Vector3.one, ScoreColorPointType.Special);
		Effects.instance.playBounceEffect(Vector3.one, 30);
		GameObject score = GameObject.Find("ScoreEffect(Clone)"), bounce = GameObject.Find("BounceEffect(Clone)");
		Assert.True(Harness.Active("ScoreEffectSpecial(Clone)") && score != null);
		Assert.Equal(30, bounce.transform.eulerAngles.z, 1);
		Engine.Run(0.7f);
		Assert.False(score.activeSelf || bounce.activeSelf || Harness.Active("ScoreEffectSpecial(Clone)"));
		Effects.instance.playScoreEffect(Vector3.zero, ScoreColorPointType.Normal);
		// The same clone is active again, so spent effects are kept and reused, not destroyed.
		Assert.True(score.activeSelf);
		HeartEffects heart = Harness.Find<HeartEffects>("HeartItem");
		// The heart's sprite is hidden while its effect plays; after 1.1 s the item is gone and
		// the sprite shows again.
		heart.playEffect();
		Assert.True(Harness.Active("HeartItemEffects") && !heart.heartRender.enabled);
		Engine.Run(1.1f);
		Assert.False(Harness.Active("HeartItem"));
		Assert.True(heart.heartRender.enabled);
		Assert.Empty(Engine.Errors);
	}

	/// Continue screen: cost, first-time tutorial, pay and Again, video, skip/fail/offline notices, invites, countdown.
	[Fact]
	public void ContinueScreen()
	{
		Run();
		Assert.Equal(-1, GameData.instance.GetNoOfContinue());
		Pause();
		Assert.Equal("1", Harness.Text("ContinueCost"));
		// On the first continue the tutorial replaces the video button, and no game over follows
		// even after six seconds.
		Assert.True(Harness.Active("ContinueTutorial") && !Harness.Active("WatchAds"));
		Engine.Run(6);
		Assert.False(Harness.Active("GameOver"));
		Harness.Tap("PauseMenu", "Continue");
		Assert.Equal(19, Hearts);
		Assert.Equal("-1", Harness.Text("MinusHeart"));
		Assert.Equal("Again", Harness.Text("StartLabel"));
		Assert.True(Harness.Active("RewindSlider") && !RoadManager.running);
		// The rewind sound is silent on an immediate slider change and prints once on a change
		// made after 1.1 s.
		Harness.Tap("StartMenu", "OnChangeSlider");
		Assert.Equal(0, Count("[audio] rewind"));
		Engine.Run(1.1f);
		Harness.Tap("StartMenu", "OnChangeSlider");
		Assert.Equal(1, Count("[audio] rewind"));
		Harness.Tap("StartMenu", "StartGame");
		Assert.True(RoadManager.running);
		Pause();
		Assert.Equal("3", Harness.Text("ContinueCost"));
		Assert.True(Harness.Active("WatchAds") && !Harness.Active("ContinueTutorial"));
		// The video adds one heart, 19 to 20, and the pause label shows it.
		Harness.Tap("PauseMenu", "WatchAds");
		Assert.Equal(20, Hearts);
		Assert.Equal("20", Harness.Text("PauseHearts"));
		// A skipped or failed result shows its own notice and gives no heart; closing the notice
		// plays the continue theme once more.
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			int back = Count("[audio] themeStartContinue");
			RENVATEC_API.instance.isInContinueMenu = true;
			RENVATEC_API.instance.OnViewAdsCallback(result);
			Assert.Equal(result == ShowResult.Skipped ? MessageCustom.instance.UNITY_ADS_RESULT_SKIP : MessageCustom.instance.UNITY_ADS_RESULT_FAIL, Note);
			Harness.Tap("Managers", "OnClickClose");
			Assert.Equal(back + 1, Count("[audio] themeStartContinue"));
			Assert.Equal(20, Hearts);
		}
		// Two hearts cannot pay a cost of 3: the Store opens in place of the pause menu and
		// nothing is taken.
		PlayerData.currentHearts = 2;
		Harness.Tap("PauseMenu", "Continue");
		Assert.True(Harness.Active("Store") && !Harness.Active("PauseMenu"));
		Assert.Equal(2, Hearts);

		Run("NET_OFFLINE", "1");
		TutorialManager.isFirstTimeContinue = false;
		Pause();
		Harness.Tap("PauseMenu", "WatchAds");
		Assert.Equal(MessageCustom.instance.INTERNET_CONNECTION_FAIL, Note);
		// While the offline notice is open no game over comes; after it is closed, 5.2 s bring it.
		Engine.Run(6);
		Assert.False(Harness.Active("GameOver"));
		Harness.Tap("Managers", "OnClickClose");
		Engine.Run(5.2f);
		Assert.True(Harness.Active("GameOver"));

		// Two invited friends pay one heart each, 20 + 2 = 22, and the notice ends with that
		// count.
		Run("FB_INVITE_TO", "11,22");
		TutorialManager.isFirstTimeContinue = false;
		Pause();
		Harness.Tap("PauseMenu", "inviteFriends");
		Assert.Equal(22, Hearts);
		Assert.Equal(MessageCustom.instance.THANK_YOU_FOR_SHARING_I_ADDED_HEARTS + " 2", Note);
		Assert.Equal("22", Harness.Text("PauseHearts"));
		Harness.Tap("Managers", "OnClickClose");
		Environment.SetEnvironmentVariable("FB_INVITE_TO", null);
		Harness.Tap("PauseMenu", "inviteFriends");
		Assert.Equal(22, Hearts);
		Engine.Run(5.2f);
		Assert.True(Harness.Active("GameOver"));
		Assert.Empty(Engine.Errors);
	}

	/// Game over: labels, new high score, saved, submitted, score bar heart with carry, rating overlay, share, replay, menu.
	[Fact]
	public void GameOverScreen()
	{
		Harness.Start();
		ObscuredPrefs.SetInt("countToDisplayRating", 1);
		Harness.StartRun();
		// 16000 is a new best: high-score text, particles and sound show, it is saved and
		// submitted, and the 13000 achievement unlocks.
		GameOver(16000);
		Assert.Equal("16000", Harness.Text("GameOverScore"));
		Assert.Equal("16000", Harness.Text("BestScoreBest"));
		Assert.Equal("20", Harness.Text("GameOverHearts"));
		Assert.True(Harness.Active("HighscoreText") && Harness.Active("ParticleCamera") && !Harness.Active("GameOverText"));
		Assert.Contains("[audio] gameover_NewHighscore", Harness.Output);
		Assert.Equal(16000, ObscuredPrefs.GetInt("highscore_all_time"));
		Assert.Contains("[services] score 16000 submitted to " + LB, Harness.Output);
		Assert.Contains("achievement unlocked: ACHIEVEMENT_ID_SCORE_13000", Harness.Output);
		UIWidget overlay = Harness.Find<UIWidget>("RatingOverlay");
		// The overlay rises to depth 100 just after two seconds and drops to -1 three seconds
		// later.
		Engine.Run(2.05f);
		Assert.Equal(100, overlay.depth);
		Engine.Run(3);
		Assert.Equal(-1, overlay.depth);
		// One heart per 15000 points: 16000 takes hearts from 20 to 21 and carries 1000, which is
		// saved.
		Assert.Equal(21, Hearts);
		Assert.Equal("21", Harness.Text("BarHearts"));
		Assert.Equal(1000, ObscuredPrefs.GetInt("currentScoreToLife"));
		Harness.Tap("GameOver", "Share");
		Engine.Run(0.6f);
		Assert.Contains("16000", AndroidSocialGate.lastSharedMessage);
		Harness.Tap("GameOver", "Replay");
		Assert.True(RoadManager.running);
		Assert.Equal(0, GameData.instance.GetScore());
		Engine.Run(2.1f);
		Assert.False(Harness.Active("GameOver"));
		// 50 is below the kept best, so the plain game-over text and the old best of 16000 show.
		GameOver(50);
		Assert.True(Harness.Active("GameOverText") && !Harness.Active("HighscoreText"));
		Assert.Equal("16000", Harness.Text("BestScore"));
		Harness.Tap("GameOver", "LoadMenu");
		Engine.Run(1);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
		Run("NET_OFFLINE", "1");
		GameOver(10);
		Harness.Tap("GameOver", "Share");
		Engine.Run(0.6f);
		Assert.Equal(MessageCustom.instance.INTERNET_CONNECTION_FAIL, Note);
		Assert.Null(AndroidSocialGate.lastSharedMessage);
		Assert.True(NotificationUI.instance.isEnableUI);
	}

	/// Hearts and saved data: 5 at first, kept over a restart, <= 0 ignored, continues pay, tampering detected.
	[Fact]
	public void HeartsAndSavedData()
	{
		// GetTempFileName creates the file, so it is deleted to start with no saved prefs at that
		// path.
		string file = Path.GetTempFileName();
		File.Delete(file);
		Harness.Start("GOOGLE_ACCOUNTS", "none", "PREFS_FILE", file);
		Assert.Equal(5, Hearts);
		GameData data = GameData.instance;
		data.IncreaseHearts(0);
		data.IncreaseHearts(-2);
		Assert.Equal(5, Hearts);
		Assert.False(PlayerPrefs.HasKey("hearts"));
		data.IncreaseHearts(3);
		PlayerPrefs.Save();
		Harness.Start("GOOGLE_ACCOUNTS", "none", "PREFS_FILE", file);
		File.Delete(file);
		data = GameData.instance;
		Assert.Equal(8, Hearts);
		// Two continues cost 1 then 3, so 8 hearts fall to 4, which is also saved.
		data.UseContinue();
		Assert.True(data.UseHeart(data.GetNoOfContinue()));
		data.UseContinue();
		Assert.True(data.UseHeart(data.GetNoOfContinue()));
		Assert.Equal(4, Hearts);
		Assert.Equal(4, ObscuredPrefs.GetInt("hearts"));
		Assert.False(Cheat());
		// A high score written with plain PlayerPrefs, not ObscuredPrefs, must be flagged once the
		// game reads it.
		PlayerPrefs.SetInt("highscore_all_time", 99999);
		data.getCurrentHighscore();
		Assert.True(Cheat());
	}

	/// The high score only rises, locally and from the leaderboard; achievements unlock by thresholds.
	[Fact]
	public void HighScoreAndAchievements()
	{
		Run();
		GameData data = GameData.instance;
		PlayerData.currentScore = 600;
		data.SaveHighScore();
		GooglePlayManager gp = SA_Singleton<GooglePlayManager>.instance;
		foreach (int t in new[] { 100, 200, 500, 1000 })
			Assert.Equal(t < 1000, gp.GetAchievement("ACHIEVEMENT_ID_SCORE_" + t).state == GPAchievementState.STATE_UNLOCKED);
		// A lower local score of 300 and a lower leaderboard value of 400 leave 600; a higher
		// leaderboard value of 900 replaces it in memory and prefs.
		PlayerData.currentScore = 300;
		data.SaveHighScore();
		data.saveHighScoreFromRENVATEC(LB, 400);
		Assert.Equal(600, data.getCurrentHighscore());
		Assert.Equal(600, ObscuredPrefs.GetInt("highscore_all_time"));
		data.saveHighScoreFromRENVATEC(LB, 900);
		Assert.Equal(900, (int)PlayerData.highscoreAllTime);
		Assert.Equal(900, ObscuredPrefs.GetInt("highscore_all_time"));
		Assert.Empty(Engine.Errors);
	}

	/// Video results: menu store +1; game store +1; a pause while showing counts failed; its result on the next frame still pays the continue.
	[Fact]
	public void VideoAdResults()
	{
		Harness.Start();
		Harness.Tap("MainMenu", "OpenStore");
		RENVATEC_API.instance.showUnityAds();
		Engine.Frame();
		Assert.Equal(21, Hearts);
		Assert.Equal("21", Harness.Text("StoreHearts"));
		Engine.Run(0.5f);
		Harness.StartRun();
		InGameUI.instance.LoadStore();
		RENVATEC_API.instance.showUnityAds();
		Engine.Frame();
		Assert.Equal(22, Hearts);
		Assert.Equal("22", Harness.Text("StoreHearts"));
		Pause();
		// A pause while the video shows counts as a failure with no heart; the late result on the
		// next frame clears the notice, replays the continue theme and pays 22 to 23.
		Harness.Find<PauseMenuUI>("PauseMenu").WatchAds();
		RENVATEC_API.instance.handleAdsGamePause();
		Assert.Equal(MessageCustom.instance.UNITY_ADS_RESULT_FAIL, Note);
		Assert.Equal(22, Hearts);
		int back = Count("[audio] themeStartContinue");
		Engine.Frame();
		Assert.Null(Note);
		Assert.Equal(back + 1, Count("[audio] themeStartContinue"));
		Assert.Equal(23, Hearts);
		RENVATEC_API.instance.handleAdsGamePause();
		Assert.Null(Note);
		Assert.Empty(Engine.Errors);
	}

	/// Bought products: each id does its part; an unknown id nothing; a failure shows its message.
	[Fact]
	public void BoughtProducts()
	{
		Harness.Start();
		Harness.Tap("MainMenu", "OpenStore");
		int before = Hearts;
		foreach (string id in new[] { RENVATEC_Config.IAP_ANDROID_10_HEARTS, RENVATEC_Config.IAP_ANDROID_25_HEARTS, RENVATEC_Config.IAP_ANDROID_100_HEARTS })
			RENVATEC.callback_purchase_success(id);
		Assert.Equal(before + 135, Hearts);
		Assert.Equal((before + 135).ToString(), Harness.Text("StoreHearts"));
		Assert.Equal(MessageCustom.instance.TRANSACTION_SUCCESS, Note);
		Harness.Tap("Managers", "OnClickClose");
		RENVATEC.callback_purchase_success(RENVATEC_Config.IAP_ANDROID_NO_ADS);
		Assert.True(RENVATEC.USER_HAS_PURCHASED_ADS_FREE_PACKAGE && ObscuredPrefs.GetBool(RENVATEC_Config.NO_ADS));
		Assert.False(Harness.Active("NoAdsItem"));
		RENVATEC.callback_purchase_success("unknown.product");
		Assert.Equal(before + 135, Hearts);
		Assert.Null(Note);
		RENVATEC.callback_purchase_failure("Item not available");
		Assert.Equal("Item not available", Note);
		Assert.Empty(Engine.Errors);
	}

	/// Tamper check: values saved by the game and read back after a restart do not alarm.
	[Fact]
	public void TamperCheck()
	{
		string file = Path.GetTempFileName();
		File.Delete(file);
		// A game over of 250 saves the best; four seconds of the game-over screen run before prefs
		// are written to the file.
		Run("PREFS_FILE", file);
		GameOver(250);
		Engine.Run(4);
		PlayerPrefs.Save();
		Harness.Start("PREFS_FILE", file);
		File.Delete(file);
		Assert.Equal(250, GameData.instance.getCurrentHighscore());
		Harness.Tap("MainMenu", "OpenLeaderboard");
		Assert.False(Cheat());
		Assert.Empty(Engine.Errors);
	}
}
