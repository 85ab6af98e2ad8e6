/*
 * Test-mode panel that changes RoadManager's shared starting difficulty and toggles
 * SceneManager.debugMode, mirroring both values into UILabels.
 */
using UnityEngine;

public class CheatDiff : MonoBehaviour {

    public UILabel startDiff, debugMode;

    void Start()
    {
        // The label is one-based, so a stored startDiff of 0 displays as 1.
        startDiff.text = (RoadManager.startDiff + 1).ToString();
        debugMode.text = SceneManager.debugMode ? "ON" : "OFF";
    }

    public void increaseDiff()
    {
        RoadManager.startDiff ++;
        RoadManager.startDiff = Mathf.Clamp(RoadManager.startDiff, 0, RoadManager.maxDifficultyInTestMode);
        startDiff.text = (RoadManager.startDiff + 1).ToString();
    }

    public void decreaseDiff()
    {
        RoadManager.startDiff --;
        // The clamp keeps startDiff within 0..maxDifficultyInTestMode; at 0, decreasing gives -1,
        // which the clamp returns to 0.
        RoadManager.startDiff = Mathf.Clamp(RoadManager.startDiff, 0, RoadManager.maxDifficultyInTestMode);
        startDiff.text = (RoadManager.startDiff + 1).ToString();
    }

    public void toggleDebugMode()
    {
        SceneManager.debugMode = !SceneManager.debugMode;
        debugMode.text = SceneManager.debugMode ? "ON" : "OFF";
    }
}
