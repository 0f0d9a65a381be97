using UnityEngine;

public class Elevator : MonoBehaviour
{
	bool isElevated = false;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		RaycastHit hit;
		bool touched = Physics.Raycast (transform.position, Vector3.up, out hit, 1);
		// The flag makes the elevator rise only once, by 6 units, the first time something is
		// within 1 unit above it.
		if (touched && !isElevated) {
			isElevated = true;
			Elevate (6);
		}
	}

	void Elevate(float degree){
		iTween.MoveBy (gameObject, iTween.Hash(

			"y", degree,
			"time",2f
			));
	}
}
