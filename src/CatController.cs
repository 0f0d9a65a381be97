/*
 * Drives the player cat. Each frame it caps speed, decides whether a shot is allowed, plays
 * landing animations and carries a picked-up key above its head. GameController sends Jump with
 * the release point, and Jump turns it into an impulse scaled by power. Triggers handle the key,
 * the keyhole door and the rocket item. Touching a goal runs StageClear, which locks input and the
 * retry buttons, has the count-down canvas save the score, records progress and shows the clear
 * canvas and ads. It also sets isZoomUpReady, so Update starts ZoomIn once the cat has come to
 * rest.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CatController : MonoBehaviour
{
	/// <summary>
	/// Impulse multiplier for Jump; the rocket item and EnableHalo each double it again, e.g. 75
	/// becomes 150, then 300.
	/// </summary>
	private float power = 75;
	private float shotableLimitVelocity = 0.1f;
	private bool isShotable;
	private bool isGotKey;
	public Canvas canvas;
	public GameObject StageClearText;
	public GameObject Burst;
	public GameObject Dust;
	
	private Behaviour halo;
	private bool isKeyUsed = false;
	private bool isStageClearAnimationOn = true;
	
	private int score;
	
	public GameObject NendLargeBanner;
	public GameObject NendIcon_OnPlay;

	public GameObject kamifubuki;

	private bool isZoomUpReady = false;

	private float maxVelocity = 30f;
	private float maxSqrVelocity;

	void Start ()
	{
		// The squared cap lets Update compare against sqrMagnitude instead of taking a square root
		// each frame.
		maxSqrVelocity = maxVelocity * maxVelocity;

		halo = (Behaviour)gameObject.GetComponent("Halo");
		halo.enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
		// Clamps speed to maxVelocity while keeping direction, e.g. a velocity of (30, 40, 0) with
		// length 50 becomes (18, 24, 0).
		if (GetComponent<Rigidbody> ().velocity.sqrMagnitude > maxSqrVelocity) {
			GetComponent<Rigidbody> ().velocity = GetComponent<Rigidbody> ().velocity.normalized * maxVelocity;
		}
		//Shotable
		if (IsShotable ()) {
			// The grounded trigger is set on every frame the shot check passes, not only on the
			// frame of landing.
			isShotable = true;
			GetComponent<Animator> ().SetTrigger ("isGrounded");
		} else {
			isShotable = false;
		}

		//Falling
		RaycastHit fallCheckHit;
		RaycastHit fallFightCheck;


		// Ground within 1.5 below but none within 0.5 means the cat is just above the floor;
		// falling faster than 5 at that height triggers the landing animation.
		bool withGround = Physics.Raycast (transform.position, Vector3.down, out fallCheckHit, 1.5f);
		if (withGround) {
			if (!Physics.Raycast (transform.position, Vector3.down, out fallFightCheck, 0.5f)) {
				if (gameObject.GetComponent<Rigidbody> ().velocity.y < -5f) {
					GetComponent<Animator> ().SetTrigger ("jump_end");
				} 
			}
			
		}
		//GottenKeyalsoAercoGo!
		if (isGotKey && !isKeyUsed) {
			// Until the key is used at the keyhole, it is moved to one unit above the cat every
			// frame.
			GameObject.Find ("key1_lod0").transform.position = gameObject.transform.position + new Vector3 (0, 1, 0);
		}


		// The key becomes visible only once the vase holding it no longer exists.
		if (GameObject.Find ("vaseWithKey") == null && GameObject.Find ("key1_lod0") != null) {
			GameObject.Find ("key1_lod0").GetComponent<MeshRenderer> ().enabled = true;
		}


		// ZoomIn clears isZoomUpReady before its first yield, so this starts the coroutine only
		// once, on the first frame the cat is at rest after a stage clear.
		if (isZoomUpReady == true) {
			if (GetComponent<Rigidbody> ().velocity.magnitude == 0) {
					StartCoroutine ("ZoomIn");
			}
		}

	} //PUpdate



	/// <summary>
	/// Stops MainCamera's own following. It then re-tweens the camera over the cat every 0.3 s for
	/// as long as this object lives, while PullCamera shrinks the orthographic size from 2.87 to
	/// 1.5 over one second.
	/// </summary>
	IEnumerator ZoomIn(){
		GameObject.Find ("Main Camera(Clone)").SendMessage ("DisableCameraWork");
		iTween.MoveTo (GameObject.Find ("Main Camera(Clone)"), iTween.Hash (
		"x", gameObject.transform.position.x,
		"y", gameObject.transform.position.y + 1f,
		"time", 3f,
		"ease", iTween.EaseType.linear
	
		));

		iTween.ValueTo (gameObject, iTween.Hash (
			"from", 2.87f,
			"to", 1.5f,
			"time", 1f,
		    "onupdate", "PullCamera"
			));

		isZoomUpReady = false;

		while (true) {
			iTween.MoveTo (GameObject.Find ("Main Camera(Clone)"), iTween.Hash (
		    "x", gameObject.transform.position.x,
			"y", gameObject.transform.position.y + 1,
			"time", 3f,
			"ease", iTween.EaseType.linear
			));
			yield return new WaitForSeconds (0.3f);
		}

	}

	/// <summary>
	/// Waits 0.3 s, spawns the confetti 5 units above the cat and re-tweens it toward that spot
	/// every 0.1 s, so it keeps following the cat.
	/// </summary>
	IEnumerator Kamifubuki(){
		yield return new WaitForSeconds (0.3f);
		GameObject kamifubukiObj = Instantiate (kamifubuki, gameObject.transform.position + new Vector3(0,5,0), Quaternion.identity) as GameObject;

		while (true) {
			iTween.MoveTo (kamifubukiObj, iTween.Hash (
				"x", gameObject.transform.position.x,
				"y", gameObject.transform.position.y + 5,
				"time", 3f,
				"ease", iTween.EaseType.linear
			));
			yield return new WaitForSeconds (0.1f);
		}

	}




	void OnTriggerEnter(Collider col){

		// The key counts as collected only after the vase is gone, the same condition under which
		// Update makes it visible.
		if (col.gameObject.CompareTag ("key") && GameObject.Find ("vaseWithKey") == null) {
			isGotKey = true;
			Debug.Log ("GotKey");
		}

		if (col.gameObject.CompareTag ("keyhole")) {
			Debug.Log ("CollidesWithKeyhole");
			if (isGotKey) {
						if (GameObject.Find ("Door") != null) {
								// Raises the door and hides the lock ring; isKeyUsed then stops
								// Update from carrying the key.
								GameObject.Find ("Door").GetComponent<Move> ().MoveUp (4, 5);
								GameObject.Find ("lockring1_lod0").GetComponent<MeshRenderer> ().enabled = false;
								isKeyUsed = true;
						}
				}
		} 

		if (col.gameObject.CompareTag ("item_rocket")) {
			Destroy (col.gameObject);
			halo.enabled = true;
			power *= 2;

		}



	}

	/// <summary>
	/// Same effect as the rocket pickup, but callable from other objects.
	/// </summary>
	public void EnableHalo(){
		halo.enabled = true;
		power *= 2;
	}




	void OnCollisionEnter(Collision col){

		// A burst appears at each contact point when the impact speed exceeds 15.
		foreach (ContactPoint contact in col.contacts) {
			if (col.relativeVelocity.magnitude > 15) {
				Instantiate (Burst, contact.point, Quaternion.identity);
			}
		}

		foreach (ContactPoint contact in col.contacts) {
			RaycastHit raycastHit;
			// Dust is spawned per contact point only while ground lies within 0.5 below the cat.
			if(Physics.Raycast(transform.position, Vector3.down, out raycastHit, 0.5f)){
				Instantiate(Dust, contact.point, Quaternion.identity);
				}
			
		}

		if (col.gameObject.CompareTag ("goal")) {
			StageClear (col);
		}


	}


	/// <summary>
	/// Retry buttons and tapping are disabled first so the cat can't be relaunched. SaveScore is
	/// sent before timerPause, so the score uses the time left at the moment of contact.
	/// </summary>
	void StageClear(Collision col){


		isZoomUpReady = true;

		if (GameObject.Find ("CallRetryButton") != null) {
			GameObject.Find ("CallRetryButton").GetComponent<Button> ().enabled = false;
		}


		if (GameObject.Find ("RetryButton") != null) {
			GameObject.Find ("RetryButton").GetComponent<Button> ().enabled = false;
		}

		GameObject.Find ("GameController(Clone)").SendMessage ("DisableTap");
		GameObject.Find("CountDownCanvas(Clone)").SendMessage("SaveScore");
		int levelNumber = Application.loadedLevel;
		// Progress is set to the next scene index, unless a later stage has already been reached.
		if (levelNumber + 1 > PlayerPrefs.GetInt("PROGRESS", 1)) {
			PlayerPrefs.SetInt("PROGRESS", levelNumber + 1);
		}
		PlayerPrefs.Save();

		Instantiate (NendLargeBanner, Vector3.zero, Quaternion.identity);
		Instantiate (NendIcon_OnPlay, Vector3.zero, Quaternion.identity);


		GameObject.Find ("CountDownCanvas(Clone)").SendMessage("timerPause");

		if (GameObject.Find ("RetryCanvas(Clone)") != null) {
			Destroy (GameObject.Find ("RetryCanvas(Clone)"));
		}

		Instantiate (canvas, new Vector3 (0, 0, 0), Quaternion.identity);
		if (col.gameObject.CompareTag ("goal")) {
			Destroy (col.gameObject);
		}

		iTween.RotateTo (gameObject, iTween.Hash (
		"y", 180,
		"time", 0.5f
		));

		// The integer overload of Random.Range excludes its upper bound, so one of cases 1 to 5 is
		// chosen.
		int rand = Random.Range (1, 6);

		if (isStageClearAnimationOn) {
						switch (rand) {
						case 1:
								GetComponent<Animator> ().SetTrigger ("play");

								break;
						case 2:
								GetComponent<Animator> ().SetTrigger ("wash");
								
								break;
						case 3:    
								GetComponent<Animator> ().SetTrigger ("b_cry");

								break;
						case 4:
								GetComponent<Animator> ().SetTrigger ("pick");

								break;
						case 5:
								// The sleep pose overrides the earlier 180-degree turn with a turn
								// to 90.
								iTween.RotateTo (gameObject, iTween.Hash ("y", 90, "time", 0.5f));
								GetComponent<Animator> ().SetTrigger ("sleep");
								break;
			default:     
								
								break;

						
						}
		} else {
			// Once DisableStageClearAnimation has been received, this slower three-second turn and
			// the play animation replace the random choice.
			iTween.RotateTo (gameObject, iTween.Hash (
				"y", 180,
				"time", 3f
			));

			GetComponent<Animator> ().SetTrigger ("play");


		}

		
		StartCoroutine ("Kamifubuki");
		

	}

	void DisableStageClearAnimation(){
		isStageClearAnimationOn = false;
	}

	/// <summary>
	/// Receives each interpolated size from the ValueTo started in ZoomIn.
	/// </summary>
	void PullCamera(float value){
		GameObject.Find ("Main Camera(Clone)").GetComponent<Camera> ().orthographicSize = value;
	}


	void Jump(Vector3 releasedPoint){
			// Trot is chosen when horizontal speed is under 10 and the release point is at or
			// above the cat's height; otherwise jump_idle is used.
			if (GetComponent<Rigidbody> ().velocity.x < 10f && transform.position.y - releasedPoint.y <= 0) {
					transform.GetComponent<Animator> ().SetTrigger ("trot");
			} else {
				transform.GetComponent<Animator> ().SetTrigger ("jump_idle");
			}

			if (isShotable) {
				
					// The impulse points from the release point to the cat and is applied only if
					// Update found the cat shotable; e.g. a release 2 units to the left at power
					// 75 gives an impulse of 150 to the right.
					GetComponent<Rigidbody> ().AddForce ((transform.position - releasedPoint) * power, ForceMode.Impulse);
		
			}
	}

	/// <summary>
	/// A shot is allowed when the cat is nearly stopped (speed under 0.1) or when ground lies
	/// within 0.5 below, so a moving cat on the ground can still be launched.
	/// </summary>
	bool IsShotable(){
		RaycastHit shotableCheckHit;
		if (GetComponent<Rigidbody> ().velocity.magnitude < shotableLimitVelocity || Physics.Raycast (transform.position, Vector3.down, out shotableCheckHit, 0.5f)) {
						return true;
		}
		return false;
	}
}
