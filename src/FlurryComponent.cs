/*
 * Holds the event names used for analytics as static strings and ties the Flurry session to the
 * app's lifecycle. Start sets the API key on the plugin singleton before starting the session.
 * OnDestroy ends the session. OnApplicationPause ends it on pause and starts it again on resume.
 */
using UnityEngine;

public class FlurryComponent : MonoBehaviour
{
    /// <summary>
    /// These are static fields, not constants, so any code can reassign them at runtime.
    /// </summary>
    public static string EVENT_SOCIAL_SHARE = "Social Share";
    public static string EVENT_INVITE_FB_FRIENDS = "Invite FB Friends";
    public static string EVENT_LIFE_FOR_WATCHING_ADS = "Free life for watching ads";
    public static string EVENT_OPEN_LEADERBOARD = "Open Leaderboard";

    public static string EVENT_CLICK_PLAY = "Click Play";

    public static string EVENT_OPEN_SETTINGS = "Open Settings";
    public static string EVENT_OPEN_HELP = "Open Help";
    public static string EVENT_OPEN_SHOP = "Open Shop";

    public static string EVENT_SETTINGS_TOGGLE_SOUND = "Settings: Toggle Sound";
    public static string EVENT_SETTINGS_TOGGLE_MUSIC = "Settings: Toggle Music";
    public static string EVENT_SETTINGS_TOGGLE_VIBRATION = "Settings: Toggle Vibration";
    public static string EVENT_CLICK_CONTINUE = "Click Continue";

    public static string EVENT_GIVE_UP = "Give Up";

    public static string EVENT_LIFE_FOR_SCORE_SUM = "Free life for score sum in highscore screen";
    public static string EVENT_FREE_HEARTS_FIRST_CONNECT = "20 free hearts for first google play / icloud connect";

    public static string EVENT_CLICK_RESTORE_IAP = "Restore IAPs in internal store";

    public static string EVENT_PURCHASE = "Purchase";

    public static string EVENT_WATCH_UNITY_AD = "Watch Unity Ad";

    /// <summary>
    /// The key is read only once, in Start.
    /// </summary>
    private string FLURRY_API = "YOUR_FLURRY_API_KEY";

    void Start()
    {
        // The key has to be set on the plugin before start() is called.
        FlurryPlugin.getInstance().ApiKey = FLURRY_API;

        //Start the flurry service
        FlurryPlugin.getInstance().start();
    }

    void OnDestroy()
    {
        //version 5.3.0 we should use end always when we restarting or getting out of our app
        FlurryPlugin.getInstance().end();
    }

    void OnApplicationPause(bool pause)
    {
        //version 5.3.0 we should use end and start always when we restarting or getting out of our app
        if (pause)
        {
            FlurryPlugin.getInstance().end();
        }
        else
        {
            // Resuming opens a new session to pair with the end() called when the app paused.
            FlurryPlugin.getInstance().start();
        }
    }

}
