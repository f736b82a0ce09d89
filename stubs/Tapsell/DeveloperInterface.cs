// Stand-in for the Tapsell video ad SDK's DeveloperInterface: asking for an ad makes one available, showing it completes at once.
using System;

public class DeveloperInterface {
	public const int VideoPlay_TYPE_NON_SKIPPABLE = 1;

	static DeveloperInterface instance;
	bool videoAvailable;

	public static DeveloperInterface getInstance () {
		if (instance == null) {
			instance = new DeveloperInterface ();
		}
		return instance;
	}

	public void checkCtaAvailability (int minimumAward, int videoPlayType, Action<bool, bool> onResult) {
		videoAvailable = true;
		onResult (true, true);
	}

	// The callback gets connected, available (a video was there to play) and the award.
	public void showNewVideo (int minimumAward, int videoPlayType, Action<bool, bool, int> onFinished) {
		bool played = videoAvailable;
		videoAvailable = false;
		onFinished (true, played, played ? minimumAward : 0);
	}

	internal static void Reset () {
		instance = null;
	}
}
