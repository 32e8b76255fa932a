// Stand-in for the game's Unity scene and its prefabs under Resources (engine assets): blank objects
// with the components, tags and references that the scripts look up.
using UnityEngine;
using UnityEngine.UI;
using CharacterInfoEditor;

public static class GameScene {
	// Empties the engine, registers the prefabs, then builds the scene and wakes it.
	public static void Load () {
		Engine.Reset ();
		UFE.openScreen = null;
		UFE.config = new UFEConfig { characters = new CharacterInfo [12] };
		for (int k = 0; k < 12; k++) {
			UFE.config.characters [k] = new CharacterInfo { characterName = "Fighter " + k };
			string path = "Players/" + k;
			// Unity's Resources.Load returns the asset itself, and Instantiate clones it. Here
			// each Load runs this function and builds a new model, and Instantiate adds that
			// object, so a destroyed fighter never comes back on the next Load.
			Resources.assets [path] = () => {
				GameObject model = new GameObject (path);
				model.AddComponent<Animator> ();
				Child (model, "mixamorig:HeadTop_End").transform.localPosition = new Vector3 (0, 1.8f, 0);
				return model;
			};
		}
		Resources.assets ["Players/Karatte"] = Resources.assets ["MC_Controller"] = () => new RuntimeAnimatorController ();
		Resources.assets ["SubMenus/VersusMenu"] = VersusMenu;
		Resources.assets ["SubMenus/WarmUpPlayersMenu"] = WarmUpPlayersMenu;

		GameObject camera = new GameObject ("Main Camera") { tag = "MainCamera" };
		camera.transform.localPosition = new Vector3 (0, 5, -30);
		Camera view = camera.AddComponent<Camera> ();
		view.fieldOfView = 20;
		view.nearClipPlane = 10;
		CutSceneCamera follow = camera.AddComponent<CutSceneCamera> ();
		follow.enabled = false;
		follow.offset = new Vector3 (0, 0.2f, 1.5f);
		GameObject ui = new GameObject ("UI") { tag = "UI" };
		ui.AddComponent<AdController> ();
		ui.AddComponent<AdManager> ();
		GameObject header = new GameObject ("Header") { tag = "Header" };
		header.AddComponent<HeaderMenuListener> ().coinsText = Child (header, "Coins").AddComponent<Text> ();
		GameObject bridge = new GameObject ("UFEBridge");
		bridge.AddComponent<UFEBridgeScript> ().HeaderMenu = header;
		Engine.Add (camera, new GameObject ("FightingArea") { tag = "FightingArea" }, new GameObject ("Position1") { tag = "Position1" },
			new GameObject ("Position2") { tag = "Position2" }, ui, header, bridge);
	}

	static GameObject VersusMenu () {
		GameObject menu = new GameObject ("VersusMenu") { tag = "VersusMenu" };
		VersusMenuListener versus = menu.AddComponent<VersusMenuListener> ();
		versus.player1Name = Child (menu, "Player1Name").AddComponent<Text> ();
		versus.player2Name = Child (menu, "Player2Name").AddComponent<Text> ();
		versus.instructionText = Child (menu, "Instruction").AddComponent<Text> ();
		versus.instruction = versus.instructionText.gameObject;
		versus.ownhealth = Child (menu, "OwnHealth").AddComponent<Slider> ();
		versus.enemyHealth = Child (menu, "EnemyHealth").AddComponent<Slider> ();
		versus.ownGauge = Child (menu, "OwnGauge").AddComponent<Slider> ();
		versus.enemyGauge = Child (menu, "EnemyGauge").AddComponent<Slider> ();
		return menu;
	}

	static GameObject WarmUpPlayersMenu () {
		GameObject menu = new GameObject ("WarmUpPlayersMenu") { tag = "WarmUpPlayersMenu" };
		WarmUpPlayersMenuListener warmUp = menu.AddComponent<WarmUpPlayersMenuListener> ();
		warmUp.player1Name = Child (Child (menu, "Player1Panel"), "Player1Name").AddComponent<Text> ();
		warmUp.player2Name = Child (Child (menu, "Player2Panel"), "Player2Name").AddComponent<Text> ();
		warmUp.FightingAreaPosition = warmUp.FightingAreaRotation = warmUp.PositionPlayer = warmUp.PositionEnemy = new Vector3 [3];
		return menu;
	}

	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}
}
