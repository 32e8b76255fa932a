using UnityEngine;

/// <summary>
/// Values that the menus share: the player's data saved on PlayerPrefs, the map and cutscene state,
/// and the opponent tables. A table row is {enemy's index in UFE.config.characters, number of its
/// model under Resources Players/}. Player ids start at 12: id - 12 is the character and its model.
/// </summary>
public class GameConstants {
	public static int MapLevelNo, Player1index;
	public static bool PLayer1True, PlayerSwitch, PLayer1Back, Enemy1True, EnemySwitch, SwitchCheck, ExceptPlayerSwitch;
	public static bool Player1run, Player2run;

	// Four episodes of eleven levels; each episode meets the fighters in another order.
	public static int[,] OpponentsPairs = {
		{1, 1}, {2, 2}, {3, 3}, {4, 4}, {5, 5}, {6, 6}, {7, 7}, {8, 8}, {9, 9}, {10, 10}, {11, 11},
		{2, 2}, {3, 3}, {4, 4}, {5, 5}, {6, 6}, {7, 7}, {8, 8}, {9, 9}, {10, 10}, {11, 11}, {1, 1},
		{3, 3}, {4, 4}, {5, 5}, {6, 6}, {7, 7}, {8, 8}, {9, 9}, {10, 10}, {11, 11}, {1, 1}, {2, 2},
		{4, 4}, {5, 5}, {6, 6}, {7, 7}, {8, 8}, {9, 9}, {10, 10}, {11, 11}, {1, 1}, {2, 2}, {3, 3}
	};
	public static int[,] KnouckoutPairs = { {5, 5}, {9, 9}, {2, 2}, {11, 11}, {7, 7}, {3, 3}, {10, 10}, {6, 6} };

	public static string getTempPlayerName () {
		return PlayerPrefs.GetString ("TempPlayerName", "Player");
	}

	public static int getCurrentPlayer () {
		return PlayerPrefs.GetInt ("CurrentPlayer", 12);
	}

	public static int getCurrentPlayer2 () {
		return PlayerPrefs.GetInt ("CurrentPlayer2", 12);
	}

	public static float getHealth (int player) {
		return PlayerPrefs.GetFloat ("Health" + player, 1000);
	}

	public static void setHealth (int player, float health) {
		PlayerPrefs.SetFloat ("Health" + player, health);
	}

	public static float getStamina (int player) {
		return PlayerPrefs.GetFloat ("Stamina" + player, 1000);
	}

	public static void setStamina (int player, float stamina) {
		PlayerPrefs.SetFloat ("Stamina" + player, stamina);
	}

	public static int getCoins () {
		return PlayerPrefs.GetInt ("Coins", 0);
	}

	public static void updateCoins (int coins) {
		PlayerPrefs.SetInt ("Coins", coins);
	}
}
