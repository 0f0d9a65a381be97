/*
 * Follows the cat only in stages that contain a Widener object, and only until DisableCameraWork
 * is received. Normally the camera sits 1.5 units right of and 2 above the cat, at z -10. With
 * pauseX set, it holds its x and follows only y until the cat nears the left edge of the view.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
	public GameObject player;
	public bool pauseX;
	public bool pauseY;
	float cameraWorkX = 1.5f;
	private bool isLocked = false;

	bool isCameraWorking = true;

	private void PauseX(){
		pauseX = true;
	}

	public void UnPauseX(){
		pauseX = false;
	}

	public void DisableCameraWork(){
		isCameraWorking = false;
	}

	void Update ()
	{
		Vector3 playerPos = Camera.main.WorldToViewportPoint (GameObject.Find ("cu_cat(Clone)").transform.position);

		if (GameObject.Find ("Widener") != null) {
						if (isCameraWorking) {
								if (!pauseX) {
										transform.position = new Vector3 (GameObject.Find ("cu_cat(Clone)").transform.position.x + cameraWorkX, 
																		GameObject.Find ("cu_cat(Clone)").transform.position.y + 2, 
																		-10);
								}

								if (pauseX) {
										//playerのXviewportが0.3以下 カメラの
										if (playerPos.x < 0.3f) {

												// Once the cat falls below 30% of the viewport
												// width, the camera recentres on the cat's x without
												// the 1.5 offset and resumes full following.
												pauseX = false;
												transform.position = new Vector3 (GameObject.Find ("cu_cat(Clone)").transform.position.x, 
																		GameObject.Find ("cu_cat(Clone)").transform.position.y + 2, 
																		-10);
										} else {//Ｙのみ追随
												transform.position = new Vector3 (gameObject.transform.position.x, 
																		GameObject.Find ("cu_cat(Clone)").transform.position.y + 2, 
																		-10);
										}
								}
								
		}
		}
	}
}
