using UnityEngine;
using System.Collections;
using System;

public class RENVATEC_Dummy : MonoBehaviour {
	
	// ABSTRACT SETUP-------------------------------
	// TRUE if any DEBUG key is pressed and you want to speed up testing
	private static bool SIMULATE_OFFLINE;
	
	// ABSTRACT SETUP---------------------------------------

	
	// SCREEN CHANGE HANDLER
    public static void handleScreenChange(string currentScreen, string previousScreen = null)
    {
    	// DUMMY
    }
    

    
    
    
    
    
    
    
    
    // IN-APP BILLING
    
    private static bool USER_HAS_PURCHASED_ADS = false;
    
    // additional delegates that you can also call after success/failure
	// or add new ones to RENVATEC_Dummy, if you prefer to use those instead
	public static Action<String> callback_achievement_unlocked;
	public static Action<String> callback_purchase_success;
	public static Action<String> callback_purchase_failure;
	public static Action callback_first_start_after_successful_gameservice_connect;
	public static Action<Hashtable> callback_update_store_prices;
    public static bool hasUserPurchasedAds()
    {
    	return USER_HAS_PURCHASED_ADS;
    }
    
    // UNITY ADS
    public static void showUnityAd(System.Action callback)
    {
    }
    
    
    public static void purchaseItem(string item, System.Action<String> callbackSuccess, System.Action<String> callbackFailure)
    {

    }
    
    
    
    // FACEBOOK
    	public static Action<int> callback_fb_invite_success;
	public static Action<String> callback_fb_invite_failure;
	public static Func<int> callback_get_score_from_core; // if you have your highscores threaded and modifyable from different threads,
	// you might experience availability problems - if this is the case, you can supply a delegate
	// that will return the score instead of accessing a variable directly
	public static Action<String, int> callback_receive_highscore_leaderboard;
	public static Action<String> callback_rating_dialog;
    
	public static void inviteFacebookFriends()
	{
	}
	
	
	
	
	
	public static void shareScoreNatively(int score)
	{
		
	}
	
	public static void openLeaderboard(string leaderboardId)
	{
		
	}
	
	
	public static void submitScoreToLeaderboard(string leaderboardId, int score)
	{
			
	}
	
	
	
	// G AND I ACHIEVEMENTS
	public static void unlockAchievement(string achievementId)
	{
			
	}
	
	public static void showAchievements()
	{
	}
	
	
	// RATING
	public static void showRatingDialog()
	{
	}

}
