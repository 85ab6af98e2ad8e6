/*
 * Creates, clears and schedules local notifications through an Android Java helper class. Each
 * call fetches the current Unity activity and passes it, with the fixed id, to a static method of
 * that class. This makes all three methods target the same notification id. The class is a plain,
 * lazily created singleton rather than a component.
 */
using UnityEngine;
using Vectrosity;

public class LocalNotificationCustom 
{
	#region MEMBER VARIABLE
	const string LIB_BRIDGE_ANDROID = "com.belsano.mmsandroid.Util";
	/// <summary>
	/// Every call passes this same id, including clearNotificationAndroid.
	/// </summary>
	const int id = 1234;
	static LocalNotificationCustom _instance = null;
	#endregion

	#region METHOD
	// CONTRUCTOR
	public LocalNotificationCustom()
	{
		// Attaches the calling thread to the Java VM once, when instance first builds the
		// singleton.
		AndroidJNI.AttachCurrentThread();
	}

	public static LocalNotificationCustom instance 
	{
		get
		{
			if(_instance == null)
			{
				_instance = new LocalNotificationCustom();
			}
			return _instance;
		}
	}

	public void createNotification(string title, string content)
	{
		using (AndroidJavaClass jnc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = jnc.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaClass lib = new AndroidJavaClass(LIB_BRIDGE_ANDROID))
				lib.CallStatic("createNotification", activity, id, title, content);
		}
	}
	
	public void clearNotificationAndroid()
	{
		if(SceneManager.debugMode)
			Debug.Log("Clear noti");
		using (AndroidJavaClass jnc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = jnc.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaClass lib = new AndroidJavaClass(LIB_BRIDGE_ANDROID))
				lib.CallStatic("clearNotification", activity, id);
		}
	}

	/// <summary>
	/// intervalMinute, startHour and startMinute go unchanged to the Java scheduleNotification
	/// method, which decides how they are interpreted.
	/// </summary>
	public void ScheduleNotificationAndroid(string title, string content, int intervalMinute, int startHour, int startMinute)
	{
		using (AndroidJavaClass jnc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = jnc.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaClass lib = new AndroidJavaClass(LIB_BRIDGE_ANDROID))
				lib.CallStatic("scheduleNotification", activity, id, title, content, intervalMinute, startHour, startMinute);
		}
	}
	#endregion
}
