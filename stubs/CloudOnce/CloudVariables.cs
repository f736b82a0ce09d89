// Stand-in for CloudOnce's generated CloudVariables: every variable the game reads or writes, with a new player's values.
// The device keeps them between starts; on this one machine its copy and the cloud are one file, cloud.json in the host's data folder, written as the game sets a variable.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Trollpants.CloudOnce {

	public static class CloudVariables {
		public static int heartsLeft { get { return Get<int> (); } set { Set (value); } }
		public static bool isFull { get { return Get<bool> (); } set { Set (value); } }
		public static string lastAdjustTime { get { return Get<string> (); } set { Set (value); } }
		public static bool isInfiniteHearts { get { return Get<bool> (); } set { Set (value); } }
		public static string infiniteHeartTime { get { return Get<string> (); } set { Set (value); } }
		public static int infiniteHeartDuration { get { return Get<int> (); } set { Set (value); } }
		public static int gems { get { return Get<int> (); } set { Set (value); } }
		public static int coins { get { return Get<int> (); } set { Set (value); } }
		public static int dragCount { get { return Get<int> (); } set { Set (value); } }
		public static int recoveryCount { get { return Get<int> (); } set { Set (value); } }
		public static int freezeCount { get { return Get<int> (); } set { Set (value); } }
		public static int stopBlackCount { get { return Get<int> (); } set { Set (value); } }
		public static int stopPumpsCount { get { return Get<int> (); } set { Set (value); } }
		public static int removeBombsCount { get { return Get<int> (); } set { Set (value); } }
		public static bool Part2Unlocked { get { return Get<bool> (); } set { Set (value); } }
		public static bool Part3Unlocked { get { return Get<bool> (); } set { Set (value); } }
		public static bool Part4Unlocked { get { return Get<bool> (); } set { Set (value); } }
		public static bool Part5Unlocked { get { return Get<bool> (); } set { Set (value); } }
		public static int level1Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level2Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level3Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level4Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level5Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level6Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level7Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level8Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level9Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level10Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level11Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level12Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level13Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level14Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level15Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level16Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level17Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level18Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level19Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level20Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level21Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level22Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level23Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level24Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level25Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level26Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level27Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level28Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level29Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level30Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level31Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level32Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level33Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level34Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level35Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level36Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level37Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level38Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level39Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level40Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level41Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level42Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level43Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level44Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level45Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level46Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level47Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level48Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level49Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level50Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level51Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level52Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level53Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level54Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level55Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level56Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level57Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level58Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level59Highscore { get { return Get<int> (); } set { Set (value); } }
		public static int level60Highscore { get { return Get<int> (); } set { Set (value); } }

		static Dictionary<string, object> values;

		internal static string FilePath {
			get { return Path.Combine (UnityEngine.Host.DataFolder, "cloud.json"); }
		}

		// A new player's values (5 hearts and full, time strings "0", everything else 0 or false),
		// then what the file holds.
		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object> ();
					foreach (PropertyInfo variable in typeof (CloudVariables).GetProperties ()) {
						values [variable.Name] = variable.PropertyType == typeof (string) ? "0" : System.Activator.CreateInstance (variable.PropertyType);
					}
					values ["heartsLeft"] = 5;
					values ["isFull"] = true;
					if (File.Exists (FilePath)) {
						using (JsonDocument file = JsonDocument.Parse (File.ReadAllText (FilePath))) {
							foreach (JsonProperty value in file.RootElement.EnumerateObject ()) {
								values [value.Name] = value.Value.Deserialize (typeof (CloudVariables).GetProperty (value.Name).PropertyType);
							}
						}
					}
				}
				return values;
			}
		}

		static T Get<T> ([CallerMemberName] string name = null) {
			return (T)Values [name];
		}

		static void Set (object value, [CallerMemberName] string name = null) {
			Values [name] = value;
			Directory.CreateDirectory (UnityEngine.Host.DataFolder);
			// The whole file is rewritten on every assignment, while in CloudOnce a set value
			// reaches the cloud only once Cloud.Storage.Save is called.
			File.WriteAllText (FilePath, JsonSerializer.Serialize (values));
		}

		// The next read takes the file as it is then (a new start, or a load).
		internal static void Drop () {
			values = null;
		}
	}
}
