using UnityEngine;

/// <summary>
/// Tells the player how many coins a purchase lacks.
/// </summary>
public class CoinsAlertDialog : MonoBehaviour {
	public static int requiredCoins;
}
