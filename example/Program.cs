// Plays Unity's part: loads the scene, sets what the earlier screens would leave, opens the versus
// screen in the given game mode and presses the buttons named after it: dotnet run -- MODE BUTTON...
using System;
using UnityEngine;
using Assets.Plugins.SmartLevelsMap.Scripts;

GameScene.Load ();
GameConstants.updateCoins (120);
PlayerPrefsMapProgressManager.Episode = 3;
GameConstants.MapLevelNo = 2;
UFEBridgeScript.instance.enemyIndex = 3;
UFEBridgeScript.instance.enemy2Index = 3;
PlayerPrefs.SetInt ("KnockoutMatchNumber", 1);
Console.WriteLine ("Coin shop left 120 coins; map screen left episode 3, level 2; knockout screen left slot 3 of match 1 (in VersusMode: enemy 3)");
UFE.gameMode = Enum.Parse<GameMode> (args [0]);
var menu = ((GameObject)UnityEngine.Object.Instantiate (Resources.Load ("SubMenus/VersusMenu"))).GetComponent<VersusMenuListener> ();
Show ("Opened");
foreach (string button in args [1..]) {
	CoinsAlertDialog.requiredCoins = 0;
	typeof (VersusMenuListener).GetMethod (button).Invoke (menu, null);
	Show (button);
	if (button == "nextMatchButtonClicked") {
		while (UFE.openScreen == null)
			Engine.Frame (0.1f);
		Console.WriteLine ($"UFE screen: {UFE.openScreen}; screen {UFEBridgeScript.state}");
	}
}

void Show (string step) {
	Console.WriteLine ($"{step}: {menu.player1Name.text} against {menu.player2Name.text}; health {menu.ownhealth.value} / {menu.enemyHealth.value}, power {menu.ownGauge.value} / {menu.enemyGauge.value}; coins {GameConstants.getCoins ()}"
		+ (CoinsAlertDialog.requiredCoins != 0 ? $"; coins dialog: {CoinsAlertDialog.requiredCoins} more needed" : "") + $"; screen {UFEBridgeScript.state}");
}
