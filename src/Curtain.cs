using UnityEngine;

public class Curtain : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Both curtains start after a 1 s delay; the center one moves to an absolute x while the
		// left one moves relative to where it stands.
		iTween.MoveTo(GameObject.Find("CenterCurtain"), iTween.Hash( "x", -8f, "time", 3f, "delay", 1f)); 
		iTween.MoveBy(GameObject.Find("LeftCurtain_1"), iTween.Hash( "z", 4f, "time", 5f, "delay", 1f)); 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
