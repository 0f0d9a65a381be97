using UnityEngine;

public class BigClock : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	void OnCollisionEnter(){

		// The object stays fixed in place until its first collision, and after that it falls under
		// gravity.
		gameObject.GetComponent<Rigidbody>().useGravity = true;

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
