/*
 * Drives the versus screen through GameScene and checks what it shows and changes: opponents taken
 * from the map and knockout tables, coin purchases, the back button, and the timed warm-up that
 * ends in a fight or the story screen. Each test sets the game mode, then instantiates the
 * VersusMenu prefab, and advances time only through Engine.Frame in half-second steps. Every test
 * shares static engine, PlayerPrefs and UFE state, which is why parallel runs are disabled.
 */
using UnityEngine;
using Assets.Plugins.SmartLevelsMap.Scripts;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. Load clears the
	/// engine, PlayerPrefs and prefabs, but statics outside the engine, such as Player1run and
	/// requiredCoins, have to be reset here.
	/// </summary>
	public MenuTests () {
		GameScene.Load ();
		GameConstants.Player1run = false;
		CoinsAlertDialog.requiredCoins = 0;
	}

	/// <summary>
	/// Instantiate calls Awake at once through Engine.Add, and the tests read the menu with no
	/// frame played, so the mode is set first.
	/// </summary>
	static VersusMenuListener Open (GameMode mode) {
		UFE.gameMode = mode;
		return ((GameObject)Object.Instantiate (Resources.Load ("SubMenus/VersusMenu"))).GetComponent<VersusMenuListener> ();
	}

	/// <summary>
	/// Only active objects in the scene are searched, so null also results for objects that were
	/// deactivated.
	/// </summary>
	static GameObject Tagged (string tag) => GameObject.FindGameObjectWithTag (tag);

	static string Name (int character) => UFE.config.characters [character].characterName;

	static string CoinsText () => Tagged ("Header").GetComponent<HeaderMenuListener> ().coinsText.text;

	/// <summary>
	/// Whole half-second frames: Play (1) runs two and Play (14.5f) runs 29. Halves are exact in
	/// float, so the count does not drift.
	/// </summary>
	static void Play (float seconds) {
		for (float played = 0; played < seconds; played += 0.5f)
			Engine.Frame (0.5f);
	}

	[Fact]
	public void MapVersusScreenShowsTheLevelsEnemyAndTheSavedValues () {
		// An id minus 12 gives the model: 15 gives Players/3 for Player1 and 17 gives Players/5
		// for Player3, as asserted below.
		PlayerPrefs.SetInt ("CurrentPlayer", 15);
		PlayerPrefs.SetInt ("CurrentPlayer2", 17);
		GameConstants.setHealth (15, 2000);
		GameConstants.setStamina (15, 500);
		PlayerPrefsMapProgressManager.Episode = 3;
		GameConstants.MapLevelNo = 2;
		VersusMenuListener menu = Open (GameMode.MapMode);
		// Episode 3, level 2 reads row (3 - 1) * 11 + 2 - 1 = 23.
		string model = "Players/" + GameConstants.OpponentsPairs [23, 1];
		Assert.Equal (Name (GameConstants.OpponentsPairs [23, 0]), menu.player2Name.text);
		Assert.Equal ((model, model, "Players/3", "Players/5"), (Tagged ("Player2").name, Tagged ("Player4").name, Tagged ("Player1").name, Tagged ("Player3").name));
		// Own sliders show the saved value over its cap, 5000 for health and 2000 for power:
		// health 2000 gives 0.4 and stamina 500 gives 0.25.
		Assert.Equal ((1240 / 5000f, 2000 / 5000f, 500 / 2000f), (menu.enemyHealth.value, menu.ownhealth.value, menu.ownGauge.value));
	}

	/// <summary>
	/// With level 7, the row is (episode - 1) * 11 + 6: 6, 17 and 39.
	/// </summary>
	[Theory]
	[InlineData (1, 6)]
	[InlineData (2, 17)]
	[InlineData (4, 39)]
	public void EachMapEpisodeReadsItsOwnRow (int episode, int row) {
		PlayerPrefsMapProgressManager.Episode = episode;
		GameConstants.MapLevelNo = 7;
		Assert.Equal (Name (GameConstants.OpponentsPairs [row, 0]), Open (GameMode.MapMode).player2Name.text);
	}

	[Fact]
	public void KnockoutSlotGivesEnemyAndModelFromOneRowAndLifeByMatch () {
		// Slot 3 takes knockout row 2 for both the enemy's name and its model.
		UFEBridgeScript.instance.enemyIndex = 3;
		PlayerPrefs.SetInt ("KnockoutMatchNumber", 1);
		VersusMenuListener menu = Open (GameMode.KnockoutMode);
		Assert.Equal (Name (GameConstants.KnouckoutPairs [2, 0]), menu.player2Name.text);
		Assert.Equal ("Players/" + GameConstants.KnouckoutPairs [2, 1], Tagged ("Player4").name);
		Assert.Equal (1600 / 5000f, menu.enemyHealth.value);
	}

	[Fact]
	public void ChangeEnemyStepsThroughTheCharactersAndWraps () {
		// Stepping up from 11 wraps to 0, and two steps down from 0 give 11, then 10.
		UFEBridgeScript.instance.enemyIndex = UFEBridgeScript.instance.enemy2Index = 11;
		VersusMenuListener menu = Open (GameMode.VersusMode);
		Assert.Equal ("VERSUS MENU", menu.instructionText.text);
		menu.changeEnemyIndexUp ();
		Assert.Equal ((Name (0), "Players/0"), (menu.player2Name.text, Tagged ("Player2").name));
		menu.changeEnemyIndexDown ();
		menu.changeEnemyIndexDown ();
		Assert.Equal (Name (10), menu.player2Name.text);
	}

	[Fact]
	public void AddHealthBuysOneHundredForFiftyCoins () {
		GameConstants.updateCoins (120);
		VersusMenuListener menu = Open (GameMode.VersusMode);
		menu.addHealth ();
		// Spending 50 of 120 coins leaves 70, health rises from the default 1000 to 1100, and the
		// header text is refreshed to match.
		Assert.Equal ((70, 1100f, "70", 1100 / 5000f), (GameConstants.getCoins (), GameConstants.getHealth (12), CoinsText (), menu.ownhealth.value));
	}

	[Fact]
	public void AddPowerBuysTwentyForOneHundredCoins () {
		GameConstants.updateCoins (120);
		VersusMenuListener menu = Open (GameMode.VersusMode);
		menu.addPower ();
		Assert.Equal ((20, 1020f, "20", 1020 / 2000f), (GameConstants.getCoins (), GameConstants.getStamina (12), CoinsText (), menu.ownGauge.value));
	}

	[Fact]
	public void TooFewCoinsOpenTheDialogWithTheShortfall () {
		GameConstants.updateCoins (30);
		VersusMenuListener menu = Open (GameMode.VersusMode);
		menu.addHealth ();
		// requiredCoins holds the shortfall of the last failed purchase: 50 - 30 = 20, then 100 -
		// 30 = 70. No coins or health change.
		Assert.Equal (20, CoinsAlertDialog.requiredCoins);
		menu.addPower ();
		Assert.Equal ((70, 30, 1000f), (CoinsAlertDialog.requiredCoins, GameConstants.getCoins (), GameConstants.getHealth (12)));
	}

	[Fact]
	public void NothingIsBoughtAtTheCaps () {
		GameConstants.updateCoins (1000);
		// At 5000 health and 2000 stamina, neither purchase happens, and no shortfall is set even
		// with coins to spare.
		GameConstants.setHealth (12, 5000);
		GameConstants.setStamina (12, 2000);
		VersusMenuListener menu = Open (GameMode.VersusMode);
		menu.addHealth ();
		menu.addPower ();
		Assert.Equal ((1000, 0), (GameConstants.getCoins (), CoinsAlertDialog.requiredCoins));
	}

	[Theory]
	[InlineData (GameMode.VersusMode, UFEBridgeScript.MenuState.MAIN_MENU)]
	[InlineData (GameMode.KnockoutMode, UFEBridgeScript.MenuState.KNOCKOUT_MENU)]
	[InlineData (GameMode.MapMode, UFEBridgeScript.MenuState.MAP_MENU)]
	public void BackOpensTheModesScreenAndRemovesTheModels (GameMode mode, UFEBridgeScript.MenuState screen) {
		// Sets enemy slot, map level and episode all to 1, so each mode finds its opponent.
		UFEBridgeScript.instance.enemyIndex = GameConstants.MapLevelNo = PlayerPrefsMapProgressManager.Episode = 1;
		VersusMenuListener menu = Open (mode);
		Transform camera = Tagged ("MainCamera").transform;
		Vector3 initial = camera.position;
		// Moving the camera away checks that back restores the position the bridge saved on Awake.
		camera.position = new Vector3 (7, 7, 7);
		menu.backButtonClicked ();
		Assert.Equal ((screen, initial), (UFEBridgeScript.state, camera.position));
		foreach (string tag in new [] { "Player1", "Player2", "Player3", "Player4", "VersusMenu" })
			Assert.Null (Tagged (tag));
	}

	[Fact]
	public void NextMatchOpensTheWarmUpInPlaceOfTheVersusMenu () {
		Open (GameMode.VersusMode).nextMatchButtonClicked ();
		Assert.NotNull (Tagged ("WarmUpPlayersMenu"));
		Assert.NotNull (Tagged ("Player3"));
		Assert.Null (Tagged ("VersusMenu"));
	}

	[Fact]
	public void WarmUpFollowsEachSideThenStartsTheFight () {
		AdConstants.shouldBannerShowInMatch = 1;
		UFEBridgeScript.instance.enemyIndex = 5;
		Open (GameMode.VersusMode).nextMatchButtonClicked ();
		// Handles are taken before the warm-up deactivates fighters, after which Tagged would not
		// find them.
		GameObject player1 = Tagged ("Player1"), player2 = Tagged ("Player2"), player3 = Tagged ("Player3");
		Camera camera = Tagged ("MainCamera").GetComponent<Camera> ();
		CutSceneCamera follow = camera.GetComponent<CutSceneCamera> ();
		// Timeline: the camera follows player 1 first. By 15.5 s player 2 is hidden, and at 16 s
		// player 1 is hidden and player 2 is followed. The fight starts after 29.5 s and by 30 s.
		Play (1);
		Assert.Same (player1.transform.GetChild (0), follow.target);
		Assert.InRange (player1.GetComponent<Animator> ().GetFloat ("Blend"), 0, 4);
		Assert.InRange (player3.GetComponent<Animator> ().GetFloat ("Blend"), 5, 11);
		Play (14.5f);
		Assert.Equal (follow.target.position + follow.offset, camera.transform.position);
		Assert.False (player2.activeSelf);
		Play (0.5f);
		Assert.False (player1.activeSelf);
		Assert.Same (player2.transform.GetChild (0), follow.target);
		Play (13.5f);
		Assert.Null (UFE.openScreen);
		Play (0.5f);
		Assert.Equal (("Fight", UFE.config.characters [0], UFE.config.characters [5]), (UFE.openScreen, UFE.config.player1Character, UFE.config.player2Character));
		Assert.Equal ((true, AdConstants.States.OnPlaying), (Tagged ("UI").GetComponent<AdController> ().bannerHidden, AdConstants.currentState));
		// The scene's field of view and near plane, 20 and 10, are back in place, and following is
		// off.
		Assert.Equal ((20f, 10f, false), (camera.fieldOfView, camera.nearClipPlane, follow.enabled));
		// Reactivating players 1 and 3 makes the checks below prove that those two left the scene,
		// rather than being only hidden.
		player1.SetActive (true);
		player3.SetActive (true);
		foreach (string tag in new [] { "Player1", "Player2", "Player3", "Player4", "WarmUpPlayersMenu" })
			Assert.Null (Tagged (tag));
	}

	[Fact]
	public void StoryModeWarmUpEndsAtTheStoryScreenEvenWithoutTheAdObject () {
		AdConstants.shouldBannerShowInMatch = 1;
		// Removes the object carrying AdController and AdManager before the menu opens, so the
		// warm-up has to end without them.
		Object.Destroy (Tagged ("UI"));
		Open (GameMode.StoryMode).nextMatchButtonClicked ();
		Play (30);
		Assert.Equal ("StoryModeOpeningScreen", UFE.openScreen);
		Assert.Null (UFE.config.player2Character);
	}

	[Fact]
	public void RunFlagMovesItsPairForwardAtFourUnitsASecond () {
		Open (GameMode.VersusMode).nextMatchButtonClicked ();
		Play (1);
		Transform player1 = Tagged ("Player1").transform, player3 = Tagged ("Player3").transform;
		Vector3 start1 = player1.localPosition, start3 = player3.localPosition;
		// After one second of warm-up, half a second at four units a second moves both player 1
		// and player 3 by 2 along x, compared to three decimals.
		GameConstants.Player1run = true;
		Play (0.5f);
		Assert.Equal (start1.x + 2, player1.localPosition.x, 3);
		Assert.Equal (start3.x + 2, player3.localPosition.x, 3);
	}
}
