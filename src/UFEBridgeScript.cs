/*
 * Joins the menus to the fighting engine through static state. Awake records the bridge as
 * instance and saves the camera's starting position. Fighters are swapped in and out by tag, and
 * the chosen opponent steps around the character list. Each screen change sets state first, then
 * puts the camera back and instantiates that screen's prefab.
 */
using UnityEngine;

/// <summary>
/// Joins the menus to the fighting engine: holds the chosen enemy, puts both fighters in the scene,
/// starts the fight and opens the mode screens.
/// </summary>
public class UFEBridgeScript : MonoBehaviour {
	public enum MenuState { MAIN_MENU, KNOCKOUT_MENU, MAP_MENU, VERSUS_MENU, FIGHT }

	public static UFEBridgeScript instance;
	public static MenuState state;
	public GameObject HeaderMenu;
	public int enemyIndex, enemy2Index;
	public string enemyName;
	Vector3 cameraPosition;

	void Awake () {
		instance = this;
		// Saved once here so that every openScreen call can put the camera back, however it has
		// been moved since.
		cameraPosition = GameObject.FindGameObjectWithTag ("MainCamera").transform.position;
	}

	public void setCameraToInitialPosition () {
		GameObject.FindGameObjectWithTag ("MainCamera").transform.position = cameraPosition;
	}

	public void selectMyPlayer () {
		int player = GameConstants.getCurrentPlayer () - 12;
		UFE.config.player1Character = UFE.config.characters [player];
		putInScene (player, "Player1");
	}

	public void InstantiateEnemy () {
		enemyName = UFE.config.characters [enemyIndex].characterName;
		// The name comes from enemyIndex and the model from enemy2Index, so the two can differ
		// until stepEnemy sets them equal.
		putInScene (enemy2Index, "Player2");
	}

	void putInScene (int model, string tag) {
		// Any fighter already holding this tag is removed first, so each tag names one fighter.
		Destroy (GameObject.FindGameObjectWithTag (tag));
		GameObject fighter = (GameObject)Instantiate (Resources.Load ("Players/" + model));
		fighter.tag = tag;
	}

	public void enemyChangeIndexUp () {
		stepEnemy (1);
	}

	public void enemyChangeIndexDown () {
		stepEnemy (-1);
	}

	void stepEnemy (int step) {
		int count = UFE.config.characters.Length;
		// Adding count keeps the sum non-negative before the modulo: with 12 characters, 11 up
		// gives 0 and 0 down gives (0 - 1 + 12) % 12 = 11.
		enemyIndex = (enemyIndex + step + count) % count;
		enemy2Index = enemyIndex;
		InstantiateEnemy ();
	}

	public void selectEnemy () {
		UFE.config.player2Character = UFE.config.characters [enemyIndex];
	}

	public void fightMenuCalled () {
		state = MenuState.FIGHT;
		UFE.StartFight ();
	}

	public void mainMenuCalled () {
		openScreen (MenuState.MAIN_MENU, "SubMenus/MainMenu");
	}

	public void GoToKnockoutModeScreen () {
		openScreen (MenuState.KNOCKOUT_MENU, "SubMenus/KnockoutMenu");
	}

	public void GoToMapModeScreen () {
		openScreen (MenuState.MAP_MENU, "SubMenus/MapMenu");
	}

	void openScreen (MenuState screen, string prefab) {
		state = screen;
		setCameraToInitialPosition ();
		Instantiate (Resources.Load (prefab));
	}
}
