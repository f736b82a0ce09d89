// Stand-in for CloudOnce's Cloud: sign-in as a local player, cloud storage in the variables' file (cloud.json, see CloudVariables), leaderboards kept in memory.
using System;
using System.Collections.Generic;
using System.IO;

namespace Trollpants.CloudOnce {

	public static class Cloud {
		public static string PlayerID { get; private set; } = "";

		public static event Action OnInitializeComplete;
		public static event Action<bool> OnCloudLoadComplete;
		public static event Action<bool> OnCloudSaveComplete;
		// The game only unsubscribes from it; no load here brings values from elsewhere.
		public static event Action<string[]> OnNewCloudValues;

		// The game asks for cloud save and sign-in, without a load of its own: that is what this does.
		// As on a device, sign-in takes a moment (0.5 s): a hidden object kept across scenes completes
		// it, after the store's callbacks of the launch frame have arrived.
		public static void Initialize (bool cloudSaveEnabled, bool autoSignIn, bool autoCloudLoad) {
			UnityEngine.GameObject host = new UnityEngine.GameObject ("CloudOnce");
			UnityEngine.Object.DontDestroyOnLoad (host);
			host.AddComponent<SignIn> ().Invoke ("Complete", 0.5f);
		}

		class SignIn : UnityEngine.MonoBehaviour {
			void Complete () {
				Destroy (gameObject);
				PlayerID = "local-player";
				OnInitializeComplete?.Invoke ();
			}
		}

		internal static void Reset () {
			PlayerID = "";
			OnInitializeComplete = null;
			OnCloudLoadComplete = null;
			OnCloudSaveComplete = null;
			CloudVariables.Drop ();
			Leaderboards.Reset ();
			Achievements.Reset ();
		}

		// The variables are written to cloud.json as the game sets them (CloudVariables).
		public static class Storage {
			public static void Save () {
				OnCloudSaveComplete?.Invoke (true);
			}

			// The variables read the file again: a new player's values when there is none.
			public static void Load () {
				CloudVariables.Drop ();
				OnCloudLoadComplete?.Invoke (true);
			}

			public static void DeleteAll () {
				File.Delete (CloudVariables.FilePath);
				CloudVariables.Drop ();
			}

			// Every variable here is one the game uses.
			public static void ClearUnusedVariables () {
			}
		}

		public static class Leaderboards {
			static readonly Dictionary<string, long> scores = new Dictionary<string, long> ();

			// Host side: the best score submitted to each leaderboard id.
			public static IReadOnlyDictionary<string, long> Scores {
				get { return scores; }
			}

			public static void SubmitScore (string leaderboardId, long score, Action<bool> onComplete) {
				long best;
				if (!scores.TryGetValue (leaderboardId, out best) || score > best) {
					scores [leaderboardId] = score;
				}
				onComplete?.Invoke (true);
			}

			public static void ShowOverlay (string leaderboardId) {
				UnityEngine.Debug.Log ("Leaderboard overlay: " + leaderboardId);
			}

			internal static void Reset () {
				scores.Clear ();
			}
		}
	}
}
