using UnityEngine;

public class autoResetOutOfScreen : MonoBehaviour
{
	private float margin = 0.1f;

	// Update is called once per frame
	void Update ()
	{
		// Once the object is further than the margin outside the main camera's view, the current
		// stage loads again.
		Vector3 pos = Camera.main.WorldToViewportPoint (transform.position);
		if (pos.x < -margin || pos.x > 1 + margin || pos.y < -margin || pos.y > 1 + margin) {
			Application.LoadLevel (Application.loadedLevel);
		}
	}
}
