/*
 * Keeps score, hearts, continues and the rating-prompt countdown, storing each in ObscuredPrefs as
 * it changes. Live values sit in PlayerData's static fields; Start loads them and registers
 * callbacks for achievements, leaderboard scores and rating feedback. Score flows from
 * IncreaseScore into PlayerData.currentScore, then SaveHighScore and CalculateScore turn it into
 * highscores, achievements and hearts. Continue cost depends on currentUseContinue, which
 * UseContinue counts down and GetNoOfContinue maps to a heart price.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes; //ADD NAMESPACE TO USE ANTICHEAT WRAPPER CLASSES
using CodeStage.AntiCheat.Storage;

[System.Serializable]
public class GameData : MonoBehaviour
{
    /// <summary>
    /// Storage keys; each persisted value is written under one of these and read back in Start.
    /// </summary>
    private const string CURRENT_USE_CONTINUE = "currentUseContinue";
    private const string CURRENT_SCORE_TO_GET_LIFE = "currentScoreToLife";
    private const string COUNT_TO_DISPLAY_RATE = "countToDisplayRating";
    private const string ALREADY_REWARD = "alreadyReward";
    private const string USER_HEARTS = "hearts";
    private const string USER_HIGHSCORE = "highscore_all_time";

	public static readonly ObscuredInt scoreAmount = 1;
	public static readonly ObscuredInt scoreAmountSpecial = 10;

	/// <summary>
	/// Float accumulator so fractional gains add up; PlayerData.currentScore holds its rounded
	/// value.
	/// </summary>
	public ObscuredFloat fScore = 0;
	private ObscuredInt initHearts = 5;
	private ObscuredInt heartBonus = 20;
	public ObscuredInt scoreToLife = 15000;
	/// <summary>
	/// Counts down in UseContinue; GetNoOfContinue turns it into the heart price of the next
	/// continue.
	/// </summary>
	private ObscuredInt currentUseContinue = 3;
	public ObscuredInt currentScoreToLife ;
	private ObscuredInt numOfRateLoop = 15;
	private ObscuredInt countToDisplayRating = 15;
	public Texture2D SHARING_PIC;
    public string FacebookShareImage;
    private const string ADS_PURCHASED = "ads_purchased";
	
	private bool cheatDetected = false;
	
	private static GameData _instance;

    /// <summary>
    /// Cached scene lookup; returns null if no GameData exists in the scene.
    /// </summary>
    public static GameData instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GameData>();
            }
            return _instance;
        }
    }

	void Start(){

		// init hearts
	
		if(ObscuredPrefs.HasKey(USER_HEARTS)){
			// A stored heart count wins; only when the key is absent does the player start with
			// initHearts (5).
			PlayerData.currentHearts = ObscuredPrefs.GetInt(USER_HEARTS);
		}else{
			PlayerData.currentHearts = initHearts;
		}
		
		//load local highscore
		PlayerData.highscoreAllTime = ObscuredPrefs.GetInt(USER_HIGHSCORE);

		// Defaults apply when a key is missing: 3 for the continue counter, 0 progress toward a
		// life, and 15 runs before a rating prompt.
		currentUseContinue = ObscuredPrefs.GetInt(CURRENT_USE_CONTINUE, 3);
		currentScoreToLife = ObscuredPrefs.GetInt(CURRENT_SCORE_TO_GET_LIFE, 0);
		countToDisplayRating = ObscuredPrefs.GetInt(COUNT_TO_DISPLAY_RATE, numOfRateLoop);

		// ObscuredPrefs invokes this when stored data fails its integrity check.
		ObscuredPrefs.onAlterationDetected = onCheatingDetected;
		
		// register for RENVATEC callbacks
		RENVATEC.callback_achievement_unlocked = achievementUnlocked;
		RENVATEC.callback_receive_highscore_leaderboard = instance.saveHighScoreFromRENVATEC;
        RENVATEC.callback_rating_dialog = ratingDialogFeedback;
        RENVATEC.callback_get_score_from_core = getTodayHighscore;
	}
	
	private void onCheatingDetected(){
		cheatDetected = true;
		if(SceneManager.debugMode) Debug.Log("Cheater!");
	}

    // FIRST CONNECT BONUS
    public void FirstConnectBonus()
    {
        FlurryPlugin.getInstance().log(FlurryComponent.EVENT_FREE_HEARTS_FIRST_CONNECT);
		// Rereads the stored count before adding 20. The ALREADY_REWARD flag stops
		// achievementUnlocked from granting the bonus again.
		PlayerData.currentHearts = ObscuredPrefs.GetInt(USER_HEARTS);
        PlayerData.currentHearts += heartBonus;
        ObscuredPrefs.SetInt(USER_HEARTS, PlayerData.currentHearts);
		ObscuredPrefs.SetBool(ALREADY_REWARD, true);
        NotificationUI.instance.Reward();
        if(InGameUI.instance != null){
			InGameUI.instance.PauseLogic();
		}
    }
	public void IncreaseHearts (int heart){
		// Zero or negative amounts are ignored and nothing is written.
		if(heart > 0){
			PlayerData.currentHearts += heart;
			ObscuredPrefs.SetInt(USER_HEARTS, PlayerData.currentHearts);
		}
	}
		
	// RENVATEC ACHIEVEMENT CALLBACK
	public void achievementUnlocked(string achievementId){
		if(achievementId == RENVATEC_Config.ACHIEVEMENT_FIRST_START && !ObscuredPrefs.GetBool(ALREADY_REWARD)){
			FirstConnectBonus();
		}
	}

	// Use continue
	public bool UseHeart(int no)
	{
		// Availability is judged by the current continue price, but the amount deducted is the
		// caller's no.
		if(isAvailableHearts()){
			PlayerData.currentHearts -= no;
			ObscuredPrefs.SetInt(USER_HEARTS, PlayerData.currentHearts);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool isAvailableHearts(){
		int tmp = GetNoOfContinue();
		// For example, currentUseContinue 2 prices a continue at 1 heart, so at least one heart is
		// needed. At 3 the price is -1, which always reports unavailable.
		return (PlayerData.currentHearts >= tmp && tmp != -1);
	}
	public int GetMissingHearts(){
		return GetNoOfContinue()-PlayerData.currentHearts;
	}

    public int getCurrentHighscore()
    {
        // Returns the larger of the in-memory and stored highscores.
        if (PlayerData.highscoreAllTime >= ObscuredPrefs.GetInt(USER_HIGHSCORE))
        {
            return PlayerData.highscoreAllTime;
        }
        else
        {
            return ObscuredPrefs.GetInt(USER_HIGHSCORE);
        }
    }

    public void saveHighScoreFromRENVATEC(string leaderboardId, int score)
    {
        // A leaderboard score only ever raises the local highscore, never lowers it.
        if (score > instance.getCurrentHighscore())
        {
            if (SceneManager.debugMode) Debug.Log("setting score from leaderboard: "+score+" , old score was: "+PlayerData.highscoreAllTime);

			ObscuredPrefs.SetInt(USER_HIGHSCORE, score);
            PlayerData.highscoreAllTime = score;

            if (InGameUI.instance != null)
            {
                InGameUI.instance.UpdateHighscore();
            }
        }
    }


    public void LoadScoreLocal()
    {
		PlayerData.highscoreAllTime = ObscuredPrefs.GetInt(USER_HIGHSCORE);

        if (SceneManager.debugMode)
        {
            Debug.Log("Loading local highscore from serialized data: " + PlayerData.highscoreAllTime);
        }
    }

    public void SaveHighScore()
	{
		// Achievements are checked on every save, even when no record is set.
		unlockAchievement(PlayerData.currentScore);
		
		if(PlayerData.currentScore > PlayerData.highscoreAllTime)
		{
			if(SceneManager.debugMode) Debug.Log("Saving new highscore locally: "+PlayerData.currentScore);
            PlayerData.highscoreAllTime = PlayerData.currentScore;
            ObscuredPrefs.SetInt(USER_HIGHSCORE, PlayerData.highscoreAllTime);
		}
        // Today's best is raised locally and uploaded only when a connection check passes and the
        // user allows game services.
        if (PlayerData.highscoreToday < PlayerData.currentScore)
        {
            PlayerData.highscoreToday = PlayerData.currentScore;

            if (SceneManager.debugMode) Debug.Log("Uploading current score to leaderboard: "+PlayerData.highscoreToday);
            if (InternetChecker.check() && RENVATEC.GAME_SERVICES_ALLOWED_BY_USER)
            {
                RENVATEC.submitScoreToLeaderboard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID, PlayerData.highscoreToday);
            }
        }
		// Needs InGameUI.instance to exist; unlike the other UI calls here, this one has no null
		// check.
		InGameUI.instance.UpdateHighscore();
	}
	
	/// <summary>
	/// Thresholds are cumulative and resent each call: a score of 600 unlocks 100, 200 and 500.
	/// </summary>
	private void unlockAchievement(int score){
        if (score >= 100)
        {
            RENVATEC.unlockAchievement("ACHIEVEMENT_ID_SCORE_100");
        }
        if (score >= 200)
        {
            RENVATEC.unlockAchievement("ACHIEVEMENT_ID_SCORE_200");
        }
        if (score >= 500)
        {
            RENVATEC.unlockAchievement("ACHIEVEMENT_ID_SCORE_500");
        }
        if (score >= 1000)
        {
            RENVATEC.unlockAchievement("ACHIEVEMENT_ID_SCORE_1000");
        }
        if (score >= 2000)
        {
            RENVATEC.unlockAchievement("ACHIEVEMENT_ID_SCORE_2000");
        }
        if (score >= 5000)
        {
            RENVATEC.unlockAchievement("ACHIEVEMENT_ID_SCORE_5000");
        }
        if (score >= 13000)
        {
            RENVATEC.unlockAchievement("ACHIEVEMENT_ID_SCORE_13000");
        }
	}

    public void ratingDialogFeedback(string result)
    {
        // nothing for now...
    }

    public bool IncreaseScore(float addScore)
    {
        fScore += addScore;

        // Example: fScore 2.4 plus 0.3 gives 2.7, which rounds to 3. Against a previous 2 this
        // returns true, so callers learn when the shown integer changed.
        ObscuredInt tmpScore = Mathf.RoundToInt(fScore);
        bool result = (PlayerData.currentScore != tmpScore);
        PlayerData.currentScore = tmpScore;
        return result;
    }

    public void ResetScore()
    {
        fScore = 0;
		PlayerData.currentScore = 0;
    }

    public int getTodayHighscore(string leaderboardId)
    {
        return PlayerData.highscoreToday;
    }

	// RETURN CURRENT SCORE
	public int GetScore()
	{
		return PlayerData.currentScore;
	}
	
	// GET CURRENT SCORE TO LIFE
	public int GetCurrentScoreToLife()
	{
		return currentScoreToLife;
	}

	// CALCULATE NO. OF HEART GET FROM CURRENT SCORE
	public int CalculateScore()
	{
		// Adds this run's score to stored progress and converts whole multiples into lives. From
		// 4000 plus 27000 = 31000, the loop yields 2 lives and stores 1000.
		currentScoreToLife += PlayerData.currentScore;
		ObscuredInt result = 0;
		while(currentScoreToLife >= scoreToLife)
		{
			currentScoreToLife -= scoreToLife;
			result++;
		}
		ObscuredPrefs.SetInt(CURRENT_SCORE_TO_GET_LIFE, currentScoreToLife);
		return result;
	}

	// Use continue
	public bool UseContinue()
	{
		// Starting from 3, calls return true at 2 and at 1; at 0 the counter resets to 15 and
		// returns false.
		currentUseContinue--;
		if(currentUseContinue <= 0)
		{
			currentUseContinue = numOfRateLoop;
			ObscuredPrefs.SetInt(CURRENT_USE_CONTINUE, currentUseContinue);
			return false;
		}
		else
		{
			ObscuredPrefs.SetInt(CURRENT_USE_CONTINUE, currentUseContinue);
			return true;
		}
	}

	// GET NO. OF CONTINUE
	public int GetNoOfContinue()
	{
		// Maps counter 1 to 3 hearts, 2 to 1 heart and 3 to -1 (none allowed); any other value,
		// such as 15 after a reset, falls back to 3.
		ObscuredInt tmp = 3;
		switch(currentUseContinue)
		{
			case 1 :
				tmp = 3;
				break;
			case 2 :
				tmp = 1;
				break;
			case 3 :
				tmp = -1;
				break;
		}
		return tmp;
	}

	// RESET Continue
	public void resetContinue()
	{
		currentUseContinue = 3;
		ObscuredPrefs.SetInt(CURRENT_USE_CONTINUE, currentUseContinue);
	}

	public bool CountdownRate(){
		// A stored RETURN_DIALOG other than 1 halts the countdown; a missing key counts as 1.
		if(ObscuredPrefs.GetInt("RETURN_DIALOG", 1) == 1){
			countToDisplayRating--;
			if(countToDisplayRating <= 0)
			{
				// Returns true once every 15 counted calls and then restarts the count.
				countToDisplayRating = numOfRateLoop;
				ObscuredPrefs.SetInt(COUNT_TO_DISPLAY_RATE, countToDisplayRating);
				return true; 
			}
			else
			{
				ObscuredPrefs.SetInt(COUNT_TO_DISPLAY_RATE, countToDisplayRating);
				return false;
			}
		}else{
			return false;
		}
	}
}
