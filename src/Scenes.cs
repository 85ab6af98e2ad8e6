/*
 * Register ties six scene names to four builder methods, the two _low names sharing the builders
 * of Menu and Main, and fills the billing product list only while it is empty. Every builder first
 * calls Managers, so each scene holds its own Managers object, then makes that scene's objects
 * through the helpers Obj, Label, Panel and Button, which parent, place and switch objects on or
 * off. Each script is added with AddComponent, and its fields are set right after from the objects
 * just built, so one object often serves several fields. Prefabs go through Engine.Prefab, and
 * Main also creates the object pools by name.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Builds the game's scenes in code, as the engine would load them from its scene files, and registers
/// them by name. Every field a script reads is wired here; there is no art, so sprites are blank and
/// clips are missing (silence). UI objects are laid out in pixels under a root that scales a
/// 1920-pixel-high layout into world units.
/// </summary>
public static class Scenes {

	public static void Register(){
		Engine.RegisterScene("Preloading", Preloading);
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("Menu", Menu);
		// The _low names build exactly the objects of Menu and Main.
		Engine.RegisterScene("Menu_low", Menu);
		Engine.RegisterScene("Main", Main);
		Engine.RegisterScene("Main_low", Main);
		// The billing plug-in's settings: the products registered with the store.
		if(AndroidInAppPurchaseManager.InAppProducts.Count == 0){
			AndroidInAppPurchaseManager.InAppProducts.AddRange(new string[] { RENVATEC_Config.IAP_ANDROID_NO_ADS, RENVATEC_Config.IAP_ANDROID_10_HEARTS, RENVATEC_Config.IAP_ANDROID_25_HEARTS, RENVATEC_Config.IAP_ANDROID_100_HEARTS });
		}
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true){
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.SetParent(parent.transform);
		// Position is set after parenting, so x and y are in the parent's space, and z is always 0
		// here.
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the UILabel, not the GameObject it sits on.
	/// </summary>
	static UILabel Label(string name, GameObject parent, string text, float x = 0, float y = 0){
		UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static GameObject Panel(string name, GameObject parent, bool active = true){
		GameObject go = Obj(name, parent, 0, 0, active);
		go.AddComponent<UIPanel>();
		return go;
	}

	/// <summary>
	/// A button is a blank sprite plus a BoxCollider; fields typed as colliders read the collider
	/// back with GetComponent.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y){
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>();
		return go;
	}

	static GameObject UIRoot(){
		GameObject root = Obj("UI Root");
		// One layout pixel is 2/1920 world units, so the 1920-pixel height spans 2 units and 960
		// pixels reach 1, the UI cameras' orthographicSize; a label at y = 850 sits about 0.885
		// units up.
		root.transform.localScale = Vector3.one * (2f / 1920f);
		return root;
	}

	/// <summary>The object tagged "Scene" that every scene holds: saved data, notices, texts, the transition and the services.</summary>
	static void Managers(){
		GameObject go = Obj("Managers");
		go.tag = "Scene";
		go.AddComponent<GameData>();
		NotificationUI notification = go.AddComponent<NotificationUI>();
		// Notification and Reward start inactive, while the label, button and text under them are
		// created active.
		notification.panel = Panel("Notification", go, false);
		notification.label = Label("NotificationText", notification.panel, "");
		notification.closeButton = Button("CloseButton", notification.panel, 0, -200);
		notification.rewardPanel = Panel("Reward", go, false);
		Label("RewardText", notification.rewardPanel, "Thanks for connecting! You got 20 free hearts.");
		MessageCustom messages = go.AddComponent<MessageCustom>();
		messages.FACEBOOK_SUCCESS_SHARE_MSG = "Shared on Facebook!";
		messages.FACEBOOK_CANCEL_LOGIN_MSG = "Facebook login was cancelled.";
		messages.FACEBOOK_FAIL_SHARE_MSG = "Sharing on Facebook failed.";
		messages.FACEBOOK_SHARED_TEXT = "I am playing this game!";
		messages.FACEBOOK_SHARING = "Sharing...";
		messages.STORE_CONNECTING = "Connecting to the store...";
		messages.GOOGLEPLAY_LOGIN_FAIL = "Google Play login failed.";
		messages.GAMECENTER_LOGIN_FAIL = "Game Center login failed.";
		messages.INTERNET_CONNECTION_FAIL = "No internet connection. Please try again later.";
		messages.INTERNET_CONNECTION_CHECKING = "Checking the internet connection...";
		messages.THANK_YOU_FOR_SHARING_I_ADDED_HEARTS = "Thank you for inviting your friends! Hearts added:";
		messages.THANK_YOU_FOR_SHARING_NO_NEW_USERS = "Thank you! None of them is new to the game.";
		messages.TRANSACTION_FAIL = "The purchase failed.";
		messages.TRANSACTION_SUCCESS = "Thank you for your purchase!";
		messages.TRANSACTION_PROCESSING = "Processing the purchase...";
		messages.UNITY_ADS_RESULT_FAIL = "The video could not be shown.";
		messages.UNITY_ADS_RESULT_SKIP = "The video was skipped, no heart this time.";
		TransitionScene transition = go.AddComponent<TransitionScene>();
		// The transition overlay panel is created active, unlike the notification panels.
		transition.overlay = Panel("Transition", go).GetComponent<UIPanel>();
		go.AddComponent<RENVATECManager>();
		go.AddComponent<RENVATEC_API>();
		go.AddComponent<AchievementCustom>();
	}

	static void Preloading(){
		Managers();
		// Preloading holds just the Managers object and one object with the Preloading script.
		Obj("Preloading").AddComponent<Preloading>();
	}

	/// <summary>The kept root "Audio": one source per Audio field, named after it, and the scene manager.</summary>
	static void Splash(){
		Managers();
		GameObject root = Obj("Audio");
		Audio audio = root.AddComponent<Audio>();
		foreach(System.Reflection.FieldInfo field in typeof(Audio).GetFields()){
			if(field.FieldType != typeof(AudioSource)) continue;
			AudioSource source = Obj(field.Name, root).AddComponent<AudioSource>();
			// Only public fields of type AudioSource get a child object of the same name; those
			// whose names start with theme, such as themeGame, loop, and the rest do not.
			source.loop = field.Name.StartsWith("theme");
			field.SetValue(audio, source);
		}
		// The loop has filled both theme fields by now, so their sources' objects can be tagged.
		audio.themeGame.gameObject.tag = "ThemeGame";
		audio.themeGameWithoutPrelude.gameObject.tag = "ThemeGamePrelude";
		// The scene manager sits on the Audio root, beside the Audio component.
		root.AddComponent<SceneManager>();
		root.AddComponent<FlurryComponent>();
		// Splash ends with an empty object named Splash that carries no component.
		Obj("Splash");
	}

	static void Menu(){
		Managers();
		GameObject ui = UIRoot();
		GameObject camera = Obj("UICamera", ui);
		// The menu's UI camera is a child of the UI root with half-height 1.
		camera.AddComponent<Camera>().orthographicSize = 1;

		GameObject side = Obj("SideMenu", ui);
		GameObject settings = Panel("Settings", side, false);
		// Settings, Help and Store start inactive, each with a home child for its HelpUI base.
		settings.AddComponent<SettingsMenuUI>().home = Obj("SettingsHome", settings);
		GameObject help = Panel("Help", side, false);
		help.AddComponent<HelpUI>().home = Obj("HelpHome", help);
		GameObject store = Panel("Store", side, false);
		StoreMenuUI storeMenu = store.AddComponent<StoreMenuUI>();
		storeMenu.home = Obj("StoreHome", store);
		storeMenu.hearts = Label("StoreHearts", storeMenu.home, "", 0, 700);
		storeMenu.noAdsItem = Button("NoAdsItem", storeMenu.home, 0, 300);
		// ScreenResolution is a root object outside the UI root and is given only the side menu.
		Obj("ScreenResolution").AddComponent<ScreenResolution>().sideMenu = side;

		GameObject mainmenu = Obj("MainMenuPanel", ui);
		GameObject rightMost = Obj("RightMost", ui);
		Obj("Spinner", rightMost).AddComponent<Rotate>();
		// MainMenu is also a root object; its fields point at the panels and buttons built under
		// the UI root.
		MainMenuUI menu = Obj("MainMenu").AddComponent<MainMenuUI>();
		menu.settings = settings;
		menu.help = help;
		menu.store = store;
		menu.mainmenu = mainmenu;
		menu.sidemenu = side;
		menu.rightMost = rightMost;
		menu.camera = camera;
		// The saved position repeats the PlayButton's local position (-31, 56) given on the next
		// line.
		menu.singleModeSavedPosition = new Vector3(-31, 56, 0);
		menu.singleMode = Button("PlayButton", mainmenu, -31, 56);
		menu.singleMode.AddComponent<Floating>();
		menu.singleMode.AddComponent<Motion>();
		// singleModeSaved is the button's own transform, so it moves with the button.
		menu.singleModeSaved = menu.singleMode.transform;
		menu.friendsMode = Button("FriendsButton", mainmenu, 0, -400);
		menu.friendsMode.AddComponent<UI2DSprite>();
		menu.friendsMode.AddComponent<ButtonHoverBehaviour>();
		menu.helpBtn = Button("HelpButton", mainmenu, -346, -680);
		menu.storeBtn = Button("StoreButton", mainmenu, 346, -680);
		menu.leaderboardBtn = Button("LeaderboardButton", mainmenu, -346, -900);
		menu.settingsBtn = Button("SettingsButton", mainmenu, 346, -900);
		menu.particleSingleModePrefab = Particle("PlayParticles");
		menu.particleSingleModePrefab2 = Particle("PlayParticles2");
	}

	/// <summary>
	/// Particle and the other prefab builders return what Engine.Prefab gives back for the object
	/// they built.
	/// </summary>
	static GameObject Particle(string name){
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<Renderer>();
		return Engine.Prefab(go);
	}

	static GameObject Sprite(string name, GameObject parent = null){
		// With no parent the sprite object is made directly, skipping Obj's positioning and
		// SetActive; with a parent it goes through Obj at the parent's origin.
		GameObject go = parent == null ? new GameObject(name) : Obj(name, parent);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static void Main(){
		Managers();
		GameObject mainCamera = Obj("Main Camera");
		mainCamera.tag = "MainCamera";
		// The main camera sits at z = -10 with half-height 5.
		mainCamera.transform.localPosition = new Vector3(0, 0, -10);
		mainCamera.AddComponent<Camera>().orthographicSize = 5;
		GameObject background = Obj("BackgroundCamera");
		Camera backgroundCamera = background.AddComponent<Camera>();
		// The background camera starts disabled.
		backgroundCamera.enabled = false;

		GameObject ui = UIRoot();
		Camera cameraUI = Obj("UICamera", ui).AddComponent<Camera>();
		cameraUI.orthographicSize = 1;
		// Main's UI camera is moved to z = -10 in world space, like the main camera.
		cameraUI.transform.position = new Vector3(0, 0, -10);
		InGameUI game = Obj("InGameUI", ui).AddComponent<InGameUI>();
		game.cameraUI = cameraUI;
		game.backgroundCamera = backgroundCamera;
		game.overlay = Obj("Overlay", ui);

		game.IngameMenu = Panel("IngameMenu", ui);
		game.scoreObj = Obj("Score", game.IngameMenu, -400, 850);
		game.score = game.scoreObj.AddComponent<UILabel>();
		game.livesObj = Obj("Lives", game.IngameMenu, 400, 850);
		game.heart = game.livesObj.AddComponent<UILabel>();
		game.pauseBtn = Button("PauseButton", game.IngameMenu, 0, 850).GetComponent<BoxCollider>();
		game.pauseBtn.gameObject.AddComponent<OneClick>();
		// Two score-plus labels share one spot, each with its own 0.5-second scorePlus clip.
		game.scorePlus = new GameObject[2];
		for(int i = 0; i < 2; i++){
			game.scorePlus[i] = Obj("ScorePlus" + i, game.IngameMenu, -400, 750);
			game.scorePlus[i].AddComponent<UILabel>();
			game.scorePlus[i].AddComponent<Animation>().AddClip("scorePlus", 0.5f);
		}

		GameObject start = Panel("StartMenu", ui);
		game.StartMenu = start.AddComponent<StartMenuUI>();
		game.StartMenu.title = Obj("Title", start, 0, 500);
		GameObject startBtn = Button("StartButton", start, 0, 0);
		game.StartMenu.startBtnCollider = startBtn.GetComponent<BoxCollider>();
		game.StartMenu.labelStartBtn = Label("StartLabel", startBtn, "Start");
		// The rewind slider sits 300 pixels below the start button.
		game.StartMenu.slider = Obj("RewindSlider", start, 0, -300).AddComponent<UISlider>();

		GameObject pauseMenu = Panel("PauseMenu", ui);
		PauseMenuUI pause = pauseMenu.AddComponent<PauseMenuUI>();
		game.PauseMenu = pause;
		pause.currentHearts = Label("PauseHearts", pauseMenu, "", 400, 850);
		GameObject continueButton = Button("ContinueButton", pauseMenu, 0, 0);
		pause.continueButton = continueButton.GetComponent<BoxCollider>();
		// The continue button gets its own UIPanel, stored apart from its collider.
		pause.continueButtonPanel = continueButton.AddComponent<UIPanel>();
		pause.buyLbl = Label("ContinueCost", continueButton, "");
		pause.liquid = Obj("Liquid", continueButton).AddComponent<UI2DSprite>();
		pause.minusHeart = Label("MinusHeart", pauseMenu, "", 0, 200);
		pause.watchAds = Obj("WatchAds", pauseMenu, 0, -400);
		pause.watchAdsBtn = Button("WatchAdsButton", pause.watchAds, 0, 0);
		pause.tutorialForContinue = Obj("ContinueTutorial", pauseMenu, 0, -400);

		GameObject over = Panel("GameOver", ui);
		GameOverUI gameOver = over.AddComponent<GameOverUI>();
		game.GameoverMenu = gameOver;
		gameOver.topBG = Obj("TopBG", over, 0, 500);
		gameOver.botBG = Obj("BotBG", over, 0, -500);
		gameOver.score = Label("GameOverScore", gameOver.topBG, "", 0, 100);
		gameOver.gameoverText = Obj("GameOverText", gameOver.topBG, 0, 300);
		// The game-over and highscore texts share one position, each carrying its own best-score
		// label 100 pixels below.
		gameOver.highscoreText = Obj("HighscoreText", gameOver.topBG, 0, 300);
		gameOver.bestscore = Label("BestScore", gameOver.gameoverText, "", 0, -100);
		gameOver.bestscoreBest = Label("BestScoreBest", gameOver.highscoreText, "", 0, -100);
		gameOver.heartNum = Label("GameOverHearts", gameOver.botBG, "", 300, 300);
		gameOver.lives = Label("BarHearts", gameOver.botBG, "", 400, 0);
		gameOver.middleScore = Label("MiddleScore", gameOver.botBG, "", 0, -60);
		gameOver.endScore = Label("EndScore", gameOver.botBG, "", 300, -60);
		gameOver.overlayBar = Obj("ScoreBar", gameOver.botBG).AddComponent<UI2DSprite>();
		gameOver.targetHeart = Obj("TargetHeart", gameOver.botBG, 400, 0).transform;
		gameOver.flyHeart = Sprite("FlyHeart", over);
		// The fly heart is moved to y = -900 in the game-over panel and starts inactive.
		gameOver.flyHeart.transform.localPosition = new Vector3(0, -900, 0);
		gameOver.flyHeart.SetActive(false);
		gameOver.replayBtn = Button("ReplayButton", gameOver.botBG, 0, -300);
		gameOver.shareBtn = Button("ShareButton", gameOver.botBG, -300, -300);
		gameOver.shareBtn.AddComponent<Animation>().AddClip("shareBtnGameover", 0.5f);
		gameOver.leaderboardBtn = Button("LeaderboardButton", gameOver.botBG, 300, -300);
		gameOver.leaderboardBtn.AddComponent<Animation>().AddClip("leaderboardBtnGameover", 0.5f);
		gameOver.hackBG = Obj("HackBG", over);
		gameOver.overlayForRating = Obj("RatingOverlay", over).AddComponent<UIWidget>();
		// The rating overlay gets depth -1.
		gameOver.overlayForRating.depth = -1;
		gameOver.cameraParticle = Obj("ParticleCamera", over);
		gameOver.particles = new ParticleSystem[2];
		for(int i = 0; i < 2; i++){
			GameObject particle = Obj("HighscoreParticles" + i, gameOver.cameraParticle);
			gameOver.particles[i] = particle.AddComponent<ParticleSystem>();
			particle.AddComponent<Renderer>();
		}

		// Main builds its own store panel, laid out as the menu's but active and directly under
		// the UI root.
		GameObject storePanel = Panel("Store", ui);
		game.StoreMenu = storePanel.AddComponent<StoreMenuUI>();
		game.StoreMenu.home = Obj("StoreHome", storePanel);
		game.StoreMenu.hearts = Label("StoreHearts", game.StoreMenu.home, "", 0, 700);
		game.StoreMenu.noAdsItem = Button("NoAdsItem", game.StoreMenu.home, 0, 300);

		GameObject pauseScreen = Panel("Pause", ui);
		game.pauseGameUI = pauseScreen.AddComponent<PauseUI>();
		game.pauseGameUI.light_on = Obj("LightOn", pauseScreen).AddComponent<UI2DSprite>();

		game.tutorial = Obj("Tutorial", ui);
		TutorialManager tutorial = game.tutorial.AddComponent<TutorialManager>();
		tutorial.tutorialList = Obj("TutorialSlides", game.tutorial).AddComponent<Animator>();
		tutorial.tutNextButton = Button("TutorialNext", game.tutorial, 0, -800);
		tutorial.tutOkButton = Button("TutorialOk", game.tutorial, 0, -800);

		game.prefabFly = Sprite("FlyScore");
		game.prefabFly.AddComponent<FlyEffect>();
		Engine.Prefab(game.prefabFly);

		Obj("RoadManager").AddComponent<RoadManager>();
		Effects effects = Obj("Effects").AddComponent<Effects>();
		effects.scoreEffect4Prefab = ScoreEffectPrefab("ScoreEffect");
		effects.scoreEffectSpecialPrefab = ScoreEffectPrefab("ScoreEffectSpecial");
		effects.bounceEffectPrefab = BouncePrefab();
		// Four pools are created by name; ScoreEffect despawns through Pools[namePool], so its
		// namePool has to be one of these names.
		PoolManager.Pools.Create("ScoreEffect");
		PoolManager.Pools.Create("ScoreEffectSpecial");
		PoolManager.Pools.Create("FlyScore");
		PoolManager.Pools.Create("BounceEffects");

		BandVolume band = Obj("BandVolume").AddComponent<BandVolume>();
		// The band's averaged list starts empty.
		band.averaged = new List<float>();
		band.ball = Obj("Ball", band.gameObject).transform;
		BGEffect bg = Obj("BGEffect").AddComponent<BGEffect>();
		bg.sprites = new SpriteRenderer[3];
		for(int i = 0; i < 3; i++){
			bg.sprites[i] = Sprite("BGBox" + i, bg.gameObject).GetComponent<SpriteRenderer>();
		}

		HeartEffects heart = Obj("HeartItem").AddComponent<HeartEffects>();
		heart.heartRender = heart.gameObject.AddComponent<SpriteRenderer>();
		// The heart item's effects object starts inactive.
		heart.heartEffects = Obj("HeartItemEffects", heart.gameObject, 0, 0, false);

		GameObject test = Obj("Test");
		CheatDiff cheat = test.AddComponent<CheatDiff>();
		cheat.startDiff = Label("StartDiff", test, "");
		cheat.debugMode = Label("DebugMode", test, "");
		GameObject reporter = Obj("Reporter");
		reporter.AddComponent<Reporter>();
		reporter.AddComponent<ReporterGUI>();
	}

	static GameObject ScoreEffectPrefab(string name){
		GameObject go = Sprite(name);
		go.AddComponent<ScoreEffect>();
		return Engine.Prefab(go);
	}

	static GameObject BouncePrefab(){
		GameObject go = new GameObject("BounceEffect");
		BounceEffect bounce = go.AddComponent<BounceEffect>();
		bounce.bounceStyle = BounceEffect.BounceEffectType.type1;
		bounce.time = 0.5f;
		bounce.size = 3;
		bounce.rounds = new GameObject[4];
		// Round0 to Round3 are built as children of the prefab root before it becomes a prefab.
		for(int i = 0; i < 4; i++){
			bounce.rounds[i] = Sprite("Round" + i, go);
		}
		return Engine.Prefab(go);
	}
}
