/*
 * Reads the saved knockout match number, or zero when none is saved.
 */
using UnityEngine;

public class UFEGameConstants {
	public static int getKnockoutMatchNumber () {
		return PlayerPrefs.GetInt ("KnockoutMatchNumber", 0);
	}
}
