/*
 * Copies the saved coin count into the header's text on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderMenuListener : MonoBehaviour {
	public Text coinsText;

	public void updateCoins () {
		coinsText.text = GameConstants.getCoins ().ToString ();
	}
}
