// Stand-in for the Fyber ad SDK (FyberPlugin): a request makes an ad available at once, and showing it starts and finishes it as completed.
using System;

namespace FyberPlugin {

	public class Fyber {
		public static Fyber With (string appId) {
			return new Fyber ();
		}

		public Fyber WithSecurityToken (string securityToken) {
			return this;
		}

		public Settings Start () {
			return new Settings ();
		}

		// The SDK's only state is the callbacks.
		internal static void Reset () {
			FyberCallback.NativeError = null;
			FyberCallback.AdAvailable = null;
			FyberCallback.AdNotAvailable = null;
			FyberCallback.RequestFail = null;
			FyberCallback.AdStarted = null;
			FyberCallback.AdFinished = null;
		}
	}

	public class Settings {
	}

	public enum AdFormat {
		REWARDED_VIDEO,
		INTERSTITIAL
	}

	public enum AdStatus {
		OK
	}

	// Nothing here fails a request; the game still names the type in its handler.
	public class RequestError {
		public string Description;
	}

	public class AdResult {
		public AdFormat AdFormat;
		public AdStatus Status;
		public string Message;
	}

	public class Ad {
		public AdFormat AdFormat;

		internal Ad (AdFormat adFormat) {
			AdFormat = adFormat;
		}

		public void Start () {
			FyberCallback.AdStarted?.Invoke (this);
			FyberCallback.AdFinished?.Invoke (new AdResult { AdFormat = AdFormat, Status = AdStatus.OK, Message = "CLOSE_FINISHED" });
		}
	}

	public class InterstitialRequester {
		public static InterstitialRequester Create () {
			return new InterstitialRequester ();
		}

		public void Request () {
			FyberCallback.AdAvailable?.Invoke (new Ad (AdFormat.INTERSTITIAL));
		}
	}

	public class RewardedVideoRequester {
		public static RewardedVideoRequester Create () {
			return new RewardedVideoRequester ();
		}

		public RewardedVideoRequester NotifyUserOnCompletion (bool notifyUser) {
			return this;
		}

		public void Request () {
			FyberCallback.AdAvailable?.Invoke (new Ad (AdFormat.REWARDED_VIDEO));
		}
	}

	// Every callback the game subscribes to; nothing here raises NativeError, AdNotAvailable or RequestFail.
	public static class FyberCallback {
		public static Action<string> NativeError;
		public static Action<Ad> AdAvailable;
		public static Action<AdFormat> AdNotAvailable;
		public static Action<RequestError> RequestFail;
		public static Action<Ad> AdStarted;
		public static Action<AdResult> AdFinished;
	}
}
