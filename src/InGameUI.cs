using UnityEngine;

public class InGameUI : MonoBehaviour {

	/// <summary>
	/// The _instance.
	/// </summary>
	private static InGameUI _instance;
	/// <summary>
	/// The pause menu.
	/// </summary>
	public PauseMenuUI PauseMenu;
	/// <summary>
	/// The start menu.
	/// </summary>
	public StartMenuUI StartMenu;
	/// <summary>
	/// The ingame menu.
	/// </summary>
	public GameObject IngameMenu;
	/// <summary>
	/// The gameover menu.
	/// </summary>
	public GameOverUI GameoverMenu;
	/// <summary>
	/// The store menu.
	/// </summary>
	public StoreMenuUI StoreMenu;
	/// <summary>
	/// The overlay gray.
	/// </summary>
	public GameObject overlay;
	/// <summary>
	/// The tutorial screen.
	/// </summary>
	public GameObject tutorial;
	/// <summary>
	/// The pause game screen.
	/// </summary>
	public PauseUI pauseGameUI;
	/// <summary>
	/// The score on ingame menu.
	/// </summary>
	public UILabel score;
	/// <summary>
	/// The heart on ingame menu.
	/// </summary>
	public UILabel heart;
	/// <summary>
	/// The score of ingame for animation.
	/// </summary>
	public GameObject scoreObj;
	/// <summary>
	/// The heart of ingame for animation.
	/// </summary>
	public GameObject livesObj;
	/// <summary>
	/// The prefab for animation.
	/// </summary>
	public GameObject prefabFly;
	/// <summary>
	/// The camera UI.
	/// </summary>
	public Camera cameraUI;
	/// <summary>
	/// The pause button for active and deactive.
	/// </summary>
	public BoxCollider pauseBtn;
	/// <summary>
	/// Show score was added For animation.
	/// </summary>
	public GameObject[] scorePlus;
	/// <summary>
	/// Current string of score
	/// </summary>
	string scoreString;

	[Tooltip("Background will be turn on after loading other elements")]
	public Camera backgroundCamera;
	/// <summary>
	/// Position Store.
	/// </summary>
	Vector3 positionStore;
	/// <summary>
	/// In loading Pause page.
	/// </summary>
	bool pauseLogic;
	
	/// <summary>
	/// Return instance
	/// </summary>
	public static InGameUI instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(InGameUI)) as InGameUI;	
			}
			return _instance;
		}
	}

	void Start ()
	{
		NotificationUI.instance.CloseNotification();
		resetUI();

		TransitionScene.instance.TransitionOut(()=>{
		},1);

		Invoke("LoadStart",0.1f);
	}
	/// <summary>
	/// Resets the UI.
	/// </summary>
	private void resetUI(){
		NotificationUI.instance.CloseNotification();
		positionStore = StoreMenu.transform.position;
		StartMenu.gameObject.SetActive(false);
		GameoverMenu.gameObject.SetActive(false);
		IngameMenu.SetActive(false);
		PauseMenu.gameObject.SetActive(false);
		pauseGameUI.gameObject.SetActive(false);
		StoreMenu.gameObject.SetActive(false);
	}
	/// <summary>
	/// Loads the start Screen.
	/// </summary>
	public void LoadStart()
	{
		NotificationUI.instance.CloseNotification();
		if (RoadManager.tutorialModeFirstStart || RoadManager.tutorialModeHelpScreen) {
			LoadTutorial();
		} else {
			Invoke("DisableTutorial", 0.3f);
			StartMenu.gameObject.SetActive(true);
			GameoverMenu.gameObject.SetActive(false);
			IngameMenu.SetActive(false);
			PauseMenu.gameObject.SetActive(false);
			pauseGameUI.gameObject.SetActive(false);
			StoreMenu.gameObject.SetActive(false);

			StartMenu.SetUpStart();
			overlay.SetActive(true);
			UpdateScore();
			UpdateHearts();
		}

		if(backgroundCamera!=null){
			backgroundCamera.enabled = true;
		}
	}
	/// <summary>
	/// Loads the Start again
	/// </summary>
	public void LoadAgain()
	{
		NotificationUI.instance.CloseNotification();
		Common.stateMusicBG=Common.StateMusic.None;
		Audio.instance.PlayTheme(0f);

		StartMenu.gameObject.SetActive(true);
		StartMenu.gameObject.GetComponent<UIPanel>().alpha = 0f;
		GameoverMenu.gameObject.SetActive(false);
		pauseGameUI.gameObject.SetActive(false);
		IngameMenu.SetActive(true);
		pauseBtn.enabled = false;
		StoreMenu.gameObject.SetActive(false);
		
		StartMenu.SetUpAgain();
		overlay.SetActive(true);
		UpdateScore();
		UpdateHearts();
	}
	/// <summary>
	/// Loads the pause from bought.
	/// </summary>
	public void LoadPauseFromBought()
	{
		LoadPause(false);
	}
	/// <summary>
	/// Loads the pause from store.
	/// </summary>
	public void LoadPauseFromStore()
	{
		LoadPause(true);
		StoreMenu.gameObject.SetActive(true);
		StoreMenu.gameObject.GetComponent<UIPanel>().alpha = 1f;
		TweenAlpha.Begin(StoreMenu.gameObject, 0.5f, 0f);
		iTween.MoveTo(StoreMenu.gameObject, iTween.Hash("position", new Vector3(1200f,0f,0f), "isLocal", true, "time",0.5f,"oncomplete","EndStoreAnim", "oncompletetarget", gameObject));
	}
	/// <summary>
	/// When click Continue button, show PauseMenu
	/// </summary>
	/// <param name="isAnim">Is anim.</param>
	public void LoadPause(bool isAnim)
	{
		// As the screen is changed onscreen, register the change screen name
		RENVATEC.handleScreenChange(RENVATEC_Config.SCREEN_IN_GAME_CONTINUE_1, null);

		Common.stateMusicBG = Common.StateMusic.Continue;
		Audio.instance.PlayTheme(0);
	
		UpdateHearts();

		PauseMenu.gameObject.SetActive(true);
		PauseMenu.InitPauseMenu(isAnim);
		GameoverMenu.gameObject.SetActive(false);
		IngameMenu.SetActive(true);
		StartMenu.gameObject.SetActive(false);
		pauseGameUI.gameObject.SetActive(false);
		overlay.SetActive(true);
		pauseBtn.enabled = false;
		StoreMenu.gameObject.SetActive(false);
	}
	/// <summary>
	/// Show GameOverMenu.
	/// </summary>
	public void LoadGameoverMenu()
	{
		Common.stateMusicBG=Common.StateMusic.Gameover;
		Audio.instance.PlayTheme(0);
		GameoverMenu.gameObject.SetActive(true);
		GameoverMenu.InitGameOver(1f);
		IngameMenu.SetActive(false);
		StartMenu.gameObject.SetActive(false);
		pauseGameUI.gameObject.SetActive(false);
		StoreMenu.gameObject.SetActive(false);
	}
	/// <summary>
	/// Loads the ingame.
	/// </summary>
	public void LoadIngame()
	{
		NotificationUI.instance.CloseNotification();
		PauseMenu.gameObject.SetActive(false);
		overlay.SetActive(false);
		StartMenu.gameObject.SetActive(false);
		IngameMenu.SetActive(true);
		StoreMenu.gameObject.SetActive(false);
		pauseBtn.enabled = true;
		
		IngameMenu.GetComponent<UIPanel>().alpha = 0;
		TweenAlpha.Begin(IngameMenu, 0.5f, 1);
		
		UpdateScore();
		UpdateHearts();
	}
	/// <summary>
	/// Load intro.
	/// </summary>
	public void LoadTutorial()
	{
		RENVATEC.handleScreenChange(RENVATEC_Config.SCREEN_TUTORIAL, null);
		tutorial.SetActive(true);
		NotificationUI.instance.CloseNotification();
		overlay.SetActive(false);
	}
	/// <summary>
	/// The intor screen is the tutorial.
	/// UnTutorial - When Tutorial click play.
	/// </summary>
	public void UnTutorial()
	{
		NotificationUI.instance.CloseNotification();
		playButtonSound();
		tutorial.SetActive(false);
		overlay.SetActive(false);
		if(RoadManager.tutorialModeHelpScreen){
			RoadManager.tutorialModeHelpScreen = false;
			ReturnToMainMenu();
		}else{
			RoadManager.tutorialModeFirstStart = false;
			LoadStart();
			EnableStartMenu();
		}
	}
	/// <summary>
	/// Disables the tutorial.
	/// </summary>
	private void DisableTutorial(){
		tutorial.SetActive(false);
		RoadManager.tutorialModeFirstStart = false;
	}
	/// <summary>
	/// Ends the store anim, return element to normal position.
	/// </summary>
	private void EndStoreAnim(){
		StoreMenu.gameObject.SetActive(false);
		StoreMenu.gameObject.transform.position = positionStore;
	}
	/// <summary>
	/// Loads the store.
	/// </summary>
	public void LoadStore()
	{
		RENVATEC.handleScreenChange(RENVATEC_Config.SCREEN_STORE, null);
		FlurryPlugin.getInstance().log(FlurryComponent.EVENT_OPEN_SHOP);

		PauseMenu.gameObject.SetActive(false);
		overlay.SetActive(false);
		StartMenu.gameObject.SetActive(false);
		IngameMenu.SetActive(true);
		
		StoreMenu.gameObject.SetActive(true);
		StoreMenu.gameObject.GetComponent<UIPanel>().alpha = 0;
		TweenAlpha.Begin(StoreMenu.gameObject, 0.5f, 1);
		iTween.MoveFrom(StoreMenu.gameObject, iTween.Hash("position", new Vector3(1200f,0f,0f), "isLocal", true, "time",0.5f));
	
		StoreMenu.init();
	}
	/// <summary>
	/// Gives up pause.
	/// </summary>
	public void GiveUpPause()
	{
		PauseMenu.Giveup();
	}
	/// <summary>
	/// Pres the back.
	/// </summary>
	public void PreBack(){
		Audio.instance.PlaySound(Audio.instance.menu_backButton);
	}
	/// <summary>
	/// Reloads the menu.
	/// </summary>
	public void ReturnToMainMenu()
	{
		RENVATEC.handleScreenChange(RENVATEC_Config.SCREEN_MAIN_MENU, null);

		Common.stateMusicBG=Common.StateMusic.Menu;
		RoadManager.instance.exit();
		EnableUI();
		SceneManager.instance.LoadMainMenu();
	}
	/// <summary>
	/// Pauses the real. After comeback to app.
	/// </summary>
	public void PauseReal(){
		if(RoadManager.running || pauseLogic){
			pauseBtn.enabled = false;
			pauseGameUI.PauseGame();
			pauseLogic = false;
		}
	}
	/// <summary>
	/// Pauses the logic. Before go to background app.
	/// </summary>
	public void PauseLogic(){
		if(RoadManager.running){
			pauseLogic = true;
			RoadManager.instance.pause();
		}
	}
	/// <summary>
	/// Re-enables the pause button while the game runs.
	/// </summary>
	public void UnPauseReal(){
		// UnPause click
		if(RoadManager.running){
			pauseBtn.enabled = true;
			NotificationUI.instance.CloseNotification();
		}
	}
	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	void OnApplicationPause(bool pause){
		// not tutorial
		if(pause){
			//== pause to background
			if(!RoadManager.tutorialModeFirstStart && !RoadManager.tutorialModeHelpScreen){
				PauseLogic();
			}
		}else{
			//== resume
			if(!RoadManager.tutorialModeFirstStart && !RoadManager.tutorialModeHelpScreen){
				PauseReal();
			}
		}
	}
	/// <summary>
	/// Updates the highscore.
	/// </summary>
	public void UpdateHighscore(){
		GameoverMenu.UpdateBestScore();
	}
	/// <summary>
	/// Gets the slider value.
	/// </summary>
	/// <returns>The slider value.</returns>
	public float getSliderVal(){
		return StartMenu.slider.value + 0.02f;
	}
	/// <summary>
	/// Enables the start menu.
	/// </summary>
	public void EnableStartMenu(){
		StartMenu.EnableBtn();
	}
	/// <summary>
	/// Updates the score.
	/// </summary>
	public void UpdateScore(){
		scoreString = GameData.instance.GetScore().ToString();
		score.text =  scoreString;
	}
	/// <summary>
	/// Updates the hearts.
	/// </summary>
	public void UpdateHearts(){
		heart.text =  PlayerData.currentHearts.ToString();
	}
	/// <summary>
	/// Disables the UI.
	/// </summary>
	public void DisableUI(){
		if(SceneManager.debugMode) Debug.Log ("DisableUI");
		NotificationUI.instance.DisableUI(true);
	}
	/// <summary>
	/// Enables the UI.
	/// </summary>
	public void EnableUI(){
		if(SceneManager.debugMode) Debug.Log ("EnableUI");
		NotificationUI.instance.DisableUI(false);
	}
	/// <summary>
	/// Effects the score collecting.
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="pointScore">Point score.</param>
	public void EffectScoreCollecting(Vector3 pos, float pointScore){
		Vector3 pos1 = Camera.main.WorldToScreenPoint(pos);
		Vector3 pos2 = cameraUI.ScreenToWorldPoint(pos1);
		Transform obj = PathologicalGames.PoolManager.Pools["FlyScore"].Spawn(prefabFly.transform, pos2, Quaternion.identity);
		obj.GetComponent<FlyEffect>().SetupAnimation(pos2,score.transform.position, pointScore);
	}
	/// <summary>
	/// Pluses the score effect.
	/// </summary>
	/// <param name="score">Score.</param>
	public void PlusScoreEffect(float score){
		if(scorePlus[0].GetComponent<Animation>().isPlaying){
			scorePlus[1].GetComponent<Animation>().Play();
			scorePlus[1].GetComponent<UILabel>().text = "+" + score.ToString();
		}else{
			scorePlus[0].GetComponent<Animation>().Play();
			scorePlus[0].GetComponent<UILabel>().text = "+" + score.ToString();
		}
	}
	/// <summary>
	/// click small button.
	/// </summary>
	public void smallButtonSound(){
		Audio.instance.PlaySound(Audio.instance.menu_smallButton);
	}
	/// <summary>
	/// click big button.
	/// </summary>
	public void playButtonSound(){
		Audio.instance.PlaySound(Audio.instance.click);
	}
}
