// Stand-ins for outside services and plug-ins: Unity's ads service (UnityEngine.Advertisements),
// the Standard Assets image effect (UnityStandardAssets.ImageEffects), and the Play Games plug-in
// types that src/GooglePlayGames and src/Com name but don't hold (empty: nothing calls them).
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	/// <summary>Shows no ad: it prints that one showed and counts it.</summary>
	public static class Advertisement {
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }
		public static int shown { get; private set; }
		/// <summary>What the next rewarded callback gets; only a test's own call sets another.</summary>
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize(string gameId, bool testMode) => isInitialized = true;
		public static bool IsReady(string placementId = null) => isInitialized;
		public static void Show() => Show("video", null);

		public static void Show(string zoneId, ShowOptions options) {
			shown++;
			Debug.Log("Ad shown: " + zoneId);
			options?.resultCallback?.Invoke(result);
		}

		internal static void Reset() {
			shown = 0;
			result = ShowResult.Finished;
		}
	}
}

namespace UnityStandardAssets.ImageEffects {
	/// <summary>Draws nothing; keeps its intensity.</summary>
	public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour {
		public float intensity;
	}
}

namespace GooglePlayGames.BasicApi {
	public enum CommonStatusCodes { }
	public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }
	public class GoogleApiClient { }
	public interface PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats {
	public class Stats_LoadPlayerStatsResultObject { }
	public interface PlayerStats { }
}
