/*
 * Slides home in from a local x equal to the screen width to its current position, over one second
 * after a 0.5-second delay.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour {
    public GameObject home;

    public void OnPlayAnimation()
    {
        iTween.MoveFrom(home, iTween.Hash(
            "position", new Vector3(ScreenResolution.instance.screenWidth, home.transform.localPosition.y, 0),
            "islocal", true, 
            "time", 1f, 
            "easetype", iTween.EaseType.easeInOutQuad, 
            "delay", 0.5f));
    }
}
