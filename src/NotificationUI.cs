using UnityEngine;

public class NotificationUI : MonoBehaviour {

	/// <summary>
	/// The _instance.
	/// </summary>
	private static NotificationUI _instance;
	/// <summary>
	/// The notification panel.
	/// </summary>
	public GameObject panel;
	/// <summary>
	/// The notification text.
	/// </summary>
	public UILabel label;
	/// <summary>
	/// The close button (a child of panel).
	/// </summary>
	public GameObject closeButton;
	/// <summary>
	/// The first-connect reward panel.
	/// </summary>
	public GameObject rewardPanel;
	/// <summary>
	/// False while the screens' buttons are locked.
	/// </summary>
	public bool isEnableUI = true;
	/// <summary>
	/// Run once when the player closes the notification.
	/// </summary>
	System.Action callback;

	/// <summary>
	/// Return instance
	/// </summary>
	public static NotificationUI instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(NotificationUI)) as NotificationUI;
			}
			return _instance;
		}
	}
	/// <summary>
	/// Locks (true) or unlocks (false) the UI.
	/// </summary>
	public void DisableUI(bool disable){
		isEnableUI = !disable;
	}
	/// <summary>
	/// Shows the text.
	/// </summary>
	public void AddNotification(string text){
		AddNotification(text, null);
	}
	/// <summary>
	/// Shows the text; the callback runs when the player closes it.
	/// </summary>
	public void AddNotification(string text, System.Action callback){
		label.text = text;
		panel.SetActive(true);
		this.callback = callback;
	}
	/// <summary>
	/// Close button: hides the panel and runs the callback once.
	/// </summary>
	public void OnClickClose(){
		panel.SetActive(false);
		System.Action action = callback;
		callback = null;
		if(action != null) action();
	}
	/// <summary>
	/// Hides the panel without the callback.
	/// </summary>
	public void CloseNotification(){
		callback = null;
		panel.SetActive(false);
	}
	/// <summary>
	/// Shows the first-connect reward.
	/// </summary>
	public void Reward(){
		rewardPanel.SetActive(true);
	}
	/// <summary>
	/// Reward close button.
	/// </summary>
	public void OnClickCloseReward(){
		rewardPanel.SetActive(false);
	}
}
