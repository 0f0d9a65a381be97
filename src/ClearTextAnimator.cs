/*
 * Animates the stage-clear UI. Start tweens the next button, the title and the upper and lower
 * pieces in from offsets, then spins the title one full turn after a one-second delay. When that
 * spin completes, ClearAnimation types "Stage Clear!!" into StageClearTextBack one character every
 * 0.025 s, which takes about 0.33 s for its 13 characters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ClearTextAnimator : MonoBehaviour
{
    /// <summary>
    /// Distance the upper and lower pieces slide in from, in opposite directions.
    /// </summary>
    float degree = 50;//移動量
	string titleText = "Stage Clear!!";
	string typedText = "";
	int i = 0;


    void Start ()
	{
		iTween.MoveFrom (GameObject.Find ("NextButton"), iTween.Hash (
				
				"x", 100,
				"easeType", "easeInOutExpo",
				"islocal", true
		));

		iTween.MoveFrom (GameObject.Find ("StageClearText"), iTween.Hash (
				
				"y", -100,
				"time", 1f,
				"easetype", iTween.EaseType.easeOutBounce,
				"islocal", true
		));

		iTween.MoveFrom (GameObject.Find ("Upper"), iTween.Hash (
				
				"y", -degree,
				"time", 1f,
				"delay", 1f,
				"easetype", iTween.EaseType.easeOutQuad ,
				"islocal", true
		));
		iTween.MoveFrom (GameObject.Find ("Lower"), iTween.Hash (
				
				"y", degree,
				"time", 1f,
				"delay", 1f,
				"easetype", iTween.EaseType.easeOutQuad,
				"islocal", true
				));

		iTween.RotateBy (GameObject.Find ("StageClearText"), iTween.Hash (
					"y", -1,
					"time", 1f,
						"delay", 1f,
						"easetype", iTween.EaseType.easeOutQuad,
						"oncomplete", "StartClearAnimation",
						"oncompletetarget", this.gameObject,
						"islocal", true 
					));
	}

	void Update ()
	{
	}

	public void StartClearAnimation(){
		StartCoroutine ("ClearAnimation");

	}

	public IEnumerator ClearAnimation(){

		while(true){
			yield return new WaitForSeconds(0.025f);
			typedText += this.titleText[i];
			i++;
			GameObject.Find ("StageClearTextBack").GetComponent<Text> ().text = typedText;
			// The coroutine ends once every character of the title has been appended.
			if (i >= titleText.Length) {
				yield break;
			}
		}
	}
}
