using UnityEngine;

public class CallSocialConnector : MonoBehaviour {


	void OnMouseDown()
	{
		// Shares a fixed message and store link through the platform share sheet on tap.
		SocialConnector.Share("[Android Cute Action Game] The Tricky Cat! ", "https://play.google.com/store/apps/details?id=com.example.trickycat");
	}





	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
