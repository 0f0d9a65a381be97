/*
 * When clicked, pushes the Rigidbody opposite its forward axis and turns gravity on.
 */
using UnityEngine;

public class Force : MonoBehaviour {

	void OnMouseDown () {
		GetComponent<Rigidbody> ().AddForce (-transform.forward * 600);
		GetComponent<Rigidbody> ().useGravity = true;
	}


}
