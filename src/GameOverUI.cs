using UnityEngine;

public class GameOverUI : MonoBehaviour {

	/// <summary>
	/// The self score.
	/// </summary>
	public UILabel score;
	/// <summary>
	/// The self Heart.
	/// </summary>
	public UILabel heartNum;
	/// <summary>
	/// The Text Best score for frist, no best record  .
	/// </summary>
	public UILabel bestscore;
	
	/// <summary>
	/// The Text Best score for second, best record On Screen2.
	/// </summary>
	public UILabel bestscoreBest;
	/// <summary>
	/// The self Heart at overlay.
	/// </summary>
	public UILabel lives;
	/// <summary>
	/// The score for max.
	/// </summary>
	public UILabel endScore;
	/// <summary>
	/// The score for half.
	/// </summary>
	public UILabel middleScore;
	/// <summary>
	/// The bar for score.
	/// </summary>
	public UI2DSprite overlayBar;
	/// <summary>
	/// The background top for animation.
	/// </summary>
	public GameObject topBG;
	/// <summary>
	/// The background bot for animation.
	/// </summary>
	public GameObject botBG;
	/// <summary>
	/// The replay button for animation.
	/// </summary>
	public GameObject replayBtn;
	/// <summary>
	/// The share button for animation.
	/// </summary>
	public GameObject shareBtn;
	/// <summary>
	/// The leaderboard button for animation.
	/// </summary>
	public GameObject leaderboardBtn;
	/// <summary>
	/// The heart for fly.
	/// </summary>
	public GameObject flyHeart;
	/// <summary>
	/// The hackBG.
	/// </summary>
	public GameObject hackBG;
	/// <summary>
	/// The target heart for fly.
	/// </summary>
	public Transform targetHeart;
	
	/// <summary>
	/// The start position of the heart for fly.
	/// </summary>
	Vector3 oldHeartPos;
	/// <summary>
	/// The position of background top.
	/// </summary>
	public Vector3 topBGPos;
	/// <summary>
	/// The position of background bot.
	/// </summary>
	public Vector3 botBGPos;
	/// <summary>
	/// The gameoverText for check score at first
	/// </summary>
	public GameObject gameoverText;
	/// <summary>
	/// The highscoreText for check score at firstCheck . .
	/// </summary>
	public GameObject highscoreText;
	public UIWidget overlayForRating;
	public ParticleSystem[] particles;
	/// <summary>
	/// The percent for level of score (now, begin).
	/// </summary>
	public float percent;
	/// <summary>
	/// The percent for Add point score .
	/// </summary>
	public float addpercent;
	/// <summary>
	/// The play animation heart.
	/// </summary>
	private bool playAnimHeart;
	/// <summary>
	/// The play animation heart.
	/// Check every button when finish animation, before don't enabled UI.
	/// </summary>
	private bool playAnimButton;
	/// <summary>
	/// The gameobject partical camera.
	/// </summary>
	public GameObject cameraParticle;
	/// <summary>
	/// The delay for rollback the sound.
	/// </summary>
	public float themeMusicDelayContinue = 0.2f;

	private int newlives = -1;

	private void Awake(){
		topBGPos = topBG.transform.localPosition;
		botBGPos = botBG.transform.localPosition;
		middleScore.text = (GameData.instance.scoreToLife/2).ToString();
		endScore.text = GameData.instance.scoreToLife.ToString();
		percent = GameData.instance.GetCurrentScoreToLife()*1f / GameData.instance.scoreToLife;
		overlayBar.fillAmount = percent;
		oldHeartPos = flyHeart.transform.position;
	}

	void Update(){
		if(newlives>=0){
			InGameUI.instance.DisableUI();
			float frac = Mathf.Abs(percent-overlayBar.fillAmount);
			overlayBar.fillAmount = Mathf.Lerp(overlayBar.fillAmount,percent,Time.deltaTime/frac);
			if(Mathf.Abs(overlayBar.fillAmount-percent)<0.03f){
				overlayBar.fillAmount=percent;
				newlives--;
				if(newlives>0){
					percent=1f;
					overlayBar.fillAmount=0;
					playAnimHeart = true;
					flyHeart.transform.position = oldHeartPos;
					flyHeart.SetActive(true);
				}else if(newlives==0){
					percent=addpercent;
					addpercent=0;
					overlayBar.fillAmount=0;
					playAnimHeart = true;
					flyHeart.transform.position = oldHeartPos;
					flyHeart.SetActive(true);
				}else if(newlives==-1 && addpercent==0){
					EndAnimationFlyHeart();
				}
			}
		}

		if (playAnimHeart) {
			float frac = (flyHeart.transform.position - targetHeart.position).magnitude;
			flyHeart.transform.position = Vector3.Lerp (flyHeart.transform.position, targetHeart.position, Time.deltaTime/frac);
			if(sameVector(flyHeart.transform.position, targetHeart.position)){
				flyHeart.SetActive(false);
				playAnimHeart = false;
				FlurryPlugin.getInstance().log(FlurryComponent.EVENT_LIFE_FOR_SCORE_SUM);
				GameData.instance.IncreaseHearts(1);
				lives.text = PlayerData.currentHearts.ToString();
				Audio.instance.PlaySound(Audio.instance.gameover_FullHeart);
				if(newlives<0){
					EndAnimationFlyHeart();
				}
			}
		}
	}
	bool sameVector(Vector3 a, Vector3 b){
		return (a-b).magnitude<0.01f;
	}
	/// <summary>
	/// Disables the GO.
	/// </summary>
	private void DisableGO(){
		InGameUI.instance.EnableUI();
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Fades the out animation.
	/// </summary>
	private void FadeOutAnim(){
		PlayAnimationButtonReverse();
		iTween.MoveTo(topBG, iTween.Hash("position",new Vector3(0,2000,0),"time",0.5f, "easetype", iTween.EaseType.easeInCubic, "isLocal",true,"delay",0.5f));
		iTween.MoveTo(botBG, iTween.Hash("position",new Vector3(0,-2000,0),"time",0.5f, "easetype", iTween.EaseType.easeInCubic, "isLocal",true,"delay",0.5f));
		iTween.ScaleTo(replayBtn, iTween.Hash("scale",Vector3.zero,"time",0.5f, "easetype", iTween.EaseType.easeInCubic, "isLocal",true,"delay",0f));
		
		Invoke("DisableGO",2);
		cameraParticle.SetActive(false);
		
	}
	/// <summary>
	/// Fades the in animation.
	/// </summary>
	private void FadeInAnim(float delay){
		playAnimButton = true;
		topBG.transform.localPosition = topBGPos;
		botBG.transform.localPosition = botBGPos;
		replayBtn.transform.localScale = Vector3.one;
		iTween.MoveFrom(topBG, iTween.Hash("position",new Vector3(0,2000,0),"time",0.5f, "easetype", iTween.EaseType.easeOutCubic, "isLocal",true,"delay",delay));
		iTween.MoveFrom(botBG, iTween.Hash("position",new Vector3(0,-2000,0),"time",0.5f, "easetype", iTween.EaseType.easeOutCubic, "isLocal",true,"delay",delay));
		iTween.ScaleFrom(replayBtn, iTween.Hash("scale",Vector3.zero,"time",0.5f, "easetype", iTween.EaseType.easeOutCubic, "isLocal",true,"delay",delay+0.5));
		
		Invoke("PlayAnimationButton",delay+1);
	}
	/// <summary>
	/// Inits the game over.
	/// </summary>
	public void InitGameOver(float delay){
		//from game to gameover.
		hackBG.SetActive(false);
		gameObject.GetComponent<UIPanel>().alpha = 1;
		InGameUI.instance.DisableUI();
		gameoverText.SetActive(GameData.instance.GetScore() <= PlayerData.highscoreAllTime);
		highscoreText.SetActive(GameData.instance.GetScore() > PlayerData.highscoreAllTime);
		cameraParticle.SetActive(GameData.instance.GetScore() > PlayerData.highscoreAllTime);
		if(GameData.instance.GetScore() > PlayerData.highscoreAllTime){
			for(int i=0;i<particles.Length;i++){
				particles[i].GetComponent<Renderer>().sortingOrder = 2;
			}
			Audio.instance.PlaySound(Audio.instance.gameover_NewHighscore);
		}
			
		GameData.instance.SaveHighScore();
		score.text = GameData.instance.GetScore().ToString();
		
		bestscore.text = PlayerData.highscoreAllTime.ToString();
		bestscoreBest.text = PlayerData.highscoreAllTime.ToString();
		heartNum.text = PlayerData.currentHearts.ToString();
		
		FadeInAnim(delay);
		
		Invoke("PlayScoreBarAnimation", delay+1f);
		
		Invoke("checkForRate", delay+1f);
	}
	/// <summary>
	/// Updates the best score.
	/// </summary>
	public void UpdateBestScore(){
		bestscore.text = PlayerData.highscoreAllTime.ToString();
		bestscoreBest.text = PlayerData.highscoreAllTime.ToString();
	}
	/// <summary>
	/// Checks for rate.
	/// </summary>
	private void checkForRate(){
		if(SceneManager.debugMode){
			Debug.Log ("checkForRate");
		}
		if(GameData.instance.CountdownRate()){
			if(overlayForRating != null){
				overlayForRating.depth = 100;
			}
			Invoke("checkForRate_HideOverlay", 1);
		}
	}
	private void checkForRate_HideOverlay(){
		if(overlayForRating != null){
			overlayForRating.depth = -1;
		}
	}
	/// <summary>
	/// Plaies the score bar animation.
	/// </summary>
	void PlayScoreBarAnimation(){
		newlives = GameData.instance.CalculateScore();
		percent = GameData.instance.GetCurrentScoreToLife()*1f / GameData.instance.scoreToLife;

		if(newlives>0){
			addpercent=percent;
			percent=1f;
		}else{
			addpercent=0f;
		}
	}
	private void EndAnimationFlyHeart(){
		if(!playAnimButton){
			InGameUI.instance.EnableUI();
		}
	}
	public void EndAnimationButton(){
		playAnimButton = false;
		if(!playAnimHeart){
			InGameUI.instance.EnableUI();
		}
		RENVATEC.handleScreenChange(RENVATEC_Config.SCREEN_GAME_OVER, null);
	}
	private void PlayAnimationButton(){
		hackBG.SetActive(true);
		shareBtn.GetComponent<Animation>().enabled = true;
		shareBtn.GetComponent<Animation>()["shareBtnGameover"].speed = 1;
		shareBtn.GetComponent<Animation>().Play("shareBtnGameover");
		
		leaderboardBtn.GetComponent<Animation>().enabled = true;
		leaderboardBtn.GetComponent<Animation>()["leaderboardBtnGameover"].speed = 1;
		leaderboardBtn.GetComponent<Animation>().Play("leaderboardBtnGameover");
		
		
		Invoke("EndAnimationButton",1);
	}
	private void PlayAnimationButtonReverse(){
		hackBG.SetActive(false);
		shareBtn.GetComponent<Animation>().enabled = true;
		shareBtn.GetComponent<Animation>()["shareBtnGameover"].speed = -1;
		shareBtn.GetComponent<Animation>()["shareBtnGameover"].time = shareBtn.GetComponent<Animation>()["shareBtnGameover"].length;
		shareBtn.GetComponent<Animation>().Play("shareBtnGameover");
		
		leaderboardBtn.GetComponent<Animation>().enabled = true;
		leaderboardBtn.GetComponent<Animation>()["leaderboardBtnGameover"].speed = -1;
		leaderboardBtn.GetComponent<Animation>()["leaderboardBtnGameover"].time = leaderboardBtn.GetComponent<Animation>()["leaderboardBtnGameover"].length;
		leaderboardBtn.GetComponent<Animation>().Play("leaderboardBtnGameover");
	}
	/// <summary>
	/// Loads the menu.
	/// </summary>
	public void LoadMenu(){
		// ReturnToMainMenu
		Audio.instance.PlaySound(Audio.instance.menu_backButton);
		SceneManager.instance.LoadMainMenu();
	}
	public void PreReplay(){
		Audio.instance.PlaySound(Audio.instance.ingame_retryButton);
		Common.stateMusicBG=Common.StateMusic.Game;
		Audio.instance.PlayTheme(themeMusicDelayContinue);
		Audio.instance.PlaySoundDelay(Audio.instance.inGame_GetReady, 1);
		RoadManager.instance.reset();
	}
	public void Replay(){
		RoadManager.instance.startGame();
		RENVATEC.handleScreenChange(RENVATEC_Config.SCREEN_IN_GAME, null);
		InGameUI.instance.LoadIngame();
		InGameUI.instance.DisableUI();
		FadeOutAnim();
	}
	/// <summary>
	/// Share the score to frients
	/// </summary>
	public void Share(){
		InGameUI.instance.DisableUI();
		if(InternetChecker.check()){
			Invoke ("ShareDelay",0.5f);
		}else{
			InGameUI.instance.EnableUI();
			NotificationUI.instance.AddNotification(MessageCustom.instance.INTERNET_CONNECTION_FAIL);
		}
	}
	private void ShareDelay(){
		InGameUI.instance.EnableUI();
		shareBtn.GetComponent<UISprite>().enabled = true;


		if(SceneManager.debugMode) Debug.Log ("Starting share:..");

		if(!RENVATEC.shareScoreNatively(PlayerData.currentScore)){
			NotificationUI.instance.AddNotification("Sorry, but sharing is not possible right now.");
		}
	}
	/// <summary>
	/// Disables the UI.
	/// </summary>
	private void DisableUI(){
		NotificationUI.instance.DisableUI(true);
	}
	/// <summary>
	/// Enables the UI.
	/// </summary>
	private void EnableUI(){
		NotificationUI.instance.DisableUI(false);
	}
	/// <summary>
	/// Startt the leaderboard.
	/// </summary>
	public void Leaderboard(){
		DisableUI();
		Invoke ("EnableUI",0.5f);
		FlurryPlugin.getInstance().log(FlurryComponent.EVENT_OPEN_LEADERBOARD);

		if (InternetChecker.check()){
			if(RENVATEC.GOOGLE_PLAY_ACCOUNT_AVAILABLE){
				RENVATEC.openLeaderboard(RENVATEC_Config.GOOGLE_PLAY_LEADERBOARD_ID);
			}else{
				NotificationUI.instance.AddNotification("Please register a Google Play account in Android system settings to use Leaderboards");
			}
		}else{
			NotificationUI.instance.AddNotification(MessageCustom.instance.INTERNET_CONNECTION_FAIL);
		}
		
		leaderboardBtn.GetComponent<UISprite>().enabled = true;
	}
	/// <summary>
	/// Callbacks the update heart data.
	/// </summary>
	private void CallbackUpdateHeartData(){
		heartNum.text = PlayerData.currentHearts.ToString();
	}
}
