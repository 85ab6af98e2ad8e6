using UnityEngine;

public class TransitionScene : MonoBehaviour {

	/// <summary>
	/// The _instance.
	/// </summary>
	private static TransitionScene _instance;
	/// <summary>
	/// The full-screen overlay.
	/// </summary>
	public UIPanel overlay;
	/// <summary>
	/// Fade state: alpha from, alpha to, progress 0..1, speed (1/seconds).
	/// </summary>
	float from, to, progress = 1f, speed;
	/// <summary>
	/// Run when the fade ends.
	/// </summary>
	System.Action callback;

	/// <summary>
	/// Return instance
	/// </summary>
	public static TransitionScene instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(TransitionScene)) as TransitionScene;
			}
			return _instance;
		}
	}
	/// <summary>
	/// Fades the overlay in (opaque) over 1/speed s, then the callback.
	/// </summary>
	public void TransitionIn(System.Action callback, float speed){
		Fade(1f, callback, speed);
	}
	/// <summary>
	/// Fades the overlay out (clear) over 1/speed s, then the callback.
	/// </summary>
	public void TransitionOut(System.Action callback, float speed){
		Fade(0f, callback, speed);
	}
	/// <summary>
	/// Starts a fade, replacing a running one.
	/// </summary>
	void Fade(float alpha, System.Action callback, float speed){
		from = overlay.alpha;
		to = alpha;
		progress = 0f;
		this.speed = speed;
		this.callback = callback;
	}

	void Update(){
		if(progress >= 1f) return;
		progress = Mathf.Clamp01(progress + Time.deltaTime * speed);
		overlay.alpha = Mathf.Lerp(from, to, progress);
		if(progress >= 1f){
			// Cleared first: the callback may start a new fade or load a level.
			System.Action action = callback;
			callback = null;
			if(action != null) action();
		}
	}
}
