using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text.RegularExpressions;
using System.util;

// EDIT FURTHER DOWN IN THIS SCRIPT FOR CHANGING ADS WITHIN THE GAME
public class RENVATEC : MonoBehaviour{

// ABSTRACT SETUP-------------------------------------
	private static GoogleMobileAdBanner BANNER_ANDROID = null; 
	
	
	// CURRENT_SCREEN is initially set to SCREEN_MAIN_MENU. calling handleScreenChange sets its value to current screen.
	public static string CURRENT_SCREEN = RENVATEC_Config.SCREEN_MAIN_MENU;
	
	public static bool USER_HAS_PURCHASED_ADS_FREE_PACKAGE = false;
	
	public static string CURRENT_BANNER = string.Empty;
	
	// additional delegates that you can also call after success/failure
	// or add new ones to RENVATEC_Dummy, if you prefer to use those instead
	public static Action<String> callback_achievement_unlocked;
	public static Action<String> callback_purchase_success;
	public static Action<String> callback_purchase_failure;
	public static Action callback_first_start_after_successful_gameservice_connect;
	public static Action<Hashtable> callback_update_store_prices;
	public static Action<int> callback_fb_invite_success;
	public static Action<String> callback_fb_invite_failure;
	public static Action<String, int> callback_receive_highscore_leaderboard;
	public static Action<String> callback_rating_dialog;
	public static Action<bool> callback_android_accounts_check;
	public static Func<string, int> callback_get_score_from_core; // if you have your highscores threaded and modifyable from different threads,
	// you might experience availability problems - if this is the case, you can supply a delegate
	// that will return the score instead of accessing a variable directly
	
	// FALSE if this is the first time the app is initalized and started for the NEXT start
	// set after all SDKs are loaded - ignore achievement unlock calls and anything else if preloading is not done!
	public static bool PRELOADING_DONE = false;
	
	private static int GAME_SERVICES_FAILED_CONNECTS_COUNTER = 0;
	public static bool GAME_SERVICES_ALLOWED_BY_USER = true;
	
	private static int SEC_SINCE_LAST_SCREEN_CHANGE = 0;
	
	private static int AD_CALL_COUNTER = 0;
	
	private static string RATING_DIALOG_STATUS = "remind";
	private static int RATING_DIALOG_LAST_TIME = 0;
	
	public static bool GOOGLE_PLAY_ACCOUNT_AVAILABLE = false;
	public static bool BILLING_ENABLED = false; // wird false, solange auf billing service connection gewartet wird.
	
	private static Hashtable storePrices = null;


// ABSTRACT SETUP---------------------------------------
	
	// call all methods that need to run at startup of the game
	public static bool setUp()
	{
		RENVATEC_Config.setUp ();
		
		// ADVERTISING
		int restarts = ObscuredPrefs.GetInt(RENVATEC_Config.PREF_GAME_RESTART_COUNTER);
		restarts += 1;
		ObscuredPrefs.SetInt(RENVATEC_Config.PREF_GAME_RESTART_COUNTER, restarts);

		USER_HAS_PURCHASED_ADS_FREE_PACKAGE = ObscuredPrefs.GetBool(RENVATEC_Config.NO_ADS);
		
		// BANNERS AND INTERSTITIAL ADS INITIALIZATION
		SA_Singleton<AndroidAdMobController>.instance.Init(RENVATEC_Config.AndroidBannersUnityId);
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID (RENVATEC_Config.AndroidInterstitialAdsUnityId);
		SA_Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_loaded", whenInterstitialAdIsReady);
		
		
		// Billing/google play initialization
		connectBilling();
		
		// Unity Ads
		if (Advertisement.isSupported) {
				Advertisement.allowPrecache = true;
				Advertisement.Initialize(RENVATEC_Config.AndroidUnityAdsId, false);
		}
		
		// facebook
		FB.Init (null, null, null);
		
        return true;
    }
    
	public static bool hasUserPurchasedAds()
	{
		return ObscuredPrefs.GetBool(RENVATEC_Config.NO_ADS);
	}
	
// SCREEN CHANGE HANDLER
    public static void handleScreenChange(string currentScreen, string previousScreen = null)
    {	 	
		if (RENVATEC_Config.config == null)
		{
			RENVATEC.setUp ();
		}
		
		CURRENT_SCREEN = currentScreen;
		
		if (RENVATEC_Config.config.ContainsKey(currentScreen)){

			List<string> tmpOptions = (List<string>) RENVATEC_Config.config[currentScreen];
			if (!USER_HAS_PURCHASED_ADS_FREE_PACKAGE)
			{
				// BANNER STUFF
				if (( tmpOptions.Contains(RENVATEC_Config.BANNER_TOP) && ( CURRENT_BANNER.Equals("bottom") || CURRENT_BANNER.Equals(String.Empty) ) ) ||
					( tmpOptions.Contains(RENVATEC_Config.BANNER_BOTTOM) && ( CURRENT_BANNER.Equals("top") || CURRENT_BANNER.Equals(String.Empty) ) )
				  )
				{
					destroyAndroidBanner();
					if (tmpOptions.Contains(RENVATEC_Config.BANNER_TOP))
					{
						BANNER_ANDROID = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter,GADBannerSize.SMART_BANNER);
					} else {
						// if only banner_bottom is specified or both are specified:
						BANNER_ANDROID = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter,GADBannerSize.SMART_BANNER);
					}
					CURRENT_BANNER = tmpOptions.Contains(RENVATEC_Config.BANNER_TOP) ? "top" : "bottom";
				} else {
					// when switching between screens that need the same banner, don't load and refresh
					if (BANNER_ANDROID != null)
					{
						BANNER_ANDROID.Refresh();
					}
				}
				
				if (!tmpOptions.Contains(RENVATEC_Config.BANNER_BOTTOM) && !tmpOptions.Contains(RENVATEC_Config.BANNER_TOP))
				{
					if (CURRENT_BANNER.Equals("top") || CURRENT_BANNER.Equals("bottom")) // also destroyed when 2nd is true
					{
						destroyAndroidBanner();
						CURRENT_BANNER = String.Empty;
					}
				}
		
				// INTERSTITIAL STUFF
				if (tmpOptions.Contains(RENVATEC_Config.AD_INTERSTITIAL))
				{
					// not when going back
					// careful with the random stuff! do not call more than 1 time per second
					if (!(SEC_SINCE_LAST_SCREEN_CHANGE == DateTime.Now.Second) && AD_CALL_COUNTER > 0 && UnityEngine.Random.value < RENVATEC_Config.INTERSTITIAL_RATE)
					{
						SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
					}
				}

				AD_CALL_COUNTER++;
			}
			
		} else {
			// no options given for this screen: 
			destroyAndroidBanner();
			CURRENT_BANNER = String.Empty;
		}
		
		SEC_SINCE_LAST_SCREEN_CHANGE = DateTime.Now.Second;
				
	}
    
    // BANNER ADMOB
    private static bool destroyAndroidBanner()
    {
    	if (BANNER_ANDROID != null)
		{
			SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(BANNER_ANDROID.id);
			BANNER_ANDROID = null;
		}
    	return true;
    }
    
    // INTERSTITIAL ADMOB
    private static void whenInterstitialAdIsReady()
    {
    	if (!USER_HAS_PURCHASED_ADS_FREE_PACKAGE) // shouldn't be reached when user has purchased this stuff
    	{
    		List<string> options = (List<string>) RENVATEC_Config.config[CURRENT_SCREEN];
			if (options != null && options.Contains(RENVATEC_Config.AD_INTERSTITIAL))
			{
				SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
			}
		}
    }
    
    // UNITY ADS
    public static void showUnityAd(System.Action callback = null)
    {
    	ShowOptions options = new ShowOptions();
        options.pause = true;
        options.resultCallback = result => {
            if (callback != null)
            {
            	callback.Invoke();
            }
            
            RENVATEC_API.instance.OnViewAdsCallback(result);
        };
        Advertisement.Show(null, options);
    }
    
    
    
    
    
// IN-APP BILLING
	public static Hashtable requestStorePrices()
	{
		return storePrices;
	}
	
    private static void connectBilling()
	{
		// Listen to billing ActionProductPurchased event
		AndroidInAppPurchaseManager.ActionProductPurchased += googlePurchaseSucceededEvent;
		AndroidInAppPurchaseManager.ActionProductConsumed += googleConsumePurchaseSucceededEvent;
		
		//Listen to billing event which tells that our set-uping is finished
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += googleBillingSupported;
		
		
		//Initializing StoreKit
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
	}

	private static void googleBillingSupported(BillingResult result) 
	{  
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= googleBillingSupported;

		if (result.isSuccess) 
		{
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += googlePurchasesForUser;
			
			//Get Products && purchases
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			BILLING_ENABLED = true;
		} 
		else 
		{
			BILLING_ENABLED = false;
		}
	}
	
	private static void googlePurchasesForUser(BillingResult result)
	{
		if (result.isSuccess) 
		{
			
			
			// -- Looking if user already has no ads, unlock the option if yes
			if ( SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(RENVATEC_Config.IAP_ANDROID_NO_ADS))
			{
				USER_HAS_PURCHASED_ADS_FREE_PACKAGE = true;
				ObscuredPrefs.SetBool(RENVATEC_Config.NO_ADS, true);
			} else {
				ObscuredPrefs.SetBool(RENVATEC_Config.NO_ADS, false);
			}
			// -- END Ads
			
			
			// --Inform about all prices to init store:
			Hashtable storePrices = new Hashtable();
			List<GoogleProductTemplate> products = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products;
			foreach (GoogleProductTemplate p in products)
			{
				foreach (string item in RENVATEC_Config.android_iaps)
				{
					if (item == p.SKU)
					{
						storePrices[item] = p.price;
					}
				}
			}
			RENVATEC.storePrices = storePrices;
			// --END Prices

			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= googlePurchasesForUser; // only once needed
			
			if (callback_first_start_after_successful_gameservice_connect != null && ! PRELOADING_DONE)
			{
				callback_first_start_after_successful_gameservice_connect.Invoke();
			}
			
			if (callback_update_store_prices != null)
			{
				callback_update_store_prices.Invoke(storePrices);
			}
			
		} else {
			// it will happen if there are any billing setup issues
		}
	}

	private static void googlePurchaseSucceededEvent(BillingResult result)
	{
		// this is called when a purchase is succesfully processed; this is not good because we want to use our own receipt validation
		// so we just consume it again
		if (result.isSuccess)
		{
			SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(result.purchase.SKU);
		} else {
			callback_purchase_failure.Invoke(result.message);
		}
	}
	
	private static void googleConsumePurchaseSucceededEvent(BillingResult result)
	{
		// the purchase was consumed and can be issued again
		// now we can validate and call the success callback
		if (result.isSuccess)
		{
			callback_purchase_success.Invoke(result.purchase.SKU);
		} else {
			callback_purchase_failure.Invoke(result.purchase.SKU);
		}
	}

    public static void purchaseItem(String item)
    {
            if (BILLING_ENABLED == true)
            {
                    SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(item);
            } else {
                    // for example, when using a wp port: show helpful message to user
            }
    }


    
   
   
// GOOGLE PLAY RATING STORE
	public static void showRatingDialog()
	{
		RATING_DIALOG_STATUS = ObscuredPrefs.GetString(RENVATEC_Config.PREF_RATING_STATUS);
		RATING_DIALOG_LAST_TIME = ObscuredPrefs.GetInt(RENVATEC_Config.PREF_RATING_LAST_TIME);
		
		if (InternetChecker.check() && RATING_DIALOG_STATUS != RENVATEC_Config.RATING_SUCCESS && RATING_DIALOG_STATUS != RENVATEC_Config.RATING_DECLINE)
		{
		
			if ( RATING_DIALOG_LAST_TIME != DateTime.Now.DayOfYear && 
				 ObscuredPrefs.GetInt(RENVATEC_Config.PREF_GAME_RESTART_COUNTER) >= RENVATEC_Config.DISPLAY_RATING_DIALOG_AFTER_X_RESTARTS)
			{	
				
				AndroidRateUsPopUp dialog = AndroidRateUsPopUp.Create(RENVATEC_Config.RATING_TITLE, RENVATEC_Config.RATING_DIALOG_TEXT, RENVATEC_Config.RATING_URL_ANDROID);
				dialog.OnComplete += ratingDialogClosed;
				
    		}
		}
	}
	
	private static void ratingDialogClosed(AndroidDialogResult result)
	{
		RATING_DIALOG_LAST_TIME = DateTime.Now.DayOfYear;
		ObscuredPrefs.SetInt(RENVATEC_Config.PREF_RATING_LAST_TIME, RATING_DIALOG_LAST_TIME);
		
		switch (result) {
				case AndroidDialogResult.RATED:
				{
					RATING_DIALOG_STATUS = RENVATEC_Config.RATING_SUCCESS;
					ObscuredPrefs.SetString(RENVATEC_Config.PREF_RATING_STATUS, RENVATEC_Config.RATING_SUCCESS);
					if (callback_rating_dialog != null)
					{
						callback_rating_dialog.Invoke(RATING_DIALOG_STATUS);
					}
					break;
				}
				case AndroidDialogResult.REMIND:
				{
					RATING_DIALOG_STATUS = RENVATEC_Config.RATING_REMIND;
					ObscuredPrefs.SetString(RENVATEC_Config.PREF_RATING_STATUS, RENVATEC_Config.RATING_REMIND);
					if (callback_rating_dialog != null)
					{
						callback_rating_dialog.Invoke(RATING_DIALOG_STATUS);
					}
					break;
				}
				case AndroidDialogResult.DECLINED:
				{
					RATING_DIALOG_STATUS = RENVATEC_Config.RATING_DECLINE;
					ObscuredPrefs.SetString(RENVATEC_Config.PREF_RATING_STATUS, RENVATEC_Config.RATING_DECLINE);
					if (callback_rating_dialog != null)
					{
						callback_rating_dialog.Invoke(RATING_DIALOG_STATUS);
					}
					break;
				}
			}
	}
	
	// GOOGLE ACCOUNT CHECK - addional feature to be used in your games, not automatically called
	
	public static void checkForGoogleAccounts(Action<bool> callback)
	{
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= googleAccountsAreAvailable;
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded += googleAccountsAreAvailable;
		callback_android_accounts_check = callback;
		SA_Singleton<GooglePlayManager>.instance.RetrieveDeviceGoogleAccounts();
	}

	private static void googleAccountsAreAvailable(List<string> list)
	{
		string accounts_found = "Device contains following google accounts:\n";
		
		// Here we verify all device Google accounts present on the device, includes the Google+ and Gmail accounts 
		int i = 0;
		foreach(string act in SA_Singleton<GooglePlayManager>.instance.deviceGoogleAccountList) {
			accounts_found += act + "\n";
			i++;
		}
		if (i > 0)
		{
			GOOGLE_PLAY_ACCOUNT_AVAILABLE = true;
			callback_android_accounts_check.Invoke(true);	
		} else {
			GOOGLE_PLAY_ACCOUNT_AVAILABLE = false;
			callback_android_accounts_check.Invoke(false);
		}
		
	}
	
	// GOOGLE PLAY GAME SERVICE
	public static void connectGooglePlay(string screenToLoadAfterConnect = null, Action callbackAfterSuccessfulLogin = null)
	{	
		if (callbackAfterSuccessfulLogin != null)
		{
			callback_first_start_after_successful_gameservice_connect = callbackAfterSuccessfulLogin;
		}
		
		Debug.Log("connectGooglePlay");
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
		{
			if (InternetChecker.check())
			{
				Debug.Log("connectGooglePlay - i am online");
				GooglePlayConnection.ActionConnectionStateChanged -= googlePlayConnectionStatusChanged;
				GooglePlayConnection.ActionConnectionStateChanged += googlePlayConnectionStatusChanged;
				GooglePlayConnection.ActionPlayerConnected -= googlePlayActionPlayerConnected;
				GooglePlayConnection.ActionPlayerConnected += googlePlayActionPlayerConnected;
				GooglePlayConnection.ActionPlayerDisconnected -= googlePlayActionPlayerDisconnected;
				GooglePlayConnection.ActionPlayerDisconnected += googlePlayActionPlayerDisconnected;
				
				if (screenToLoadAfterConnect == null)
				{
					GooglePlayConnection.ActionConnectionResultReceived -= googlePlayConnected;
					GooglePlayConnection.ActionConnectionResultReceived += googlePlayConnected;
					
				} else if (screenToLoadAfterConnect.Equals(RENVATEC_Config.SCREEN_LEADERBOARD))
				{
					GooglePlayConnection.ActionConnectionResultReceived -= googlePlayConnectedAndLoadLeaderboard;
					GooglePlayConnection.ActionConnectionResultReceived += googlePlayConnectedAndLoadLeaderboard;
				} else if (screenToLoadAfterConnect.Equals(RENVATEC_Config.ACTION_SUBMIT_SCORE))
				{
					GooglePlayConnection.ActionConnectionResultReceived -= googlePlayConnectedAndSubmitScore;
					GooglePlayConnection.ActionConnectionResultReceived += googlePlayConnectedAndSubmitScore;
				}
				
				SA_Singleton<GooglePlayConnection>.instance.connect();
				
			} else {
				
				Debug.Log("connectGooglePlay - i am offline");
				
				if (callback_first_start_after_successful_gameservice_connect != null && ! PRELOADING_DONE)
				{
					callback_first_start_after_successful_gameservice_connect.Invoke();
				}
			}
		}
	}
	
	private static void googlePlayActionPlayerConnected()
	{
		Debug.Log("googlePlayActionPlayerConnected");
	}
	
	private static void googlePlayActionPlayerDisconnected()
	{
		Debug.Log("googlePlayActionPlayerDisconnected");
	}
	
	private static void googlePlayConnectionStatusChanged(GPConnectionState result)
	{
		Debug.Log("googlePlayConnectionStatusChanged: " + result.ToString());
	}

	private static void returnToGameStartup()
	{
		if (callback_first_start_after_successful_gameservice_connect != null && ! PRELOADING_DONE)
		{
			callback_first_start_after_successful_gameservice_connect.Invoke();
		}
	}
	
	private static void googlePlayConnected(GooglePlayConnectionResult result)
	{	
		if (result.IsSuccess) {
			
			Debug.Log("googlePlayConnected()");
			
			GooglePlayConnection.ActionConnectionResultReceived -= googlePlayConnected; // disable this subscription afterwards
			
			// load leaderboard list
			GooglePlayManager.ActionLeaderboardsLoaded += googlePlayLeaderboardLoaded;
			SA_Singleton<GooglePlayManager>.instance.loadLeaderBoards();
			
			// load achievement list
			GooglePlayManager.ActionAchievementsLoaded += googlePlayAchievementsLoaded;
			SA_Singleton<GooglePlayManager>.instance.loadAchievements();
			
		} else {
			Debug.Log("googlePlayConnected: " + result.ToString());
			if (callback_first_start_after_successful_gameservice_connect != null && ! PRELOADING_DONE)
			{
				callback_first_start_after_successful_gameservice_connect.Invoke();
			} else {
				// we are already in game - count fails to distinguish between bad connections & games-services being disallowed by user
				GAME_SERVICES_FAILED_CONNECTS_COUNTER++;
				if (GAME_SERVICES_FAILED_CONNECTS_COUNTER >= RENVATEC_Config.MAXIMUM_FAILED_GAMESERVICE_CONNECTS_PER_DAY)
				{
					if (ObscuredPrefs.GetInt(RENVATEC_Config.LAST_DAY_RENVATEC_TRIED_TO_CONNECT_GAMESERVICE) != DateTime.Now.DayOfYear)
					{
						ObscuredPrefs.SetInt(RENVATEC_Config.LAST_DAY_RENVATEC_TRIED_TO_CONNECT_GAMESERVICE, DateTime.Now.DayOfYear);
						GAME_SERVICES_FAILED_CONNECTS_COUNTER = 0;
						// temporarily ban game services access from users failing too often
						GAME_SERVICES_ALLOWED_BY_USER = false;
					}
				}
			}
		}
	}
	
	private static void googlePlayLeaderboardLoaded(GooglePlayResult result)
	{
		GooglePlayManager.ActionLeaderboardsLoaded -= googlePlayLeaderboardLoaded; // one time only
		if (result.isSuccess) {
			Debug.Log ("googlePlayLeaderboardLoaded");
			if(SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID) == null) {
				
				if (SceneManager.debugMode)
				{
					Debug.Log("Leaderboard " + RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID + " not found in leader boards list");
				}
				
			} else {
				GPLeaderBoard currentBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID);
				long score = currentBoard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score;
				callback_receive_highscore_leaderboard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID, (int) score);
			}
		} else {
			Debug.Log("googlePlayLeaderboardLoaded: " + result.ToString());
			returnToGameStartup();	
		}
	}
	
	private static void googlePlayConnectedAndLoadLeaderboard(GooglePlayConnectionResult result)
	{
		if (result.IsSuccess) {
				Debug.Log ("googlePlayConnectedAndLoadLeaderboard");
				
				GooglePlayConnection.ActionConnectionResultReceived -= googlePlayConnectedAndLoadLeaderboard; // one time only
				googlePlayConnected(result);
				
				if (InternetChecker.check()) {
					submitScoreToLeaderboard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID, callback_get_score_from_core(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID));
				}
					
				SA_Singleton<GooglePlayManager>.instance.showLeaderBoardById(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID);
				
			} else {
				Debug.Log("googlePlayConnectedAndLoadLeaderboard: " + result.ToString());
				returnToGameStartup();
			}
	}
	
	private static void googlePlayConnectedAndSubmitScore(GooglePlayConnectionResult result)
	{
		if (result.IsSuccess) {
				Debug.Log ("googlePlayConnectedAndSubmitScore");
				
				GooglePlayConnection.ActionConnectionResultReceived -= googlePlayConnectedAndSubmitScore; // one time only

				googlePlayConnected(result);
				
				if (InternetChecker.check()) {
					submitScoreToLeaderboard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID, callback_get_score_from_core(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID));
				}
				
			} else {
				Debug.Log("googlePlayConnectedAndSubmitScore: " + result.ToString());
				returnToGameStartup();
			
			}
	}
	
	public static void openLeaderboard(string leaderboardId)
	{
		handleScreenChange(RENVATEC_Config.SCREEN_LEADERBOARD);
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			submitScoreToLeaderboard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID, callback_get_score_from_core(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID));
			GPLeaderBoard currentBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID);
			if (currentBoard != null)
			{
				long score = currentBoard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score;
				callback_receive_highscore_leaderboard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID, (int)score);
			}
			SA_Singleton<GooglePlayManager>.instance.showLeaderBoardById(leaderboardId);		
		} else if (GOOGLE_PLAY_ACCOUNT_AVAILABLE)
		{
			connectGooglePlay(RENVATEC_Config.SCREEN_LEADERBOARD);	
		}
	}
	
	public static void openLeaderboards()
	{
	}
	
	
	public static void submitScoreToLeaderboard(string leaderboardId, int score)
	{
		if (score > 0)
		{
			if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			{
				SA_Singleton<GooglePlayManager>.instance.submitScoreById(leaderboardId, score);
			} else if (GOOGLE_PLAY_ACCOUNT_AVAILABLE)
			{
				connectGooglePlay(RENVATEC_Config.ACTION_SUBMIT_SCORE);	
			}
		}		
	}
	
	
	
   
   
// NATIVE OS SHARING

	public static bool shareScoreNatively(int score)
	{
		if (InternetChecker.check()) {
			try{
				AndroidSocialGate.StartShareIntent(
				    RENVATEC_Config.SHARING_GAME_TITLE,
				    RENVATEC_Config.SHARING_SCORE_MESSAGE1 + score + RENVATEC_Config.SHARING_SCORE_MESSAGE2,
				    string.Empty /*pass here file paths to attach image to the shared email*/);	
			} catch (Exception e) {
				Debug.Log("Error shareScoreNatively: " + e.Message);
				return false;
			}
		} else {
			NotificationUI.instance.AddNotification(MessageCustom.instance.INTERNET_CONNECTION_FAIL);
		}
		return true;
	}
	
	
	
	
	
// FACEBOOK - not prepared to use right now
private static void facebookIsInited() {
        // Login
        FB.Login("email", facebookIsLoggedIn);
    }
    
    private static void facebookIsLoggedIn(FBResult result) {
        if (FB.IsLoggedIn) {
            // Reinvite after login
            inviteFacebookFriends(RENVATEC.callback_fb_invite_success, RENVATEC.callback_fb_invite_failure);
        }
    }
    
	public static void inviteFacebookFriends(System.Action<int> callbackSuccess, System.Action<string> callbackFailure)
	{
		callback_fb_invite_success = callbackSuccess;
		callback_fb_invite_failure = callbackFailure;
		
		if (!FB.IsLoggedIn) {
            // FB is not logged in, login first and then reinvite
            FB.Init(facebookIsInited);
        } else {
			var filters = new List<object>{"app_non_users"};
	        FB.AppRequest("Check out this great game!",
	            null, filters, null, 100, RENVATEC_Config.ANDROID_APP_INSTALL_URL, RENVATEC_Config.SHARING_GAME_TITLE,
	            inviteFacebookDialogCompleted);
	    }
	}
	
	private static void inviteFacebookDialogCompleted(FBResult result)
	{
		StringTokenizer toke = new StringTokenizer(result.Text, "\"");
            // for some reason unity caches special characters, not clearing toke
            // we have to count the number that occur AFTER the word "to" !!!!!!!
            bool messageTo = false;
            int found = 0;
            if (result.Text.Length > 0) {
                while (toke.HasMoreTokens()) {
                    string possible = toke.NextToken();
                    
                    if (!messageTo)
                    {
                    	if (possible.Contains("to"))
                    	{
                    		messageTo = true;
                    	}
                    }
                    
                    if (Regex.IsMatch(possible, @"^[0-9]+$") && messageTo) {
                        found++;
                    }
                }
                callback_fb_invite_success(found);
            } else {
                callback_fb_invite_failure("Could not recognize any user id in the facebook invitation dialog response. Response was: " + result.Text);
            }
	}
	
	
	
	
// GOOGLE PLAY ACHIEVEMENTS
public static void unlockAchievement(string achievementId)
{
	SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(achievementId);
}
	
public static void showAchievements()
{
	SA_Singleton<GooglePlayManager>.instance.showAchievementsUI();
}
	
	// ACHIEVEMENTS
	private static void googlePlayAchievementsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionAchievementsLoaded -= googlePlayAchievementsLoaded; // one time only
		
		GooglePlayManager.ActionAchievementUpdated -= googlePlayAchievementUpdated;
		GooglePlayManager.ActionAchievementUpdated += googlePlayAchievementUpdated;
		if (result.isSuccess) {
			Debug.Log("googlePlayAchievementsLoaded() - success");
			
			// PRELOADING DONE, CHECKING ACHIEVEMENTS FROM POINT OF VIEW GAMESERVICE
			foreach (string key in SA_Singleton<GooglePlayManager>.instance.achievements.Keys)
			{
				GPAchievement currentAchievement = SA_Singleton<GooglePlayManager>.instance.GetAchievement(key);
				
				if (RENVATEC_Config.ACHIEVEMENT_FIRST_START != null)
				{
					if (currentAchievement.id == RENVATEC_Config.ACHIEVEMENT_FIRST_START && currentAchievement.state != GPAchievementState.STATE_UNLOCKED) 
					{
						unlockAchievement(RENVATEC_Config.ACHIEVEMENT_FIRST_START);
					}
                	
				}
			}
			
			if (callback_first_start_after_successful_gameservice_connect != null && ! PRELOADING_DONE)
			{
				callback_first_start_after_successful_gameservice_connect.Invoke();
			}
			
			
			
		} else {
			Debug.Log("googlePlayAchievementsLoaded() - fail");
			
			if (callback_first_start_after_successful_gameservice_connect != null && ! PRELOADING_DONE)
			{
				callback_first_start_after_successful_gameservice_connect.Invoke();
			}
		}
		
	}

	private static void googlePlayAchievementUpdated(GP_GamesResult result) {
		if (result.isSuccess)
		{
			if (callback_achievement_unlocked != null)
			{
				callback_achievement_unlocked.Invoke(result.achievementId);
			}
		}
	}
	
	
}
