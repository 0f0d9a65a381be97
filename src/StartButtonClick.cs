/*
 * Drives the title screen's start button, where saved stage progress in PlayerPrefs decides
 * whether a click starts that stage or arms a score reset. When progress equals LastStageNo, the
 * first click only relabels the button and sets isResetReady; the next click zeroes progress and
 * score, then starts play. Starting plays the character's jump and runs StartGame, which loads the
 * scene whose build index is the saved progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartButtonClick : MonoBehaviour
{
		private const string PROGRESS = "PROGRESS";
		public int LastStageNo;
		private AsyncOperation m_Async;
		private bool m_sceneChanged = false;

		public GameObject EMT_Out;

		public GameObject LoadingCanvas;

		bool isResetReady;

		void Start ()
		{
				//最終ステージの場合、Reset the Game
				if (PlayerPrefs.GetInt (PROGRESS, 1) == LastStageNo) {
						GameObject.Find ("StartButtonText").GetComponent<Text> ().text = "New Game";
				}

		}

		/// <summary>
		/// Two clicks at the last stage reset and then start play, since after the reset progress
		/// is 1 and no longer matches LastStageNo unless LastStageNo is 1.
		/// </summary>
		public void StartClick ()
		{
				//リセットしてはじめから
				if (isResetReady == true && PlayerPrefs.GetInt (PROGRESS, 1) == LastStageNo) {
					
						PlayerPrefs.SetInt (PROGRESS, 1);
						PlayerPrefs.SetFloat ("SCORE", 0.0f);
				}

				//ゲームスタート
				if (PlayerPrefs.GetInt (PROGRESS, 1) != LastStageNo) {
					
						Destroy (GameObject.Find ("NendIcon"));
						Destroy (GameObject.Find ("NendBanner"));
						GameObject.Find ("Directional Light").GetComponent<Light> ().intensity = 1.0f;
						GameObject.Find ("cu_cat").GetComponent<Animator> ().SetTrigger ("jump_idle");
						iTween.RotateTo (GameObject.Find ("cu_cat"), iTween.Hash ("y", 140, "time", 0.5f));
						GameObject.Find ("cu_cat").GetComponent<Rigidbody> ().AddForce (new Vector3 (2000, 2500, -1500));
						// Passed by name, so the coroutine can be started only with this string
						// overload.
						StartCoroutine ("StartGame");
			
				
				} else {
						//リセット文言を用意
						GameObject.Find ("StartButtonText").GetComponent<Text> ().text = "Reset Score";
						isResetReady = true;
				}
		}
	
		IEnumerator StartGame ()
		{
				Instantiate (EMT_Out, Vector3.zero, Quaternion.identity);
				// The 1.5 second wait lets the character's jump play before the loading canvas
				// covers the screen.
				yield return new WaitForSeconds (1.5f);
				Instantiate (LoadingCanvas, Vector3.zero, Quaternion.identity);		
				// Saved progress is used directly as the scene build index, defaulting to 1.
				m_Async = Application.LoadLevelAsync (PlayerPrefs.GetInt (PROGRESS, 1));
				m_Async.allowSceneActivation = false;// ←呼び出し先でAllowSceneActivation(true)にするまでは読み込みを終了しない

				while (true) {
						//プログレスが1.0で表示されるので0.9でシーンに遷移させる
						if (!m_sceneChanged) {
							
								// With activation held back, Unity stops progress at 0.9, so
								// waiting for 1.0 would never end.
								if (m_Async.progress >= 0.9f) {
									
										m_Async.allowSceneActivation = true;
										m_sceneChanged = true;
										break;
								}
						}
						yield return null;
				}
		}












}
