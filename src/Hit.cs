/*
 * When a collision's relative velocity on the y axis exceeds 6, this object is destroyed.
 * DestroyedObject is spawned at the same pose first if it is assigned.
 */
using UnityEngine;

public class Hit : MonoBehaviour {
	public GameObject DestroyedObject;

	void OnCollisionEnter(Collision collision) {

		if(collision.relativeVelocity.y > 6 )
			DestroyIt();
			
		}



	void DestroyIt()
	{
	if (DestroyedObject)
		Instantiate (DestroyedObject, transform.position, transform.rotation);
		// This line sits outside the if, so the object is destroyed whether or not DestroyedObject
		// is set.
		Destroy (this.gameObject);
	}

}
