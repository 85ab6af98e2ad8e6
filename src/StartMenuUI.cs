/*
 * Runs the start and retry panel. SetUpStart prepares a hidden first-start screen whose button
 * stays off until EnableBtn fades it in, and SetUpAgain shows the retry variant with a slider and
 * fades in after 1 s. isAgain decides what StartGame does. A retry calls RoadManager.again with
 * the non-prelude theme, and a first start calls startGame, plays the get-ready sound after 1 s
 * and the game theme after themeMusicDelayFirstStart.
 */
using UnityEngine;

public class StartMenuUI : MonoBehaviour {
    public GameObject title;

    public UILabel labelStartBtn;
    public UISlider slider;

    public BoxCollider startBtnCollider;
    bool isAgain = false;

    /// <summary>
    /// Set 1 s after SetUpAgain and cleared by StartGame. Only while it is true does moving the
    /// slider play the rewind sound, so the 0.3 reset in SetUpAgain happens while it is still
    /// false.
    /// </summary>
    bool isCompletelyLoadSlider = false;

    public float themeMusicDelayFirstStart = 0.2f;

    void Awake()
    {
        isAgain = false;
    }

    public void SetUpStart()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_GET_READY, null);
		
        // Starts fully transparent with the collider off, so the Start button can't be pressed
        // until EnableBtn runs.
        GetComponent<UIPanel>().alpha = 0f;
        startBtnCollider.enabled = false;

        isAgain = false;
        labelStartBtn.text = "Start";
        slider.gameObject.SetActive(false);

        title.SetActive(true);
    }

    public void SetUpAgain()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_IN_GAME_CONTINUE_2, null);
		
        title.SetActive(false);
        startBtnCollider.enabled = true;
        isAgain = true;
        slider.value = 0.3f;
        slider.gameObject.SetActive(true);
        labelStartBtn.gameObject.SetActive(true);

        labelStartBtn.text = "Again";

        // Both run 1 s later: the panel fades in over 0.5 s and the slider sound is armed at the
        // same moment.
        Invoke("FadeIn", 1f);
        Invoke("EndAnim", 1f);
    }

    void FadeIn()
    {
        TweenAlpha.Begin(gameObject, 0.5f, 1f);
    }

    void EndAnim()
    {
        isCompletelyLoadSlider = true;
    }

    public void StartGame()
    {
        RoadManager.tutorialModeHelpScreen = false;
		
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_IN_GAME, null);
		
        isCompletelyLoadSlider = false;

        InGameUI.instance.LoadIngame();

        if (isAgain)
        {
            Common.stateMusicBG = Common.StateMusic.GameNotPrelude;
            Audio.instance.PlayTheme(0f);

            RoadManager.instance.again();
            Audio.instance.PlaySound(Audio.instance.ingame_retryButton);
        }
        else
        {
            RoadManager.instance.startGame();

            Audio.instance.PlaySound(Audio.instance.ingame_startButton);
            Audio.instance.PlaySoundDelay(Audio.instance.inGame_GetReady, 1f);

            Common.stateMusicBG = Common.StateMusic.Game;
            Audio.instance.PlayTheme(themeMusicDelayFirstStart);
        }
    }

    public void EnableBtn()
    {
        startBtnCollider.enabled = true;

        TweenAlpha.Begin(gameObject, 0.5f, 1f);
    }

    public void OnChangeSlider()
    {
        if (isCompletelyLoadSlider)
        {
            Audio.instance.PlaySoundOnlyNotPlay(Audio.instance.rewind);
        }
    }
}
