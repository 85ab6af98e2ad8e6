using UnityEngine;


public class PauseMenuUI : MonoBehaviour {

	/// <summary>
	/// show heart in this menu.
	/// </summary>
	public UILabel currentHearts;
	/// <summary>
	/// The hearts needed to continue.
	/// </summary>
	public UILabel buyLbl;
	/// <summary>
	/// The ads belong to watch and get 3 point.
	/// </summary>
	public GameObject watchAds;
	/// <summary>
	/// The watch ads button.
	/// </summary>
	public GameObject watchAdsBtn;
	/// <summary>
	/// The continue button.
	/// </summary>
	public BoxCollider continueButton;
	public UIPanel continueButtonPanel;
	/// <summary>
	/// For animation decrease. 
	/// </summary>
	public UILabel minusHeart;
	/// <summary>
	/// The Liquid.
	/// </summary>
	public UI2DSprite liquid;
	/// <summary>
	/// The tutorial.
	/// </summary>
	public GameObject tutorialForContinue;
	/// <summary>
	/// The count timer.
	/// </summary>
	float countTimer;
	/// <summary>
	/// when Pause Menu. count down and select one of button. 
	/// </summary>
	bool startCountDown;	/// <summary>
	/// The max Time for PauseMenu
	/// </summary>
	private float maxTime = 5f;

	/// <summary>
	/// Inits the pause menu.
	/// </summary>
	public void InitPauseMenu(bool animatePauseMenu)
	{
		if(!GameData.instance.isAvailableHearts() && TutorialManager.isFirstTimeContinue){
			TutorialManager.isFirstTimeContinue = false;
		}
		
		buyLbl.text = GameData.instance.GetNoOfContinue().ToString();
		buyLbl.fontSize = 100;
		buyLbl.transform.localPosition = new Vector3(0, -30, 0);
		
		currentHearts.text =  PlayerData.currentHearts.ToString();

		if(animatePauseMenu){
			PlayStartAnim();
		}
		
		startCountDown = !TutorialManager.isFirstTimeContinue;
		tutorialForContinue.SetActive(TutorialManager.isFirstTimeContinue);
		watchAds.SetActive(!TutorialManager.isFirstTimeContinue);
		countTimer = maxTime;
		continueButtonPanel.alpha = 1;
		minusHeart.gameObject.SetActive(false);
		continueButton.gameObject.SetActive(true);
		
		continueButton.enabled = true;
		watchAdsBtn.GetComponent<BoxCollider>().enabled = true;
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if(startCountDown)
		{
			countTimer -= Time.deltaTime;
			liquid.fillAmount = countTimer/maxTime;
			continueButtonPanel.alpha = liquid.fillAmount;
			
			if(countTimer < 0)
			{
				countTimer = maxTime;
				startCountDown = false;
				Giveup();
			}
		}
	}
	/// <summary>
	/// Start count down.
	/// </summary>
	public void ContinueCountdown()
	{
		startCountDown = !TutorialManager.isFirstTimeContinue;
	}
	/// <summary>
	/// Continue the game if Menu is first time, or show store.
	/// </summary>
	public void Continue()
	{
		startCountDown = false;
		if(GameData.instance.isAvailableHearts()){
			continueTheGame();
		}else{
			Audio.instance.PlaySound(Audio.instance.click);
			InGameUI.instance.LoadStore();
		}
		TutorialManager.isFirstTimeContinue = false;
	}
	/// <summary>
	/// Continues the game when have heart.
	/// </summary>
	private void continueTheGame(){
		RENVATEC.handleScreenChange(RENVATEC_Config.SCREEN_IN_GAME, null);
		FlurryPlugin.getInstance().log(FlurryComponent.EVENT_CLICK_CONTINUE);

		GameData.instance.UseHeart(GameData.instance.GetNoOfContinue());
		InGameUI.instance.LoadAgain();
		RoadManager.instance.continueGame();
		
		currentHearts.text = PlayerData.currentHearts.ToString();
		
		continueButton.gameObject.SetActive(false);
		minusHeart.gameObject.SetActive(true);
		
		minusHeart.text = "-"+GameData.instance.GetNoOfContinue().ToString();
		PlayEndAnim(1f);
		Audio.instance.PlaySound(Audio.instance.ingame_continueButton);
		
		NotificationUI.instance.DisableUI(true);
	}
	/// <summary>
	/// Give up the game. Then loatd Gameover Screen.
	/// </summary>
	public void Giveup()
	{
		startCountDown = false;
		PlayEndAnim(0.5f);
		InGameUI.instance.LoadGameoverMenu();
	}
	/// <summary>
	/// Watchs the ads for get 3 score.
	/// </summary>
	public void WatchAds()
	{
		Audio.instance.PlaySound(Audio.instance.ingame_watchads);
		startCountDown = false;
		RENVATEC_API.instance.isInContinueMenu = true;
		if (InternetChecker.check()){
			FlurryPlugin.getInstance().log(FlurryComponent.EVENT_WATCH_UNITY_AD);
			RENVATEC_API.instance.showUnityAds();
			ContinueCountdown();
		}else{
			NotificationUI.instance.AddNotification(MessageCustom.instance.INTERNET_CONNECTION_FAIL, ContinueCountdown);
		}
	}
	/// <summary>
	/// use callback. When receive the heart packets.
	/// </summary>
	private void CallbackUpdateHeartData(){
		currentHearts.text =  PlayerData.currentHearts.ToString();
	}
	/// <summary>
	/// Plaies the start animation.
	/// Tween the alpha
	/// </summary>
	void PlayStartAnim()
	{
		gameObject.GetComponent<UIPanel>().alpha = 0;
		TweenAlpha.Begin(gameObject, 0.5f, 1);
	}
	/// <summary>
	/// Plaies the end animation.
	/// </summary>
	/// <param name="delay">Delay.</param>
	void PlayEndAnim(float delay)
	{
		Debug.Log("6");
		TweenAlpha.Begin(gameObject, delay, 0);
		continueButton.enabled = false;
		Debug.Log("7");
		watchAdsBtn.GetComponent<BoxCollider>().enabled = false;
		Invoke("Disable",delay);
		Debug.Log("8");
	}
	/// <summary>
	/// Disable from the ui.
	/// </summary>
	private void Disable(){
		NotificationUI.instance.DisableUI(false);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Invites the friends.
	/// </summary>
	public void inviteFriends()
	{

		countTimer = maxTime;
		startCountDown = false;
		
		if(InternetChecker.check()){
			FlurryPlugin.getInstance().log(FlurryComponent.EVENT_INVITE_FB_FRIENDS);

			RENVATEC.inviteFacebookFriends((hearts) => {
				facebookInvitesSucceeded(hearts);
			}, (errorCode) => { 
				facebookInviteFailed(errorCode);
			});
		}else{
			NotificationUI.instance.AddNotification(MessageCustom.instance.INTERNET_CONNECTION_FAIL, ContinueCountdown);
		}
		
		Audio.instance.PlaySound(Audio.instance.click);
	}
	/// <summary>
	/// When facebook Invite Failed. Such as internet connetion lost.
	/// </summary>
	/// <param name="n">N.</param>
	public void facebookInviteFailed (string n)
	{
		ContinueCountdown();
	}
	/// <summary>
	/// When the facebook Invites Succeeded. It adds the gifted hearts.
	/// </summary>
	/// <param name="hearts">Hearts.</param>
	public void facebookInvitesSucceeded(int hearts)
	{
		if (hearts > 0) {
			GameData.instance.IncreaseHearts(hearts);
			NotificationUI.instance.AddNotification(MessageCustom.instance.THANK_YOU_FOR_SHARING_I_ADDED_HEARTS + " " + hearts, ContinueCountdown);
			currentHearts.text = PlayerData.currentHearts.ToString();
		}
		else {
			ContinueCountdown();
		}
	}
}
