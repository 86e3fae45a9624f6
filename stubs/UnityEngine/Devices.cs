// Stand-ins for the ad service and the device camera: no ad is shown and nothing is captured.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady (string placementId = null) => true;
		public static void Show (string placementId = "video", ShowOptions options = null) {
			Console.WriteLine ("Advertisement: " + placementId);
			options?.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}

namespace UnityEngine {
	public struct WebCamDevice { }

	public class WebCamTexture : Texture {
		public static WebCamDevice[] devices = { new WebCamDevice () };
		public bool isPlaying;
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}
}
