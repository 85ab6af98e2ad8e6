/*
 * Drives the main menu screen. On Start it blocks input, switches the music to the menu theme and
 * plays the intro animation, and it keeps the side menu hidden until the scene transition calls
 * back ActiveSideMenu. Single mode and help load the main game, and both do so only when
 * NotificationUI reports input enabled. Settings, store and leaderboard slide the camera or open a
 * dialog, then block input for half a second through DisableUI and a delayed EnableUI.
 * PlayStartAnim and EndAllAnimations work as a pair: the first blocks input and flies the buttons
 * in, and the second, invoked 2.5 s later, re-enables input and starts floating.
 */
using UnityEngine;
using System.Collections;

public class MainMenuUI : MonoBehaviour {
    static MainMenuUI _instance;

    /// <summary>
    /// Lazily finds the menu in the scene with FindObjectOfType; while none exists it stays null
    /// and the search repeats on each access.
    /// </summary>
    public static MainMenuUI instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MainMenuUI>();
            }
            return _instance;
        }
    }

    public GameObject settings;
    public GameObject help;
    public GameObject store;
    public GameObject mainmenu;
    
    public GameObject sidemenu;
    public GameObject rightMost;
    public GameObject camera;

    public GameObject singleMode;
    public GameObject friendsMode;

    public GameObject helpBtn;
    public GameObject storeBtn;
    public GameObject leaderboardBtn;
    public GameObject settingsBtn;

    public GameObject particleSingleModePrefab;
    public GameObject particleSingleModePrefab2;

    public Transform singleModeSaved;
    /// <summary>
    /// Local position that singleMode is reset to before each intro, so the fly-in always ends at
    /// the same resting spot even after floating has moved it.
    /// </summary>
    public Vector3 singleModeSavedPosition;

    void Start()
    {
        NotificationUI.instance.DisableUI(false);

        Common.stateMusicBG = Common.StateMusic.Menu;
        Audio.instance.PlayTheme(0f);

        PlayStartAnim();

        // The side menu stays hidden and rightMost stays shown until the transition finishes and
        // calls ActiveSideMenu, which swaps them back.
        sidemenu.SetActive(false);
        rightMost.SetActive(true);
        TransitionScene.instance.TransitionIn(ActiveSideMenu, 5f);
    }

    public void ActiveSideMenu()
    {
        sidemenu.SetActive(true);
        rightMost.SetActive(false);
    }

    public void SingleMode()
    {
        RoadManager.tutorialModeHelpScreen = false;
		
        // Does nothing unless NotificationUI.isEnableUI is set, and this class toggles that flag
        // through DisableUI, EnableUI and PlayStartAnim.
        if (NotificationUI.instance.isEnableUI)
        {
            Audio.instance.PlaySound(Audio.instance.menu_start);
            Common.stateMusicBG = Common.StateMusic.Continue;
            Audio.instance.PlayTheme(0f);

            sidemenu.SetActive(false);
            rightMost.SetActive(true);
            SceneManager.instance.LoadMainGame(false);
            // No delayed EnableUI follows here, unlike the panel openers, so input stays blocked
            // while the game loads.
            DisableUI();
			FlurryPlugin.getInstance().log(FlurryComponent.EVENT_CLICK_PLAY);
        }
    }

    public void FriendsMode()
    {
        // ActiveSideMenu is handed to the notification so the side menu hidden just below can be
        // brought back from there.
        NotificationUI.instance.AddNotification("Friends mode will be available soon!", ActiveSideMenu);
        Audio.instance.PlaySound(Audio.instance.menu_start);
        sidemenu.SetActive(false);
        rightMost.SetActive(true);
    }

    public void OpenSettings()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_SETTINGS, null);
		
        settingsBtn.GetComponent<UISprite>().enabled = true;

        settings.SetActive(true);
        help.SetActive(false);
        store.SetActive(false);

		settings.GetComponent<SettingsMenuUI>().OnPlayAnimation();
		
        // Slides the camera one screen width along x to show the panel, and BackToHome slides it
        // back.
        CameraMoving(true);
		
        DisableUI();
        // Input is blocked for 0.5 s, half of the 1 s camera move. EnableUI is invoked by name, so
        // renaming that method silently breaks this call.
        Invoke("EnableUI", 0.5f);
		FlurryPlugin.getInstance().log(FlurryComponent.EVENT_OPEN_SETTINGS);
    }

    public void OpenHelp()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_HELP, null);
		
        helpBtn.GetComponent<UISprite>().enabled = true;

        // All three panels are hidden because help runs as a game rather than as a camera panel.
        settings.SetActive(false);
        help.SetActive(false);
        store.SetActive(false);

        // Marks the next game as the help tutorial. SingleMode and StartMenuUI.StartGame reset the
        // flag to false.
        RoadManager.tutorialModeHelpScreen = true;
		
        if (NotificationUI.instance.isEnableUI)
        {
            Audio.instance.PlaySound(Audio.instance.menu_start);
            Common.stateMusicBG = Common.StateMusic.Continue;
            Audio.instance.PlayTheme(0f);

            sidemenu.SetActive(false);
            rightMost.SetActive(true);
            SceneManager.instance.LoadMainGame(false);
            DisableUI();
			FlurryPlugin.getInstance().log(FlurryComponent.EVENT_OPEN_HELP);
        }
    }

    public void OpenStore()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_STORE, null);
		
		FlurryPlugin.getInstance().log(FlurryComponent.EVENT_OPEN_SHOP);
		
        storeBtn.GetComponent<UISprite>().enabled = true;
		
        settings.SetActive(false);
        help.SetActive(false);
        store.SetActive(true);

		store.GetComponent<StoreMenuUI>().OnPlayAnimation();
		
        CameraMoving(true);
		
        DisableUI();
        Invoke("EnableUI", 0.5f);
    }

    public void OpenLeaderboard()
    {
		FlurryPlugin.getInstance().log(FlurryComponent.EVENT_OPEN_LEADERBOARD);
		
        leaderboardBtn.GetComponent<UISprite>().enabled = true;
		
		// The leaderboard opens only when online with an account available, and otherwise a
		// notification explains why. In every case input is blocked for 0.5 s afterwards.
		if( InternetChecker.check() )
		{
			if (RENVATEC.GOOGLE_PLAY_ACCOUNT_AVAILABLE)
            {
				RENVATEC.openLeaderboard (RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID);
			}
			else {
				NotificationUI.instance.AddNotification("Please register a Google Play account in Android system settings to use Leaderboards");
			}
		}
		else
		{
			NotificationUI.instance.AddNotification(MessageCustom.instance.INTERNET_CONNECTION_FAIL);
		}
		
        DisableUI();
        Invoke("EnableUI", 0.5f);
    }

    public void BackToHome()
    {
        CameraMoving(false);
		
        PlayStartAnim();
    }

    /// <summary>
    /// true tweens the camera's local position to (screenWidth, 0, 0) over 1 s, and false tweens it
    /// back to the origin. For example, with screenWidth 1280 the camera ends at x = 1280.
    /// </summary>
    void CameraMoving(bool outside)
    {
        if (outside)
        {
            iTween.MoveTo(camera, iTween.Hash("position", new Vector3(ScreenResolution.instance.screenWidth, 0, 0), "time", 1f, "islocal", true));
        }
        else
        {
            iTween.MoveTo(camera, iTween.Hash("position", new Vector3(0, 0, 0), "time", 1f, "islocal", true));
        }
    }

    public void DisableUI()
    {
        NotificationUI.instance.DisableUI(true);
    }

    public void EnableUI()
    {
        NotificationUI.instance.DisableUI(false);
    }

    /// <summary>
    /// Blocks input, resets singleMode and stops floating, then uses MoveFrom to fly each button
    /// from a fixed local point back to its current spot. The start times are staggered: singleMode
    /// after 0.5 s, store and leaderboard after 1.3 s, help and settings after 1.5 s, each moving
    /// for 1 s. The last move ends at 1.5 + 1 = 2.5 s, which matches the 1.8 + 0.7 delay before
    /// EndAllAnimations.
    /// </summary>
    public void PlayStartAnim()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_MAIN_MENU, null);
		
        NotificationUI.instance.DisableUI(true);

        // Must come before MoveFrom, which animates from the given point to the current position,
        // so the current position has to be the resting spot.
        singleMode.transform.localPosition = singleModeSavedPosition;
        playFloatingAnim(false);

        iTween.MoveFrom(helpBtn, iTween.Hash("position", new Vector3(-1275, -423 - 257, 0), "time", 1f, "easetype", iTween.EaseType.easeOutCubic, "isLocal", true, "delay", 1.5f, "oncomplete", "Move_FE", "oncompletetarget", gameObject, "oncompleteparams", helpBtn));
        iTween.MoveFrom(storeBtn, iTween.Hash("position", new Vector3(-1275, -423 - 257, 0), "time", 1f, "easetype", iTween.EaseType.easeOutCubic, "isLocal", true, "delay", 1.3f, "oncomplete", "Move_FE", "oncompletetarget", gameObject, "oncompleteparams", storeBtn));
        iTween.MoveFrom(leaderboardBtn, iTween.Hash("position", new Vector3(-929, -411 - 257, 0), "time", 1f, "easetype", iTween.EaseType.easeOutCubic, "isLocal", true, "delay", 1.3f, "oncomplete", "Move_FE", "oncompletetarget", gameObject, "oncompleteparams", leaderboardBtn));
        iTween.MoveFrom(settingsBtn, iTween.Hash("position", new Vector3(-929, -411 - 257, 0), "time", 1f, "easetype", iTween.EaseType.easeOutCubic, "isLocal", true, "delay", 1.5f, "oncomplete", "Move_FE", "oncompletetarget", gameObject, "oncompleteparams", settingsBtn));
        iTween.MoveFrom(singleMode, iTween.Hash("position", new Vector3(-640 - 577, -522 - 338, 0), "time", 1f, "easetype", iTween.EaseType.easeOutCubic, "isLocal", true, "delay", 0.5f, "oncomplete", "Move_FE", "oncompletetarget", gameObject, "oncompleteparams", singleMode));

        // Both particle prefabs spawn at 0.9 s, while singleMode is still flying in.
        StartCoroutine(InstanceParticle(0.9f, singleModeSaved, particleSingleModePrefab));
        StartCoroutine(InstanceParticle(0.9f, singleModeSaved, particleSingleModePrefab2));

        Invoke("EndAllAnimations", 1.8f + 0.7f);
    }
	
    /// <summary>
    /// Waits delay seconds, then instantiates prefab at go's world position with no parent and
    /// tilts it 160 degrees about z. Nothing here keeps or destroys the spawned object.
    /// </summary>
    IEnumerator InstanceParticle(float delay, Transform go, GameObject prefab)
    {
        yield return new WaitForSeconds(delay);

        GameObject game = Instantiate(prefab, go.position, Quaternion.identity) as GameObject;
        game.transform.localEulerAngles = new Vector3(0, 0, 160);
    }

    public void Move_FE(GameObject parent)
    {
    }


    /// <summary>
    /// Runs 2.5 s after PlayStartAnim. It reopens input, starts floating and calls
    /// RENVATEC.showRatingDialog.
    /// </summary>
    void EndAllAnimations()
    {
        NotificationUI.instance.DisableUI(false);

        playFloatingAnim(true);

		RENVATEC.showRatingDialog ();
    }

    /// <summary>
    /// true starts Floating, clears Motion's tails and disables Motion, while false clears isFloat
    /// and enables Motion. So Motion runs only while floating is off, during the fly-in.
    /// </summary>
    void playFloatingAnim(bool flag)
    {
        if (flag)
        {
            singleMode.GetComponent<Floating>().StartAnim();
            singleMode.GetComponent<Motion>().undrawTails();

            singleMode.GetComponent<Motion>().enabled = !flag;
        }
        else
        {
            singleMode.GetComponent<Floating>().isFloat = flag;

            singleMode.GetComponent<Motion>().enabled = !flag;
        }
    }

    /// <summary>
    /// One-line handlers that each play one menu sound and change no state.
    /// </summary>
    public void smallButtonSound() { Audio.instance.PlaySound(Audio.instance.menu_smallButton); }
    public void startButtonSound() { Audio.instance.PlaySound(Audio.instance.menu_start); }
    public void backButtonSound() { Audio.instance.PlaySound(Audio.instance.menu_backButton); }
}
