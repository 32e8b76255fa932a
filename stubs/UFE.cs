// Stand-in for the fighting engine UFE: the game mode, the characters, and the fight and story
// screens, which log and record which one is open.
using UnityEngine;
using CharacterInfoEditor;

namespace CharacterInfoEditor {
	public class CharacterInfo {
		public string characterName;
		public float lifePoints = 1000, maxGaugePoints = 1000;
	}
}

public enum GameMode { VersusMode, StoryMode, KnockoutMode, MapMode }

public class UFEConfig {
	public CharacterInfo player1Character, player2Character;
	public CharacterInfo[] characters;
}

public static class UFE {
	public static GameMode gameMode;
	public static UFEConfig config;
	public static string openScreen;

	public static void StartStoryModeOpeningScreen () {
		Open ("StoryModeOpeningScreen");
	}

	public static void StartFight () {
		Open ("Fight");
		Debug.Log (config.player1Character.characterName + " against " + config.player2Character.characterName);
	}

	static void Open (string screen) {
		openScreen = screen;
		Debug.Log ("UFE opens " + screen);
	}
}
