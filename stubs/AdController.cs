// Stand-in for the ad service's banner controller: it logs, and records that the banner is hidden.
using UnityEngine;

public class AdController : MonoBehaviour {
	public bool bannerHidden;

	public void HideBannerAd () {
		bannerHidden = true;
		Debug.Log ("Ad banner hidden");
	}
}
