using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RENVATEC_Config : MonoBehaviour {


	public static string AD_INTERSTITIAL = "ad interstitial";

	public static string BANNER_TOP = "ad banner top";
	public static string BANNER_BOTTOM = "ad banner bottom";

	/* indicates no ads at all, it will be the same as deactivating all ads. can be combined with other ads */
	public static string NO_ADS = "no ads";

	// Name of the Controllers -> RENVATEC.openScreen("Open Game Over")
	public static string SCREEN_GAME_OVER = "Open Game Over";
	public static string SCREEN_MAIN_MENU = "Open Main Menu";
	public static string SCREEN_STORE = "Open Store";
	public static string SCREEN_SETTINGS = "Open Settings";
	public static string SCREEN_GET_READY = "Open Get Ready";
	public static string SCREEN_TUTORIAL = "Open Tutorial";
	public static string SCREEN_LEADERBOARD = "Open Leaderboard";
	public static string SCREEN_IN_GAME = "Start In-Game";
	public static string SCREEN_IN_GAME_PAUSE = "Pause In-Game";
	public static string SCREEN_IN_GAME_CONTINUE_1 = "Open In-Game Continue Screen 1";
	public static string SCREEN_IN_GAME_CONTINUE_2 = "Open In-Game Continue Screen 2";
	public static string SCREEN_IN_BETWEEN_NO_ADS = "Loading something, show no ads";
	public static string SCREEN_HELP = "Open Help ";

	/* is used for submitting a leaderboard score when using the local highscore and then submit it via Facebook, Google+ or similar */
	public static string ACTION_SUBMIT_SCORE = "Submit Score";


	/** the unity Ads ids, see: https://unityads.unity3d.com/help/Advanced%20Usage/Initialization*/
	public static string AndroidBannersUnityId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	public static string IOSBannersUnityId = "YOUR_IOS_BANNER_AD_UNIT_ID";

	public static string AndroidInterstitialAdsUnityId  = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	public static string IOSInterstitialAdsUnityId  = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";

	public static string AndroidUnityAdsId = "YOUR_ANDROID_UNITY_ADS_ID";
	public static string IOSUnityAdsId = "YOUR_IOS_UNITY_ADS_ID";

	/** the key to verify the android inAppBilling */
	public static string AndroidInAppBillingKey = "YOUR_ANDROID_IN_APP_BILLING_KEY";

	/* first strings are the names, the second one is the id (android package or ios bundle key) of your leaderboard */
	public static string GOOGLE_PLAY_LEADERBOARD_NAME = "leaderboard_highscore";
	public static string GOOGLE_PLAY_LEADERBOARD_ID = "YOUR_GOOGLE_PLAY_LEADERBOARD_ID";

	public static string IOS_LEADERBOARD_NAME = "Highscore";
	public static string IOS_LEADERBOARD_ID = "com.belsano.snakyline.highpoint";

	/* IAPs for the different platforms (only use IAP, not consumables") */
	public static string IAP_ANDROID_NO_ADS   = "com.belsano.snakyline.noads";
	public static string IAP_ANDROID_10_HEARTS  = "com.belsano.snakyline.10hearts";
	public static string IAP_ANDROID_25_HEARTS = "com.belsano.snakyline.25hearts";
	public static string IAP_ANDROID_100_HEARTS = "com.belsano.snakyline.100hearts";

	public static string ANDROID_APP_INSTALL_URL = "https://app.example/android"; //URL for sharing the app, e.g. Facebook recommendations
	public static string ANDROID_APP_SHARE_PICTURE = "snaky-fb-share"; //landscape image, landscape or square
	public static string IOS_APP_INSTALL_URL = "https://app.example/ios";
	public static string IOS_APP_SHARE_PICTURE = "snaky-fb-share";

	/* You need to add every achievement individually unless of the "IncrementalAchievement" which increments the stats of the achievement and unlocks it at the end.
	 * Afterwhich you can get the achievement-ID on https://developers.google.com/games/services/console/enabling and paste it here. *Dont forget* to publish the achievement and restart Unity! */
	public static string ACHIEVEMENT_FIRST_START = "YOUR_FIRST_START_ACHIEVEMENT_ID"; //Achievement first start, unlocked by default

	/* is used internally */
	public static string PREF_ACHIEVEMENTS_SAVED_OFFLINE_FOR_LATER = "achievements_saved_offline_for_later";

	public static string SCREENSHOT_FOR_SHARING = "snaky_sharing_screenshot.png"; //On what named screenshots taken will be stored

	/* Facebook and Twitter are supported */
	public static string SHARING_SCORE_MESSAGE1 = "I just scored "; //Message when sharing your score
	public static string SHARING_SCORE_MESSAGE2 = " points in Snaky Lines! Get the game now! Google Play: " +  RENVATEC_Config.ANDROID_APP_INSTALL_URL + " - iTunes: " +  RENVATEC_Config.IOS_APP_INSTALL_URL; //Message continuing when sharing your score - this string will be inserted between the score and the hashtags
	public static string SHARING_GAME_TITLE = "Snaky Lines"; //The title of your game which gets appended to the message when available
	public static string SHARING_NATIVE_POPUP_TITLE = "Swipe up to see more apps"; //Title for the native Android Sharing Popup

	/* SAME GAMEOBJECT MODE:
	In addition to ads being loaded sequentially, you can decide what percentage of your banners are interstitials. Use a double between 0.0 and 1.0, 1.0 being 100% interstitials.
	Warning: this setting is per gameObject, so if you implement adMobAds.js (2 banners with same gameObject) and set it to 100%,
	the first banner will request normally and the second one will request fullscreen (interstitials are always fullscreen).
	Leave it at 0 or don't implement this key to use only regular banners.

	SEPARATE GAMEOBJECT MODE:
	If you want to load interstitials from a specific gameObject only, you need to use separate gameObjects like this:
	ca-app-pub-123/456,barBottomInterstitial */
	public static double INTERSTITIAL_RATE = 0.75;

	/* === Facebook Invite Stuff === */

	/* Is used internally */
	public static string PREF_INVITED_FACEBOOK_USERS = "invited_fb_users";

	/* 1 GAMESERVICE = distinct authentication on and off of Google Play or Facebook. needed for achievements, leaderboard and invite. */
	public static int MAXIMUM_FAILED_GAMESERVICE_CONNECTS_PER_DAY = 5; //if RENVATEC can't connect to game service more than 5x in one day, no further tries will be made until next day.

	/* Is used internally */
	public static string LAST_DAY_RENVATEC_TRIED_TO_CONNECT_GAMESERVICE = string.Empty;

	/* === Rating Dialog === */
	/* The URL is needed, because RENVATEC doesn't know in which store is your game */
	public static string RATING_URL_ANDROID = "market://details?id=com.belsano.snakyline"; //iTunes, Amazon, GooglePlay url (yours)
	public static string RATING_URL_IOS = "itms-apps://itunes.apple.com/app/idcom.belsano.snakyline";

	//following strings will be set in locale the RatingPopUp.cs itself.
	public static string RATING_TITLE = "Rate this game"; //title of the Rating Dialog
	public static string RATING_DIALOG_TEXT = "If you like Snaky Lines, please take a moment to rate our game"; //Content Text of your Rating Dialog

	/* Is used internally.
	3 possible values =
		"success" => user rates the game, RENVATEC will open the link given as RATING_URL_ANDROID or  RATING_URL_IOS
		"decline"	=> user declines the rating and won't see RENVATEC.RatingPopUp again => FOREVER
		"remind"	=> user thinks about it and wants to be reminded tomorrow => once a day
	*/
	public static string PREF_RATING_STATUS = "rating_status";

	/* Is used internally. This String stores as value the last time the popup was shown. */
	public static string PREF_RATING_LAST_TIME = "rating_last_time";

	/* Is used internally. Strings to compare the value stored in RENVATEC.PREF_RATING_STATUS with */
	public static string RATING_SUCCESS = "success"; //link will be opened
	public static string RATING_DECLINE = "decline"; //popup will not be visible again
	public static string RATING_REMIND = "remind"; //popup will be visible tomorrow once

	/* after one restart the value stored in this String will be increased by 1 (PlayerPrefs). if DISPLAY_RATING_DIALOG_AFTER_X_RESTARTS is reached, it will be set
	back to 0 so the next "threshold" is reached after DISPLAY_RATING_DIALOG_AFTER_X_RESTARTS time.
	=> {restart} 0 1 2 3 0 1 2 3 0 1 2 3... and so on.*/
	public static string PREF_GAME_RESTART_COUNTER = "game_restart_counter";

	public static int DISPLAY_RATING_DIALOG_AFTER_X_RESTARTS = 3;

	public static System.Collections.Hashtable config;
	public static string[] android_iaps;
	public static string[] ios_iaps;

	public static bool setUp() {
		//LOOK AT RENVATEC HOW TO CONFIGURE THIS FILE.
		config = new System.Collections.Hashtable();
		config[RENVATEC_Config.SCREEN_MAIN_MENU] = new List<string> { RENVATEC_Config.AD_INTERSTITIAL };
		config[RENVATEC_Config.SCREEN_GAME_OVER] = new List<string> { RENVATEC_Config.AD_INTERSTITIAL };
		config[RENVATEC_Config.SCREEN_GET_READY] = new List<string> { RENVATEC_Config.BANNER_TOP };
		config[RENVATEC_Config.SCREEN_TUTORIAL] = new List<string> { };
		config[RENVATEC_Config.SCREEN_IN_BETWEEN_NO_ADS] = new List<string> { };
		config[RENVATEC_Config.SCREEN_STORE] = new List<string> { };
		config[RENVATEC_Config.SCREEN_IN_GAME_PAUSE] = new List<string> { RENVATEC_Config.BANNER_TOP };
		config[RENVATEC_Config.SCREEN_IN_GAME_CONTINUE_1] = new List<string> { RENVATEC_Config.BANNER_TOP };
		config[RENVATEC_Config.SCREEN_IN_GAME_CONTINUE_2] = new List<string> { RENVATEC_Config.BANNER_TOP };

        android_iaps = new string[] {IAP_ANDROID_NO_ADS, IAP_ANDROID_10_HEARTS, IAP_ANDROID_25_HEARTS, IAP_ANDROID_100_HEARTS};
        ios_iaps = new string[] { IAP_ANDROID_NO_ADS, IAP_ANDROID_10_HEARTS, IAP_ANDROID_25_HEARTS, IAP_ANDROID_100_HEARTS };


		return true;
	}

}
