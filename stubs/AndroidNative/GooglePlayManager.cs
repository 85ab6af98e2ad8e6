// Stand-in for the Android native plug-in: the game services' leaderboard and achievements of the console, kept for the process.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum GPBoardTimeSpan { ALL_TIME, WEEK, TODAY }
public enum GPCollectionType { GLOBAL, FRIENDS }
public enum GPAchievementState { STATE_UNLOCKED, STATE_REVEALED, STATE_HIDDEN }
public enum GP_GamesStatusCodes { STATUS_OK, STATUS_ACHIEVEMENT_UNKNOWN }

public class GooglePlayResult {
	public bool isSuccess;
	private string message;

	public GooglePlayResult(bool isSuccess, string message) {
		this.isSuccess = isSuccess;
		this.message = message;
	}

	public override string ToString() { return message; }
}

public class GP_GamesResult : GooglePlayResult {
	public string achievementId;
	public GP_GamesStatusCodes response;

	public GP_GamesResult(string achievementId, GP_GamesStatusCodes response) : base(response == GP_GamesStatusCodes.STATUS_OK, response.ToString()) {
		this.achievementId = achievementId;
		this.response = response;
	}
}

public class GPScore {
	public long score;
}

public class GPLeaderBoard {
	public string id;
	private long best = 0;

	public GPLeaderBoard(string id) { this.id = id; }

	/// <summary>
	/// Span and collection are ignored, so one best score serves every call, whereas the game
	/// services keep daily, weekly and all-time scores apart.
	/// </summary>
	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection) {
		GPScore s = new GPScore();
		s.score = best;
		return s;
	}

	internal long Submit(long score) {
		if (score > best) best = score;
		return best;
	}
}

public class GPAchievement {
	public string id;
	public GPAchievementState state = GPAchievementState.STATE_REVEALED;

	public GPAchievement(string id) { this.id = id; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {

	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	public static event Action<GP_GamesResult> ActionAchievementUpdated;
	public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;

	// The ids as the game services console holds them.
	private static readonly string[] consoleLeaderboards = { "YOUR_GOOGLE_PLAY_LEADERBOARD_ID" };
	private static readonly string[] consoleAchievements = {
		"YOUR_FIRST_START_ACHIEVEMENT_ID", "ACHIEVEMENT_ID_SCORE_100", "ACHIEVEMENT_ID_SCORE_200", "ACHIEVEMENT_ID_SCORE_500",
		"ACHIEVEMENT_ID_SCORE_1000", "ACHIEVEMENT_ID_SCORE_2000", "ACHIEVEMENT_ID_SCORE_5000", "ACHIEVEMENT_ID_SCORE_13000",
	};

	private static Dictionary<string, GPLeaderBoard> leaderBoards;
	private static Dictionary<string, GPAchievement> store;

	public List<string> deviceGoogleAccountList = new List<string>();

	static GooglePlayManager() {
		Clear();
		Engine.Resetting += Clear;
	}

	private static void Clear() {
		ActionLeaderboardsLoaded = null;
		ActionAchievementsLoaded = null;
		ActionAchievementUpdated = null;
		ActionAvailableDeviceAccountsLoaded = null;
		leaderBoards = new Dictionary<string, GPLeaderBoard>();
		foreach (string id in consoleLeaderboards) leaderBoards[id] = new GPLeaderBoard(id);
		store = new Dictionary<string, GPAchievement>();
		foreach (string id in consoleAchievements) store[id] = new GPAchievement(id);
	}

	// The device's accounts: GOOGLE_ACCOUNTS as a comma list, "none" for none, one account when unset.
	internal static List<string> DeviceAccounts() {
		string env = Environment.GetEnvironmentVariable("GOOGLE_ACCOUNTS");
		List<string> list = new List<string>();
		if (string.IsNullOrEmpty(env)) list.Add("player@example.com");
		else if (env.Trim() != "none")
			foreach (string a in env.Split(',')) if (a.Trim().Length > 0) list.Add(a.Trim());
		return list;
	}

	public Dictionary<string, GPAchievement> achievements { get { return store; } }

	public void RetrieveDeviceGoogleAccounts() {
		deviceGoogleAccountList = DeviceAccounts();
		if (ActionAvailableDeviceAccountsLoaded != null) ActionAvailableDeviceAccountsLoaded(deviceGoogleAccountList);
	}

	public void loadLeaderBoards() {
		// Reports success at once even with no player signed in, whereas the game services need a
		// connected player; loadAchievements below does the same.
		if (ActionLeaderboardsLoaded != null) ActionLeaderboardsLoaded(new GooglePlayResult(true, "STATUS_OK"));
	}

	public GPLeaderBoard GetLeaderBoard(string id) {
		GPLeaderBoard board;
		return leaderBoards.TryGetValue(id, out board) ? board : null;
	}

	public void submitScoreById(string id, long score) {
		GPLeaderBoard board = GetLeaderBoard(id);
		if (board == null) return;
		Console.WriteLine("[services] score " + score + " submitted to " + id + " (best " + board.Submit(score) + ")");
	}

	public void showLeaderBoardById(string id) {
		GPLeaderBoard board = GetLeaderBoard(id);
		if (board == null) Console.WriteLine("[services] leaderboard " + id + " not found");
		else Console.WriteLine("[services] leaderboard " + id + ": your best " + board.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score);
	}

	public void loadAchievements() {
		if (ActionAchievementsLoaded != null) ActionAchievementsLoaded(new GooglePlayResult(true, "STATUS_OK"));
	}

	public GPAchievement GetAchievement(string id) {
		GPAchievement a;
		return store.TryGetValue(id, out a) ? a : null;
	}

	public void UnlockAchievementById(string id) {
		GPAchievement a = GetAchievement(id);
		if (a != null && a.state != GPAchievementState.STATE_UNLOCKED) {
			a.state = GPAchievementState.STATE_UNLOCKED;
			Console.WriteLine("[services] achievement unlocked: " + id);
		}
		StartCoroutine(AnswerUnlock(new GP_GamesResult(id, a != null ? GP_GamesStatusCodes.STATUS_OK : GP_GamesStatusCodes.STATUS_ACHIEVEMENT_UNKNOWN)));
	}

	// The service's answer comes back a second of game time after the unlock.
	private IEnumerator AnswerUnlock(GP_GamesResult result) {
		// The wait is a fixed second here, where the service answers whenever its network call
		// returns.
		yield return new WaitForSeconds(1f);
		if (ActionAchievementUpdated != null) ActionAchievementUpdated(result);
	}

	public void showAchievementsUI() {
		List<string> lines = new List<string>();
		foreach (GPAchievement a in store.Values) lines.Add(a.id + " " + (a.state == GPAchievementState.STATE_UNLOCKED ? "unlocked" : "locked"));
		Console.WriteLine("[services] achievements: " + string.Join(", ", lines));
	}
}
