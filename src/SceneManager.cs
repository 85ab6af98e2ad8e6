/*
 * Picks quality settings and scene variants from the screen height, then routes scene changes
 * through TransitionScene callbacks. Awake runs SetQuality first, so mainScene and menuScene
 * already name the low variants before any load. Outside the test scenes, Awake starts the menu
 * transition. LoadMainGame reaches the game scene only after an internet check when multiplayer is
 * on.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
	public bool isMultiplayer;
	public bool isTestVersion;
	public static bool debugMode;
	private static SceneManager _instance = null;
	/// <summary>
	/// Looks up the scene object on first use and caches it; while none exists, the lookup repeats
	/// and returns null.
	/// </summary>
	public static SceneManager instance{
		get{
			if (_instance == null) {
				_instance = FindObjectOfType<SceneManager>();
			}
			return _instance;
		}
	}

	private bool isFirstLoad = true;
	private string mainScene = "Main";
	private string menuScene = "Menu";
	private string clearSuccess = "Not clear";

	public static bool isSetEndCapSnake;

	private float deltaTime = 0.0f;
	public bool isLowDevice = false;
	int fps;
	int qualityLevel;

	// Use this for initialization
	void Awake () {
		SetQuality ();
		if (Application.loadedLevelName.Equals ("Main") || Application.loadedLevelName.Equals ("Main_low")) {
			GameObject.Find("Test").SetActive(true);
			isTestVersion = true;
		}else{
			LoadMainMenu();
			isTestVersion = false;
		}

	}

	void Start()
	{
	}
	
	private void SetQuality(){


		QualitySettings.SetQualityLevel(2, true);
		// Heights below 799 select level 0 and the _low scenes, heights from 799 to 1919 select
		// level 1, and taller screens keep level 2; for example, a height of 1080 gives level 1.
		if (Screen.currentResolution.height < 799) {
			QualitySettings.SetQualityLevel(0, true);
			mainScene = "Main_low";
			menuScene = "Menu_low";
			isLowDevice = true;
		}else if(Screen.currentResolution.height < 1920){
			QualitySettings.SetQualityLevel(1, true);
		}
		Application.targetFrameRate = 60;
		qualityLevel = QualitySettings.GetQualityLevel();
	}

	private void RevertClearText(){
		clearSuccess = "Not clear";
	}

	public void LoadMainMenu(){
	    TransitionScene.instance.TransitionIn(LoadMainMenuInternal, 5f);
	}

	public void LoadMainGame(bool ismultiplayer){
		isMultiplayer = ismultiplayer;
		if(isMultiplayer){
			if(InternetChecker.check()){
				LoadMainGameInternal();
			}
		}else{
			LoadMainGameInternal();
		}
	}
	
	private void LoadMainMenuInternal(){
		Application.LoadLevel (menuScene);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	private void LoadMainGameInternal(){
		TransitionScene.instance.TransitionOut(LoadMainGameOfficial, 3f);
	}

	private void LoadMainGameOfficial(){
		if (!Application.loadedLevelName.Equals (mainScene)) {
			Application.LoadLevel (mainScene);
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
}
