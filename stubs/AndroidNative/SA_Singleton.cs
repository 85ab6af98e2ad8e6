// Stand-in for the Android native plug-in: one kept service object per class, made on first use.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _instance;

	public static T instance {
		get {
			if ((UnityEngine.Object)_instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}
}
