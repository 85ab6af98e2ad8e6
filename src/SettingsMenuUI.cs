using UnityEngine;

public class SettingsMenuUI : MonoBehaviour {
	/// <summary>
	/// The panel slid in.
	/// </summary>
	public GameObject home;

	/// <summary>
	/// Slides the settings in.
	/// </summary>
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
