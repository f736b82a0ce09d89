/*
 * Keeps the game's cloud achievement and leaderboard descriptors as static read-only fields, and
 * maps a level number from 1 to 60 onto sixty per-level highscore fields on CloudVariables. The
 * total-scores board and the sixty level boards are collected, in order, into the leaderboards
 * array. setLevelHighscore writes a score into the matching CloudVariables field and then calls
 * SaveLoad.binarySave, while getLevelHighscore reads the same field back, so both switches must
 * keep the same number-to-field mapping. Level numbers outside 1–60 write nothing and read back as
 * 0. The class holds no instance state of its own; the highscores it touches live in
 * CloudVariables.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;

using UnityEngine.SceneManagement;

/// <summary>
/// Not a MonoBehaviour, and every member is static, so callers use it through the type name without
/// placing anything in a scene.
/// </summary>
public class CloudServicesIntegration {


	// Achievement IDs
	public static readonly AchievementData firstAchievement = new AchievementData("ACHIEVEMENT_ID_FIRST", 10);
	/// <summary>
	/// Like firstAchievement above, each descriptor is built once during static initialization and
	/// shared by reference through its public field; readonly stops the field from being
	/// reassigned, but it does not stop the object's own state from changing.
	/// </summary>
	public static readonly AchievementData ACHIEVEMENT_JOURNEY_BEGINS = new AchievementData("ACHIEVEMENT_ID_JOURNEY_BEGINS", 1);
	public static readonly AchievementData ACHIEVEMENT_RING_HUNTER = new AchievementData("ACHIEVEMENT_ID_RING_HUNTER", 1);
	public static readonly AchievementData ACHIEVEMENT_RING_MANIA = new AchievementData("ACHIEVEMENT_ID_RING_MANIA", 1);
	public static readonly AchievementData ACHIEVEMENT_DRAGGER = new AchievementData("ACHIEVEMENT_ID_DRAGGER", 5);
	public static readonly AchievementData ACHIEVEMENT_BLACK_RING_KILL = new AchievementData("ACHIEVEMENT_ID_BLACK_RING_KILL", 10);

	// Leaderboard IDs
	public static readonly LeaderboardData totalScoresLeaderboardData = new LeaderboardData("LEADERBOARD_ID_TOTAL_SCORES");
	/// <summary>
	/// The leaderboard fields and IDs use two-digit level numbers, while the CloudVariables
	/// highscore fields in the switches below use unpadded ones, so level 5 appears as
	/// level05LeaderboardData here and level5Highscore there.
	/// </summary>
	public static readonly LeaderboardData level01LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_01");
	public static readonly LeaderboardData level02LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_02");
	public static readonly LeaderboardData level03LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_03");
	public static readonly LeaderboardData level04LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_04");
	public static readonly LeaderboardData level05LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_05");
	public static readonly LeaderboardData level06LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_06");
	public static readonly LeaderboardData level07LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_07");
	public static readonly LeaderboardData level08LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_08");
	public static readonly LeaderboardData level09LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_09");
	public static readonly LeaderboardData level10LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_10");
	public static readonly LeaderboardData level11LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_11");
	public static readonly LeaderboardData level12LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_12");
	public static readonly LeaderboardData level13LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_13");
	public static readonly LeaderboardData level14LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_14");
	public static readonly LeaderboardData level15LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_15");
	public static readonly LeaderboardData level16LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_16");
	public static readonly LeaderboardData level17LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_17");
	public static readonly LeaderboardData level18LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_18");
	public static readonly LeaderboardData level19LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_19");
	public static readonly LeaderboardData level20LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_20");
	public static readonly LeaderboardData level21LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_21");
	public static readonly LeaderboardData level22LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_22");
	public static readonly LeaderboardData level23LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_23");
	public static readonly LeaderboardData level24LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_24");
	public static readonly LeaderboardData level25LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_25");
	public static readonly LeaderboardData level26LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_26");
	public static readonly LeaderboardData level27LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_27");
	public static readonly LeaderboardData level28LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_28");
	public static readonly LeaderboardData level29LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_29");
	public static readonly LeaderboardData level30LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_30");
	public static readonly LeaderboardData level31LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_31");
	public static readonly LeaderboardData level32LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_32");
	public static readonly LeaderboardData level33LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_33");
	public static readonly LeaderboardData level34LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_34");
	public static readonly LeaderboardData level35LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_35");
	public static readonly LeaderboardData level36LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_36");
	public static readonly LeaderboardData level37LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_37");
	public static readonly LeaderboardData level38LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_38");
	public static readonly LeaderboardData level39LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_39");
	public static readonly LeaderboardData level40LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_40");
	public static readonly LeaderboardData level41LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_41");
	public static readonly LeaderboardData level42LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_42");
	public static readonly LeaderboardData level43LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_43");
	public static readonly LeaderboardData level44LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_44");
	public static readonly LeaderboardData level45LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_45");
	public static readonly LeaderboardData level46LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_46");
	public static readonly LeaderboardData level47LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_47");
	public static readonly LeaderboardData level48LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_48");
	public static readonly LeaderboardData level49LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_49");
	public static readonly LeaderboardData level50LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_50");
	public static readonly LeaderboardData level51LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_51");
	public static readonly LeaderboardData level52LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_52");
	public static readonly LeaderboardData level53LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_53");
	public static readonly LeaderboardData level54LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_54");
	public static readonly LeaderboardData level55LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_55");
	public static readonly LeaderboardData level56LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_56");
	public static readonly LeaderboardData level57LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_57");
	public static readonly LeaderboardData level58LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_58");
	public static readonly LeaderboardData level59LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_59");
	/// <summary>
	/// The leaderboards array below reads these fields in its initializer, and C# runs static
	/// initializers in textual order, so the array must stay after all of these declarations or it
	/// would capture null entries. In that array, index 0 is the total-scores board and index n is
	/// level n's board, so leaderboards[7] is level07LeaderboardData.
	/// </summary>
	public static readonly LeaderboardData level60LeaderboardData = new LeaderboardData("LEADERBOARD_ID_LEVEL_60");



	// This array is used to initialize all the leaderboardsin cloud once.
	public static readonly LeaderboardData[] leaderboards = new LeaderboardData[] { totalScoresLeaderboardData, level01LeaderboardData, level02LeaderboardData, level03LeaderboardData, level04LeaderboardData, level05LeaderboardData, level06LeaderboardData, level07LeaderboardData, level08LeaderboardData, level09LeaderboardData, level10LeaderboardData, level11LeaderboardData, level12LeaderboardData, level13LeaderboardData, level14LeaderboardData, level15LeaderboardData, level16LeaderboardData, level17LeaderboardData, level18LeaderboardData, level19LeaderboardData, level20LeaderboardData, level21LeaderboardData, level22LeaderboardData, level23LeaderboardData, level24LeaderboardData, level25LeaderboardData, level26LeaderboardData, level27LeaderboardData, level28LeaderboardData, level29LeaderboardData, level30LeaderboardData, level31LeaderboardData, level32LeaderboardData, level33LeaderboardData, level34LeaderboardData, level35LeaderboardData, level36LeaderboardData, level37LeaderboardData, level38LeaderboardData, level39LeaderboardData, level40LeaderboardData, level41LeaderboardData, level42LeaderboardData, level43LeaderboardData, level44LeaderboardData, level45LeaderboardData, level46LeaderboardData, level47LeaderboardData, level48LeaderboardData, level49LeaderboardData, level50LeaderboardData, level51LeaderboardData, level52LeaderboardData, level53LeaderboardData, level54LeaderboardData, level55LeaderboardData, level56LeaderboardData, level57LeaderboardData, level58LeaderboardData, level59LeaderboardData, level60LeaderboardData };



	/// <summary>
	/// Set Hihgscore for new scene.
	/// </summary>
	public static void setLevelHighscore(int levelNo, int score){

		// Each case from 1 to 60 assigns score to the CloudVariables field with the same number.
		// The value is stored as given, and nothing here compares it with the field's current
		// value. A levelNo outside 1–60, such as 0 or 61, matches no case and assigns nothing.
		switch (levelNo) {
		// For example, setLevelHighscore(3, 1200) skips cases 1 and 2, matches case 3, sets
		// level3Highscore to 1200, breaks out of the switch and reaches the save call.
		case 1:
			CloudVariables.level1Highscore = score;
			// C# does not allow fall-through from a non-empty case, so removing a break here is a
			// compile error rather than a silent write into the next level's field.
			break;
		
		case 2:
			CloudVariables.level2Highscore = score;
			break;

		case 3:
			CloudVariables.level3Highscore = score;
			break;

		case 4:
			CloudVariables.level4Highscore = score;
			break;

		case 5:
			CloudVariables.level5Highscore = score;
			break;

		case 6:
			CloudVariables.level6Highscore = score;
			break;

		case 7:
			CloudVariables.level7Highscore = score;
			break;

		case 8:
			CloudVariables.level8Highscore = score;
			break;

		case 9:
			CloudVariables.level9Highscore = score;
			break;

		case 10:
			CloudVariables.level10Highscore = score;
			break;

		case 11:
			CloudVariables.level11Highscore = score;
			break;

		case 12:
			CloudVariables.level12Highscore = score;
			break;

		case 13:
			CloudVariables.level13Highscore = score;
			break;

		case 14:
			CloudVariables.level14Highscore = score;
			break;

		case 15:
			CloudVariables.level15Highscore = score;
			break;

		case 16:
			CloudVariables.level16Highscore = score;
			break;

		case 17:
			CloudVariables.level17Highscore = score;
			break;

		case 18:
			CloudVariables.level18Highscore = score;
			break;

		case 19:
			CloudVariables.level19Highscore = score;
			break;

		case 20:
			CloudVariables.level20Highscore = score;
			break;

		case 21:
			CloudVariables.level21Highscore = score;
			break;

		case 22:
			CloudVariables.level22Highscore = score;
			break;

		case 23:
			CloudVariables.level23Highscore = score;
			break;

		case 24:
			CloudVariables.level24Highscore = score;
			break;

		case 25:
			CloudVariables.level25Highscore = score;
			break;

		case 26:
			CloudVariables.level26Highscore = score;
			break;

		case 27:
			CloudVariables.level27Highscore = score;
			break;

		case 28:
			CloudVariables.level28Highscore = score;
			break;

		case 29:
			CloudVariables.level29Highscore = score;
			break;

		case 30:
			CloudVariables.level30Highscore = score;
			break;

		case 31:
			CloudVariables.level31Highscore = score;
			break;

		case 32:
			CloudVariables.level32Highscore = score;
			break;

		case 33:
			CloudVariables.level33Highscore = score;
			break;

		case 34:
			CloudVariables.level34Highscore = score;
			break;

		case 35:
			CloudVariables.level35Highscore = score;
			break;

		case 36:
			CloudVariables.level36Highscore = score;
			break;

		case 37:
			CloudVariables.level37Highscore = score;
			break;

		case 38:
			CloudVariables.level38Highscore = score;
			break;

		case 39:
			CloudVariables.level39Highscore = score;
			break;

		case 40:
			CloudVariables.level40Highscore = score;
			break;

		case 41:
			CloudVariables.level41Highscore = score;
			break;

		case 42:
			CloudVariables.level42Highscore = score;
			break;

		case 43:
			CloudVariables.level43Highscore = score;
			break;

		case 44:
			CloudVariables.level44Highscore = score;
			break;

		case 45:
			CloudVariables.level45Highscore = score;
			break;

		case 46:
			CloudVariables.level46Highscore = score;
			break;

		case 47:
			CloudVariables.level47Highscore = score;
			break;

		case 48:
			CloudVariables.level48Highscore = score;
			break;

		case 49:
			CloudVariables.level49Highscore = score;
			break;

		case 50:
			CloudVariables.level50Highscore = score;
			break;

		case 51:
			CloudVariables.level51Highscore = score;
			break;

		case 52:
			CloudVariables.level52Highscore = score;
			break;

		case 53:
			CloudVariables.level53Highscore = score;
			break;

		case 54:
			CloudVariables.level54Highscore = score;
			break;

		case 55:
			CloudVariables.level55Highscore = score;
			break;

		case 56:
			CloudVariables.level56Highscore = score;
			break;

		case 57:
			CloudVariables.level57Highscore = score;
			break;

		case 58:
			CloudVariables.level58Highscore = score;
			break;

		case 59:
			CloudVariables.level59Highscore = score;
			break;

		// Case 60 is the highest level handled here; supporting level 61 would need a case here
		// and a matching case in getLevelHighscore.
		case 60:
			CloudVariables.level60Highscore = score;
			break;

		}

		// Placed after the switch, this call runs on every call, including out-of-range level
		// numbers that changed nothing. It also runs after the assignment, so the field already
		// holds the new score when it is called.
		SaveLoad.binarySave();
	}


	/// <summary>
	/// Get your highscore for new scence.
	/// </summary>
	public static int getLevelHighscore(int levelNo){

		// Mirrors the case list in setLevelHighscore; each number must map to the same field in
		// both switches, or a saved score would be read back under a different level.
		switch (levelNo) {

		// For example, getLevelHighscore(3) after setLevelHighscore(3, 1200) matches case 3 and
		// returns 1200 from level3Highscore.
		case 1:
			// Each case returns directly, so no break is needed, and the default branch runs only
			// for numbers that match no case.
			return CloudVariables.level1Highscore;

		case 2:
			return CloudVariables.level2Highscore;

		case 3:
			return CloudVariables.level3Highscore;

		case 4:
			return CloudVariables.level4Highscore;

		case 5:
			return CloudVariables.level5Highscore;

		case 6:
			return CloudVariables.level6Highscore;

		case 7:
			return CloudVariables.level7Highscore;

		case 8:
			return CloudVariables.level8Highscore;

		case 9:
			return CloudVariables.level9Highscore;

		case 10:
			return CloudVariables.level10Highscore;

		case 11:
			return CloudVariables.level11Highscore;

		case 12:
			return CloudVariables.level12Highscore;

		case 13:
			return CloudVariables.level13Highscore;

		case 14:
			return CloudVariables.level14Highscore;

		case 15:
			return CloudVariables.level15Highscore;

		case 16:
			return CloudVariables.level16Highscore;

		case 17:
			return CloudVariables.level17Highscore;

		case 18:
			return CloudVariables.level18Highscore;

		case 19:
			return CloudVariables.level19Highscore;

		case 20:
			return CloudVariables.level20Highscore;

		case 21:
			return CloudVariables.level21Highscore;

		case 22:
			return CloudVariables.level22Highscore;

		case 23:
			return CloudVariables.level23Highscore;

		case 24:
			return CloudVariables.level24Highscore;

		case 25:
			return CloudVariables.level25Highscore;

		case 26:
			return CloudVariables.level26Highscore;

		case 27:
			return CloudVariables.level27Highscore;

		case 28:
			return CloudVariables.level28Highscore;

		case 29:
			return CloudVariables.level29Highscore;

		case 30:
			return CloudVariables.level30Highscore;

		case 31:
			return CloudVariables.level31Highscore;

		case 32:
			return CloudVariables.level32Highscore;

		case 33:
			return CloudVariables.level33Highscore;

		case 34:
			return CloudVariables.level34Highscore;

		case 35:
			return CloudVariables.level35Highscore;

		case 36:
			return CloudVariables.level36Highscore;

		case 37:
			return CloudVariables.level37Highscore;

		case 38:
			return CloudVariables.level38Highscore;

		case 39:
			return CloudVariables.level39Highscore;

		case 40:
			return CloudVariables.level40Highscore;

		case 41:
			return CloudVariables.level41Highscore;

		case 42:
			return CloudVariables.level42Highscore;

		case 43:
			return CloudVariables.level43Highscore;

		case 44:
			return CloudVariables.level44Highscore;

		case 45:
			return CloudVariables.level45Highscore;

		case 46:
			return CloudVariables.level46Highscore;

		case 47:
			return CloudVariables.level47Highscore;

		case 48:
			return CloudVariables.level48Highscore;

		case 49:
			return CloudVariables.level49Highscore;

		case 50:
			return CloudVariables.level50Highscore;

		case 51:
			return CloudVariables.level51Highscore;

		case 52:
			return CloudVariables.level52Highscore;

		case 53:
			return CloudVariables.level53Highscore;

		case 54:
			return CloudVariables.level54Highscore;

		case 55:
			return CloudVariables.level55Highscore;

		case 56:
			return CloudVariables.level56Highscore;

		case 57:
			return CloudVariables.level57Highscore;

		case 58:
			return CloudVariables.level58Highscore;

		case 59:
			return CloudVariables.level59Highscore;

		// Level 60 is the last mapped number; getLevelHighscore(61) skips past this case to the
		// default.
		case 60:
			return CloudVariables.level60Highscore;

		// Numbers outside 1–60 return 0, the same value a level with a stored 0 returns, so
		// callers cannot tell the two apart from the result alone.
		default:
			return 0;
		}
	}
}
