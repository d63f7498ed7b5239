// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: ready once initialised, it prints
// what it shows and reports every ad as watched to the end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		internal static bool ready;

		public static void Initialize (string gameId, bool testMode) { ready = true; }
		public static bool IsReady (string placementId) => ready;

		public static void Show (string placementId, ShowOptions options = null) {
			Console.WriteLine ("Unity ad shown: " + placementId);
			options?.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}
