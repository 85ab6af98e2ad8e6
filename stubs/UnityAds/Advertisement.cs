// Stand-in for Unity Ads: a video ad that covers the game; its result arrives on the next frame, so no game time passes under it.
using System;
using System.Collections;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	internal class AdvertisementRunner : MonoBehaviour { }

	public static class Advertisement {

		public static bool allowPrecache = false;
		private static bool initialized = false;
		private static AdvertisementRunner runner;

		static Advertisement() {
			Engine.Resetting += () => { allowPrecache = false; initialized = false; runner = null; };
		}

		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode) { initialized = true; }

		public static void Show(string zoneId, ShowOptions options) {
			Console.WriteLine("[ads] video");
			if (runner == null) {
				GameObject go = new GameObject("UnityAdsRunner");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<AdvertisementRunner>();
			}
			// No video plays and options.pause is ignored, whereas Unity Ads pauses the game while
			// the video plays.
			runner.StartCoroutine(Deliver(options, initialized ? ShowResult.Finished : ShowResult.Failed));
		}

		private static IEnumerator Deliver(ShowOptions options, ShowResult result) {
			yield return null;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
