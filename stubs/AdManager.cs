// Stand-in for the ad service's manager: it logs the state that the game sets.
using UnityEngine;

public class AdManager : MonoBehaviour {
	public void ChangeState () {
		Debug.Log ("Ad state " + AdConstants.currentState);
	}
}
