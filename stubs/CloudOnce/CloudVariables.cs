// Stand-in for CloudOnce's generated CloudVariables: every variable the game reads or writes, with a new player's values.
using System.Reflection;

namespace Trollpants.CloudOnce {

	public static class CloudVariables {
		public static int heartsLeft;
		public static bool isFull;
		public static string lastAdjustTime;
		public static bool isInfiniteHearts;
		public static string infiniteHeartTime;
		public static int infiniteHeartDuration;
		public static int gems;
		public static int coins;
		public static int dragCount;
		public static int recoveryCount;
		public static int freezeCount;
		public static int stopBlackCount;
		public static int stopPumpsCount;
		public static int removeBombsCount;
		public static bool Part2Unlocked;
		public static bool Part3Unlocked;
		public static bool Part4Unlocked;
		public static bool Part5Unlocked;
		public static int level1Highscore;
		public static int level2Highscore;
		public static int level3Highscore;
		public static int level4Highscore;
		public static int level5Highscore;
		public static int level6Highscore;
		public static int level7Highscore;
		public static int level8Highscore;
		public static int level9Highscore;
		public static int level10Highscore;
		public static int level11Highscore;
		public static int level12Highscore;
		public static int level13Highscore;
		public static int level14Highscore;
		public static int level15Highscore;
		public static int level16Highscore;
		public static int level17Highscore;
		public static int level18Highscore;
		public static int level19Highscore;
		public static int level20Highscore;
		public static int level21Highscore;
		public static int level22Highscore;
		public static int level23Highscore;
		public static int level24Highscore;
		public static int level25Highscore;
		public static int level26Highscore;
		public static int level27Highscore;
		public static int level28Highscore;
		public static int level29Highscore;
		public static int level30Highscore;
		public static int level31Highscore;
		public static int level32Highscore;
		public static int level33Highscore;
		public static int level34Highscore;
		public static int level35Highscore;
		public static int level36Highscore;
		public static int level37Highscore;
		public static int level38Highscore;
		public static int level39Highscore;
		public static int level40Highscore;
		public static int level41Highscore;
		public static int level42Highscore;
		public static int level43Highscore;
		public static int level44Highscore;
		public static int level45Highscore;
		public static int level46Highscore;
		public static int level47Highscore;
		public static int level48Highscore;
		public static int level49Highscore;
		public static int level50Highscore;
		public static int level51Highscore;
		public static int level52Highscore;
		public static int level53Highscore;
		public static int level54Highscore;
		public static int level55Highscore;
		public static int level56Highscore;
		public static int level57Highscore;
		public static int level58Highscore;
		public static int level59Highscore;
		public static int level60Highscore;

		static CloudVariables () {
			SetDefaults ();
		}

		// A new player: 5 hearts and full, time strings "0", everything else 0 or false.
		internal static void SetDefaults () {
			foreach (FieldInfo field in typeof (CloudVariables).GetFields ()) {
				field.SetValue (null, field.FieldType == typeof (string) ? "0" : System.Activator.CreateInstance (field.FieldType));
			}
			heartsLeft = 5;
			isFull = true;
		}
	}
}
