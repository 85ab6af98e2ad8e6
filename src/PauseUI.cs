/*
 * Shows and hides the in-game pause panel. PauseGame fades the panel in over 0.5 s and pauses
 * RoadManager, and UnPauseGame fades it out over 0.25 s and unpauses. Then DisablePauseUI, invoked
 * 0.5 s later, returns control to InGameUI and deactivates the panel.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour
{
    public UI2DSprite light_on;

    void OnEnable()
    {
        light_on.color = new Color(1f, 1f, 1f, 0.1f);
    }

    public void PauseGame()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_IN_GAME_PAUSE, null);
		
        gameObject.SetActive(true);
        gameObject.GetComponent<UIPanel>().alpha = 0f;

        TweenAlpha.Begin(gameObject, 0.5f, 1f);

        RoadManager.instance.pause();
    }

    public void UnPauseGame()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_IN_GAME, null);
		
        TweenAlpha.Begin(gameObject, 0.25f, 0f);

        RoadManager.instance.unpause();
        // Invoked by name once the 0.25 s fade has finished, so the panel is not deactivated
        // mid-fade.
        Invoke("DisablePauseUI", 0.5f);
    }
    void DisablePauseUI()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_IN_GAME, null);
		
        InGameUI.instance.EnableUI();
        InGameUI.instance.UnPauseReal();

        gameObject.SetActive(false);
    }

    public void Home()
    {
		RENVATEC.handleScreenChange (RENVATEC_Config.SCREEN_MAIN_MENU, null);
		
        InGameUI.instance.ReturnToMainMenu();
    }
}
