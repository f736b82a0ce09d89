// Stand-in for the Tapsell video ad SDK's DeveloperInterface: asking for an ad makes one available, showing it completes at once.
using System;

public class DeveloperInterface {
	public const int VideoPlay_TYPE_NON_SKIPPABLE = 1;

	// Host side: whether the ad network has a video to offer.
	public static bool HasVideo = true;

	static DeveloperInterface instance;
	bool videoAvailable;

	public static DeveloperInterface getInstance () {
		if (instance == null) {
			instance = new DeveloperInterface ();
		}
		return instance;
	}

	public void checkCtaAvailability (int minimumAward, int videoPlayType, Action<bool, bool> onResult) {
		videoAvailable = HasVideo;
		onResult (true, videoAvailable);
	}

	// The callback gets connected, available (a video was there to play) and the award.
	public void showNewVideo (int minimumAward, int videoPlayType, Action<bool, bool, int> onFinished) {
		bool played = videoAvailable;
		videoAvailable = false;
		onFinished (true, played, played ? minimumAward : 0);
	}

	internal static void Reset () {
		instance = null;
		HasVideo = true;
	}
}
