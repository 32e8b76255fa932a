// Stand-in for the iTween animation plug-in: MoveTo puts the object at the end x at once, the only
// axis that the game moves.
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Vector3 position = target.transform.position;
		position.x = (float)args ["x"];
		target.transform.position = position;
	}
}
