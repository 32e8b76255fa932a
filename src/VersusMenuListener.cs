/*
 * Sets up the versus screen before a match. On Awake it picks the opponent pair from a
 * mode-specific table, clears and reselects both characters through UFEBridgeScript, and spawns
 * two idle display models tagged Player3 and Player4. It then fills the name labels and the health
 * and gauge sliders. Map and Knockout modes also overwrite the enemy character's lifePoints from
 * the level or match number. The public methods are UI handlers: back tears down the tagged models
 * and this menu, next opens the warm-up menu, and the add buttons trade coins for health or gauge
 * points saved through GameConstants.
 */
using UnityEngine;
using System;
using CharacterInfoEditor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.Plugins.SmartLevelsMap.Scripts;


public class VersusMenuListener : MonoBehaviour {

	public Text player1Name, player2Name;
	public GameObject  instruction;
	public Text instructionText;
	/// <summary>
	/// Player one's character as it stands after selectMyPlayer; addHealth and addPower read it to
	/// refresh their sliders.
	/// </summary>
	public CharacterInfoEditor.CharacterInfo myInfo;
	/// <summary>
	/// Sliders show lifePoints as a share of 5000 and gauge points as a share of 2000, the same
	/// caps the add buttons check.
	/// </summary>
	public Slider ownhealth,enemyHealth,ownGauge,enemyGauge;
	void Awake()
	{
		player1Name.text = GameConstants.getTempPlayerName ();
		UFEBridgeScript.instance.setCameraToInitialPosition();
		UFEBridgeScript.state = UFEBridgeScript.MenuState.VERSUS_MENU;
		if (UFE.gameMode == GameMode.KnockoutMode) {
			// On entry enemyIndex holds the knockout slot; it is then replaced by the first column
			// of that row, and enemy2Index takes the second.
			int slot = UFEBridgeScript.instance.enemyIndex;
			Debug.Log ("////............"+slot);
			// KnockoutPairs rows are 1-based.
			UFEBridgeScript.instance.enemyIndex = GameConstants.KnouckoutPairs [slot -1 , 0];
			UFEBridgeScript.instance.enemy2Index = GameConstants.KnouckoutPairs [slot -1 , 1];
			Debug.Log ("..............."+UFEBridgeScript.instance.enemyIndex + UFEBridgeScript.instance.enemyIndex + UFEBridgeScript.instance.enemy2Index + ".....");
		} else if (UFE.gameMode == GameMode.MapMode) {
			// Each episode after the first adds 11 to MapLevelNo to form the table row; episode 3,
			// level 4 gives Player1index 26 and reads row 25. Other episode values use MapLevelNo
			// unchanged.
			if (PlayerPrefsMapProgressManager.Episode == 2 ) {
				
				GameConstants.Player1index = GameConstants.MapLevelNo + 11;
				UFEBridgeScript.instance.enemyIndex = GameConstants.OpponentsPairs [GameConstants.Player1index -1 , 0];
				UFEBridgeScript.instance.enemy2Index = GameConstants.OpponentsPairs [GameConstants.Player1index -1 , 1];
				}
			else if(PlayerPrefsMapProgressManager.Episode == 3)
			{
				GameConstants.Player1index = GameConstants.MapLevelNo + 22;
				UFEBridgeScript.instance.enemyIndex = GameConstants.OpponentsPairs [GameConstants.Player1index -1 , 0];
				UFEBridgeScript.instance.enemy2Index = GameConstants.OpponentsPairs [GameConstants.Player1index -1 , 1];
			}
			else if(PlayerPrefsMapProgressManager.Episode == 4)
			{
				GameConstants.Player1index = GameConstants.MapLevelNo + 33;
				UFEBridgeScript.instance.enemyIndex = GameConstants.OpponentsPairs [GameConstants.Player1index -1 , 0];
				UFEBridgeScript.instance.enemy2Index = GameConstants.OpponentsPairs [GameConstants.Player1index -1 , 1];
			}
			else {
				GameConstants.Player1index = GameConstants.MapLevelNo;
				UFEBridgeScript.instance.enemyIndex = GameConstants.OpponentsPairs [GameConstants.Player1index -1 , 0];
				UFEBridgeScript.instance.enemy2Index = GameConstants.OpponentsPairs [GameConstants.Player1index -1 , 1];
			}
		}
		UFE.config.player1Character = null;
		UFE.config.player2Character = null;
		UFEBridgeScript.instance.selectMyPlayer ();


		// The enemy label reads enemyName as it stands after InstantiateEnemy.
		UFEBridgeScript.instance.InstantiateEnemy(); 
		player2Name.text = UFEBridgeScript.instance.enemyName;
		// The display prefab name is getCurrentPlayer2 minus 12; a value of 15 loads "Players/3".
		int currentIndex1 = GameConstants.getCurrentPlayer2() - 12;
		
		GameObject myPLayer = (GameObject)Instantiate (Resources.Load ("Players/" + currentIndex1));
		myPLayer.transform.localRotation = Quaternion.Euler (0, 130, 0);
		myPLayer.transform.localScale = new Vector3 (2.5f, 2.5f, 2.5f);
		// These tags let backButtonClicked and the warm-up menu find the display models later.
		myPLayer.tag = "Player3";
		Animator anim = myPLayer.GetComponent<Animator>();
		// Both models share the Karatte controller, so it must contain the "Idle" state played
		// below.
		anim.runtimeAnimatorController = Resources.Load("Players/Karatte") as RuntimeAnimatorController;
		myPLayer.transform.localRotation = Quaternion.Euler (0, 130, 0);
		myPLayer.transform.localPosition = new Vector3(-3.08f,3.39f,0.26f);
		iTween.MoveTo (myPLayer, iTween.Hash ("x", -3.08f, "time", 1f));
		anim.Play("Idle");
		// Unlike the player model, the enemy prefab is named directly by enemy2Index, with no
		// offset.
		GameObject EnemyPLayer = (GameObject)Instantiate (Resources.Load ("Players/" + UFEBridgeScript.instance.enemy2Index));
		EnemyPLayer.transform.localRotation = Quaternion.Euler (0, -140, 0);
		EnemyPLayer.transform.localScale = new Vector3 (2.5f, 2.5f, 2.5f);
		EnemyPLayer.tag = "Player4";
		Animator anim1 = EnemyPLayer.GetComponent<Animator>();
		anim1.runtimeAnimatorController = Resources.Load("Players/Karatte") as RuntimeAnimatorController;
		EnemyPLayer.transform.localRotation = Quaternion.Euler (0, -130, 0);
		EnemyPLayer.transform.localPosition = new Vector3(3.14f,3.03f,0.16f);
		iTween.MoveTo (EnemyPLayer, iTween.Hash ("x", 3.14f, "time", 1f));
		anim1.Play("Idle");

		// Health and stamina saved for the current player replace the character's values each time
		// the screen opens, so earlier purchases carry over.
		UFE.config.player1Character.lifePoints = GameConstants.getHealth(GameConstants.getCurrentPlayer());
		UFE.config.player1Character.maxGaugePoints = GameConstants.getStamina (GameConstants.getCurrentPlayer ());


		// Only modes other than Knockout and Map set the header text.
		switch (UFE.gameMode) {
		case GameMode.KnockoutMode:
			break;
		case GameMode.MapMode:
			break;
		default:
			instructionText.text = "VERSUS MENU";
			break;
		}
			myInfo = UFE.config.player1Character;
			UFE.config.player1Character = myInfo;
			ownhealth.value = myInfo.lifePoints/5000;
		ownGauge.value = myInfo.maxGaugePoints/2000;
				
		if (UFE.gameMode == GameMode.MapMode) {
			// Map-mode enemy life grows by 120 per level (level 5 gives 1600); knockout adds 300
			// per match (match 0 gives 1300). Both are written into the character entry in
			// UFE.config.
			UFE.config.characters [UFEBridgeScript.instance.enemyIndex].lifePoints = 1000 + 120 * GameConstants.MapLevelNo;
		} else if (UFE.gameMode == GameMode.KnockoutMode)
		{
			UFE.config.characters [UFEBridgeScript.instance.enemyIndex].lifePoints = 1000 + 300 * (UFEGameConstants.getKnockoutMatchNumber() + 1);
		}

		// In modes other than Map and Knockout, the enemy sliders show the character's stored
		// values unchanged.
		enemyHealth.value = UFE.config.characters [UFEBridgeScript.instance.enemyIndex].lifePoints/5000;
		enemyGauge.value = UFE.config.characters [UFEBridgeScript.instance.enemyIndex].maxGaugePoints/2000;
	}
	
	/// <summary>
	/// Each of the three modes goes to its own screen and then destroys all four tagged models; any
	/// other mode only destroys this menu.
	/// </summary>
	public void backButtonClicked(){
		Debug.Log ("/////////////////////backButtonClicked");
		if (UFE.gameMode == GameMode.VersusMode) {
			UFEBridgeScript.instance.mainMenuCalled ();
			Destroy(GameObject.FindGameObjectWithTag ("Player1"));
			Destroy (GameObject.FindGameObjectWithTag ("Player2"));
			Destroy (GameObject.FindGameObjectWithTag ("Player3"));
			Destroy (GameObject.FindGameObjectWithTag ("Player4"));
		} else if (UFE.gameMode == GameMode.KnockoutMode) {
			UFEBridgeScript.instance.GoToKnockoutModeScreen ();
			Destroy(GameObject.FindGameObjectWithTag ("Player1"));
			Destroy (GameObject.FindGameObjectWithTag ("Player2"));
			Destroy (GameObject.FindGameObjectWithTag ("Player3"));
			Destroy (GameObject.FindGameObjectWithTag ("Player4"));
		}else if (UFE.gameMode == GameMode.MapMode) {
			UFEBridgeScript.instance.GoToMapModeScreen ();
			Destroy(GameObject.FindGameObjectWithTag ("Player1"));
			Destroy (GameObject.FindGameObjectWithTag ("Player2"));
			Destroy (GameObject.FindGameObjectWithTag ("Player3"));
			Destroy (GameObject.FindGameObjectWithTag ("Player4"));
		}
		// Removes the whole hierarchy this listener sits in, not just its own object.
		Destroy(transform.root.gameObject);
	}

	/// <summary>
	/// The Player3 and Player4 models are left alive so the warm-up menu can find them by tag.
	/// </summary>
	public void nextMatchButtonClicked(){
		Instantiate (Resources.Load ("SubMenus/WarmUpPlayersMenu"));
		Destroy(transform.root.gameObject);
	}
	public void changeEnemyIndexUp()
	{
		// The name label is refreshed after the bridge changes the enemy, so it tracks the new
		// selection.
		UFEBridgeScript.instance.enemyChangeIndexUp ();
		player2Name.text = UFEBridgeScript.instance.enemyName;
	}
	public void changeEnemyIndexDown()
	{
		UFEBridgeScript.instance.enemyChangeIndexDown ();
		player2Name.text = UFEBridgeScript.instance.enemyName;
	}
	void randomEnemyCountry(){
		// With int arguments, Random.Range excludes the upper bound, so count lies from 1 to
		// Length-1.
		int count = UnityEngine.Random.Range (1, ControllerScript.getArrayOfTeams ().Length);

	}
	/// <summary>
	/// Acts only while the slider is below full. Each purchase costs 50 coins and adds 100 life
	/// points; the 5000 cap is checked before the addition.
	/// </summary>
	public void addHealth(){
		if (ownhealth.value < 1 ) {
			
			// The dialog branch is taken both when coins are short and when lifePoints has already
			// reached 5000.
			if (GameConstants.getCoins () >= 50 &&  UFE.config.player1Character.lifePoints < 5000) {
				UFE.config.player1Character.lifePoints += 100;
				GameConstants.setHealth (GameConstants.getCurrentPlayer (), UFE.config.player1Character.lifePoints);
				GameConstants.updateCoins (GameConstants.getCoins () - 50);
				// Expects an object tagged Header carrying HeaderMenuListener to redraw the coin
				// count.
				GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
				ownhealth.value = myInfo.lifePoints / 5000;

			} else {
				Instantiate (Resources.Load ("SubMenus/CoinsAlertDialog"));
				// Shortfall shown to the player; with 30 coins it is 20.
				CoinsAlertDialog.requiredCoins = 50 - GameConstants.getCoins();
			}
		}
	}
	/// <summary>
	/// Same flow as addHealth: 100 coins buy 20 gauge points, with a cap of 2000.
	/// </summary>
	public void addPower(){
		if (ownGauge.value < 1 ) {
			if (GameConstants.getCoins () >= 100 && UFE.config.player1Character.maxGaugePoints < 2000) {
				UFE.config.player1Character.maxGaugePoints += 20;
				GameConstants.setStamina (GameConstants.getCurrentPlayer (), UFE.config.player1Character.maxGaugePoints);
				GameConstants.updateCoins (GameConstants.getCoins () - 100);
				GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
				ownGauge.value = myInfo.maxGaugePoints / 2000;
			} else {
				Instantiate (Resources.Load ("SubMenus/CoinsAlertDialog"));	
				CoinsAlertDialog.requiredCoins = 100 - GameConstants.getCoins();
			}
		}
	}
}
