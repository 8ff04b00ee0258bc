/*
 * Maps game achievement numbers to Steam achievement IDs and unlocks them through Steamworks,
 * doing nothing when Steam is not initialized or the achievement is already set. The static money,
 * combo and points thresholds are read by other classes; EndGamePanel compares the player's money
 * against the money ones. TestSteamAchivment writes the unlock status into the shared unlockTest
 * field and GetSteamAchievementStatus returns it, so the two run back to back.
 */
using UnityEngine;

public class AchievmentsController : MonoBehaviour {

	public static int firstMoneyValue = 5000; //денег на первый бриллиант
	public static int secondMoneyValue = 10000; //денег на второй бриллиант
	public static int thirdMoneyValue = 50000; //денег на третий бриллиант

	public static int firstComboValue = 5; //комбо на первый бриллиант
	public static int secondComboValue = 10; //комбо на второй бриллиант
	public static int thirdComboValue = 15; //комбо на третий бриллиант

	public static int firstPointsValue = 1000; //очки на первый бриллиант
	public static int secondPointsValue = 10000; //очки на второй бриллиант
	public static int thirdPointsValue = 50000; //очики на третий бриллиант

	/// <summary>
	/// Out target for GetAchievement; holds the status of the last queried achievement.
	/// </summary>
	private static bool unlockTest;


	//--------------------------Steam Achievments-----------------
	public static void UnlockAchievments (int _id) {
		// Ids outside 0 to 14 match no case and unlock nothing; callers here pass 1, 2, 6, 7 and
		// 12 to 14.
		switch (_id) {
			case 0:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_1");
				break;
			case 1:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_2");
				break;
			case 2:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_3");
				break;
			case 3:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_4");
				break;
			case 4:
				UnlockAchievement (string.Empty);
				break;
			case 5:
				UnlockAchievement (string.Empty);
				break;
			case 6:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_7");
				break;
			case 7:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_8");
				break;
			case 8:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_9");
				break;
			case 9:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_10");
				break;
			case 10:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_11");
				break;
			case 11:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_12");
				break;
			case 12:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_13");
				break;
			case 13:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_14");
				break;
			case 14:
				UnlockAchievement ("NEW_ACHIEVEMENT_1_15");
				break;
		}
	}










	static void UnlockAchievement (string steamID) {

		if (!SteamManager.Initialized)
			return; // не соединены со Стимом

		// Sets and stores only when Steam reports the achievement as not yet achieved, so repeated
		// unlocks after every race do not store stats again.
		if (GetSteamAchievementStatus (steamID) == false) {
			Steamworks.SteamUserStats.SetAchievement (steamID);
			// StoreStats sends the change to Steam; SetAchievement by itself only changes the
			// local state.
			Steamworks.SteamUserStats.StoreStats ();
		}
	}

	static bool GetSteamAchievementStatus (string steamID) {
		TestSteamAchivment (steamID);
		return unlockTest;
	}


	static void TestSteamAchivment (string steamID) {
		Steamworks.SteamUserStats.GetAchievement (steamID, out unlockTest);
	}

}
