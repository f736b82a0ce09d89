// Stand-in for CloudOnce's generated Achievements and Leaderboards: the entries the game uses; achievement progress kept in memory.
using System;

namespace Trollpants.CloudOnce {

	public static class Achievements {
		public static readonly UnifiedAchievement journeyBegins = new UnifiedAchievement ();
		public static readonly UnifiedAchievement ringHunter = new UnifiedAchievement ();
		public static readonly UnifiedAchievement ringMania = new UnifiedAchievement ();
		public static readonly UnifiedAchievement blackKill = new UnifiedAchievement ();

		internal static void Reset () {
			journeyBegins.Progress = 0;
			ringHunter.Progress = 0;
			ringMania.Progress = 0;
			blackKill.Progress = 0;
		}
	}

	// The same board as the game's total-scores entry in CloudServicesIntegration.
	public static class Leaderboards {
		public static readonly UnifiedLeaderboard totalHighscores = new UnifiedLeaderboard ("LEADERBOARD_ID_TOTAL_SCORES");
	}

	// Progress in percent, 100 when unlocked; it never goes back.
	public class UnifiedAchievement {
		public double Progress { get; internal set; }

		public void Unlock (Action<bool> onComplete) {
			Increment (100);
			onComplete?.Invoke (true);
		}

		// Takes the new progress, as the game passes Progress + 10.
		public void Increment (double progress) {
			Progress = Math.Max (Progress, Math.Min (100, progress));
		}
	}

	public class UnifiedLeaderboard {
		readonly string leaderboardId;

		internal UnifiedLeaderboard (string leaderboardId) {
			this.leaderboardId = leaderboardId;
		}

		public void SubmitScore (long score, Action<bool> onComplete) {
			Cloud.Leaderboards.SubmitScore (leaderboardId, score, onComplete);
		}
	}
}
