// Stand-ins for the ad service (UnityEngine.Advertisements) and the device camera (WebCamTexture): not the
// real ones. No ad is shown and nothing is captured.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady (string placementId = null) => true;
		/// Prints one line naming the placement; the ad counts as watched to the end.
		public static void Show (string placementId = "video", ShowOptions options = null) {
			Console.WriteLine ("Advertisement: " + placementId);
			options?.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}

namespace UnityEngine {
	public struct WebCamDevice {
		public string name;
	}

	public class WebCamTexture : Texture {
		/// One stand-in camera; a test may empty the list.
		public static WebCamDevice[] devices = { new WebCamDevice { name = "stand-in camera" } };
		public bool isPlaying;
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}
}
