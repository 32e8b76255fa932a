using UnityEngine;

/// <summary>
/// While enabled, keeps the camera at the target's position plus the offset set in the scene.
/// </summary>
public class CutSceneCamera : MonoBehaviour {
	public Transform target;
	public Vector3 offset;

	void Update () {
		transform.position = target.position + offset;
	}
}
