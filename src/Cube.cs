using UnityEngine;

/// <summary>
/// Adds one degree per frame to y and z, and keeps spinning while paused.
/// </summary>
public class Cube : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        Vector3 angles = transform.localEulerAngles;
        angles.y += 1f;
        angles.z += 1;
        transform.localEulerAngles = angles;
	}
}
