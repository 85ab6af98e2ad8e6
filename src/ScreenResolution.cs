/*
 * Computes a screen width scaled to a 1920-unit height on Awake and moves the side menu there.
 */
using UnityEngine;

public class ScreenResolution : MonoBehaviour {

	static ScreenResolution _instance;

    public float screenWidth, screenHeight;
    public GameObject sideMenu;

    public static ScreenResolution instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<ScreenResolution>();
            return _instance;
        }
    }

    void Awake()
    {
        // Example: a 1920x1080 screen gives round(1920*1920/1080) = 3413, minus 5 = 3408. A
        // 1080x1920 screen gives 1075.
        screenWidth = Mathf.Round(Screen.width * 1920f / Screen.height) - 5;
        screenHeight = Screen.height;
        
        UpdateWidgets();
    }

    private void UpdateWidgets()
    {
        sideMenu.transform.localPosition = new Vector3(screenWidth, 0, 0);
    }
	
}
