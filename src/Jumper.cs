/*
 * Pushes its rigidbody upward with a force of 500 every two seconds, from a coroutine started in
 * Start.
 */
using UnityEngine;
using System.Collections;

public class Jumper : MonoBehaviour
{


	// Use this for initialization
	void Start ()
	{
		StartCoroutine ("JumpCoroutine");
	
	}

	void Update ()
	{
	
	}

	IEnumerator JumpCoroutine(){
		while(true){
		GetComponent<Rigidbody> ().AddForce (Vector3.up * 500);
		yield return new WaitForSeconds(2);
		}
	
	}



}
