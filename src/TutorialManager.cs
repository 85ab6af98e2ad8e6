using UnityEngine;


/** this script is attached on the window behind all tutorial slides */
public class TutorialManager : MonoBehaviour {


    /** list of tutorial slide */
    public Animator tutorialList;

    /** the next button at the bottom of tutorial slide */
    public GameObject tutNextButton;

    /** the ok button at the last tutorial slide */
    public GameObject tutOkButton;

    /** flag for the first time, when the model showing */
    private bool show;

	[HideInInspector]
	public static bool isFirstTimeContinue {
        get { return PlayerPrefs.GetInt("isFirstTimeContinue", 1) == 1 ? true : false; }
		set { PlayerPrefs.SetInt("isFirstTimeContinue", value ? 1 : 0); } 
	}

    /** handler for the next button at every tutorial slide */
    public void nextSlide()
    {
        Audio.instance.PlaySound(Audio.instance.click);
        this.tutorialList.SetTrigger("next_slide");
    }

    /** reset the tutorial slide to the first one if the model close */
    public void resetSlide()
    {
        this.tutorialList.SetTrigger("reset");
    }
	
}
