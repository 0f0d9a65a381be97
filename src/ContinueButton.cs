/*
 * Resumes play from the exit screen. It hides some ad banner and icon objects and shows others
 * when they exist, destroys the exit canvas, tells the game controller to drop its pause, and sets
 * the time scale back to 1.
 */
using UnityEngine;
using NendUnityPlugin.AD;

public class ContinueButton : MonoBehaviour {

	public void ContinueClick()
	{

		if(GameObject.Find("NendBannerLarge(Clone)") != null)
		{
			GameObject.Find("NendBannerLarge(Clone)").GetComponent<NendAdBanner>().Hide();
		}
		if (GameObject.Find("NendIcon_Left(Clone)") != null)
		{
			GameObject.Find("NendIcon_Left(Clone)").GetComponent<NendAdIcon>().Hide();
		}
		if (GameObject.Find("NendIcon_Right(Clone)") != null)
		{
			GameObject.Find("NendIcon_Right(Clone)").GetComponent<NendAdIcon>().Hide();
		}

		if(GameObject.Find("NendLargeBanner(Clone)") != null)
		{
			GameObject.Find("NendLargeBanner(Clone)").GetComponent<NendAdBanner>().Show();
		}
		if (GameObject.Find("NendIcon_OnPlay(Clone)") != null)
		{
			GameObject.Find("NendIcon_OnPlay(Clone)").GetComponent<NendAdIcon>().Show();
		}

		Destroy(GameObject.Find("ExitCanvas(Clone)"));
		GameObject.Find("GameController(Clone)").SendMessage("DisablePause");
		// Restores normal time so that physics and WaitForSeconds waits advance again.
		Time.timeScale = 1;
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
