/*
 * Routes ad results and purchase results to the game's UI. OnViewAdsCallback clears the showing
 * flag and dispatches Failed, Finished or Skipped to handlers. What they do depends on whether
 * Menu or Menu_low is loaded and on isInContinueMenu. A failure reported through
 * onFailedAppodealVideoCallbacks is deferred to the next Update. Purchase callbacks are registered
 * once per run, and OnProductBought maps product ids to no-ads or hearts.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Ad and purchase callbacks. Awake hands this instance to the RENVATECManager on the object tagged
/// "Scene", which must exist or Awake throws.
/// </summary>
public class RENVATEC_API : MonoBehaviour {
#region MEMBER VARIABLES
//======================================================================================
//						THIS IS THE SINGLETON PATTERN
//======================================================================================
/// singleton
static RENVATEC_API _instance = null;

/// <summary>
/// Set by showUnityAds and cleared by OnViewAdsCallback; handleAdsGamePause reads it to detect an
/// ad still pending.
/// </summary>
private bool isShowingAds = false;
/// <summary>
/// Only cleared here; outside the menu scenes, a finished ad then grants one heart and resumes
/// play, while failed or skipped ads only resume play.
/// </summary>
public bool isInContinueMenu = false;
/// <summary>
/// Defers onFailedViewAdsCallback to the next Update, which runs it once and clears the flag.
/// </summary>
private bool needToReloadAfterFailAds = false;



#endregion
#region MEMBER METHODS
#region CONTRUCTOR AND INITITALIZER


public static RENVATEC_API instance
{
	get
	{
		if(_instance == null)
		{	
			_instance = FindObjectOfType(typeof(RENVATEC_API)) as RENVATEC_API;
		}
		return _instance;
	}
}

void Awake()
{
    // This runs before RegisterEventIAP, so if it throws, the purchase callbacks are not
    // registered in this Awake.
    GameObject.FindWithTag("Scene").GetComponent<RENVATECManager>().renvatec = this;
    RegisterEventIAP();
}

private bool CheckCurrentScene(string name)
{
    return (Application.loadedLevelName.Equals(name));
}
#endregion

#region Advertisement
public void showUnityAds()
{
    RENVATEC.showUnityAd(null);
    isShowingAds = true;
}

void Update()
{
    if (needToReloadAfterFailAds)
    {
        needToReloadAfterFailAds = false;
        onFailedViewAdsCallback();
    }
}

public void handleAdsGamePause()
{
    if(SceneManager.debugMode)
        Debug.Log("handleAdsGamePause isShowingAds " + isShowingAds); 

    // A pause while an ad is still marked as showing is treated as a failure; that also clears the
    // flag, so a second pause does nothing.
    if (isShowingAds)
    {
        OnViewAdsCallback(ShowResult.Failed);
    }
}

public void onFailedAppodealVideoCallbacks()
{
    needToReloadAfterFailAds = true;
}

#region Callback
public void onFailedViewAdsCallback()
{
    if(SceneManager.debugMode)
    Debug.Log("OnViewAdsCallback , result Failed"); 

    // The delegate does nothing in a menu scene; elsewhere it calls LoadPause(false) only when
    // isInContinueMenu is set, then clears the flag.
    NotificationUI.instance.AddNotification(MessageCustom.instance.UNITY_ADS_RESULT_FAIL, delegate {
        if(!(CheckCurrentScene("Menu") || CheckCurrentScene("Menu_low")))
        {
            if(isInContinueMenu)
            {
                InGameUI.instance.LoadPause(false);
            }        
            isInContinueMenu = false;
        }        
    });
}

private void onFinishedViewAdsCallback()
{
    // Example: outside the menus with isInContinueMenu true, the player gains one heart and play
    // resumes; with it false, ShownAds runs as in the menus.
    NotificationUI.instance.CloseNotification();
    if(CheckCurrentScene("Menu") || CheckCurrentScene("Menu_low"))
    {  
        StoreMenuUI.instance.ShownAds();
    }
    else
    {
        if(isInContinueMenu) { GameData.instance.IncreaseHearts(1);  InGameUI.instance.LoadPause(false); }
        else { StoreMenuUI.instance.ShownAds(); }
        isInContinueMenu = false;
    }
    FlurryPlugin.getInstance().log(FlurryComponent.EVENT_LIFE_FOR_WATCHING_ADS);
}

private void onSkippedViewAdsCallback()
{
    if(SceneManager.debugMode)
    Debug.Log("OnViewAdsCallback , result Skipped");

    // not give player any thing
    NotificationUI.instance.AddNotification(MessageCustom.instance.UNITY_ADS_RESULT_SKIP, delegate {
        if(!(CheckCurrentScene("Menu") || CheckCurrentScene("Menu_low")))
        {
            if(isInContinueMenu)
            {
                InGameUI.instance.LoadPause(false);
            }
            isInContinueMenu = false;
        }
    });
}
#endregion
#endregion

public void OnViewAdsCallback(ShowResult result)
{
  // Cleared before dispatch so handleAdsGamePause stops reporting this ad; a result matching no
  // case is ignored.
  isShowingAds = false;
  switch (result)
  {
    case ShowResult.Failed:
        onFailedViewAdsCallback();
      break;
    case ShowResult.Finished:
      onFinishedViewAdsCallback();
      break;
    case ShowResult.Skipped:
      onSkippedViewAdsCallback();
      break;
  }
}
#endregion

#region IAP

/// <summary>
/// Static, so it survives scene reloads; a later instance's Awake leaves the callbacks bound to the
/// first instance.
/// </summary>
static bool isChecked = false;
public void RegisterEventIAP()
{
    if(!isChecked){
        RENVATEC.callback_purchase_success = OnProductBought;
        RENVATEC.callback_purchase_failure = onProductFailed;
    }
    isChecked = true;
}

public void OnProductBought(string id) {
    // Ids use string equality; an id matching none of the four product constants does nothing.
    if(id == RENVATEC_Config.IAP_ANDROID_NO_ADS)
    {
        if(StoreMenuUI.instance != null) { StoreMenuUI.instance.BoughtAds(); }
        RENVATEC.handleScreenChange(RENVATEC_Config.SCREEN_IN_BETWEEN_NO_ADS, null);
    }
    else if(id == RENVATEC_Config.IAP_ANDROID_10_HEARTS)
    {
        NotificationUI.instance.AddNotification(MessageCustom.instance.TRANSACTION_SUCCESS);
        StoreMenuUI.instance.BoughtHearts(10);
    }
    else if(id == RENVATEC_Config.IAP_ANDROID_25_HEARTS)
    {
        NotificationUI.instance.AddNotification(MessageCustom.instance.TRANSACTION_SUCCESS);
        StoreMenuUI.instance.BoughtHearts(25);
    }
    else if (id == RENVATEC_Config.IAP_ANDROID_100_HEARTS)
    {
        NotificationUI.instance.AddNotification(MessageCustom.instance.TRANSACTION_SUCCESS);
        StoreMenuUI.instance.BoughtHearts(100);
    }
}

public void onProductFailed(string message)
{
    NotificationUI.instance.AddNotification(message);
}
#endregion
}
