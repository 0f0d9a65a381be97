/*
 * Runs the stage time limit. Start picks the localized message and sets the timer, and Update
 * counts down only after the first tap. During the first second of counting the message shows the
 * stage number; after that the countdown text shows the time remaining. At zero it locks input and
 * opens the retry canvas once. On stage clear, CatController sends SaveScore and then timerPause.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
	public float timer;
	public float startTime = 10f;
	public float startTime_Origin = 30f;
	public bool paused;
	public bool timerPaused = false;
	public Text CountDownText;
	public GameObject RetryCanvas;
	private bool isTimerStarted = false;
	private float score;

	public Font JapFont;
	public Font EngFont;

	private GameObject MessageText;

	void Start ()
	{
		MessageText = GameObject.Find ("MessageText");

		//localize
		if (Application.systemLanguage == SystemLanguage.Japanese) {
						if (GameObject.Find ("Message") != null) {

								if (MessageText != null) {
										MessageText.GetComponent<Text> ().font = JapFont;

								}
								MessageText.GetComponent<Text> ().text = GameObject.Find ("Message").GetComponent<Text> ().text;
						}
				} else if (GameObject.Find ("EngMessage") != null) {
			MessageText.GetComponent<Text> ().text = GameObject.Find ("EngMessage").GetComponent<Text> ().text;
				}
		
		reset ();
	}
	
	void reset ()
	{
		//ステージによって制限時間を変更する。
		if(GameObject.Find("Timer_Origin") != null){
			// Stages that contain a Timer_Origin object get startTime_Origin (30 by default)
			// instead of startTime (10 by default).
			startTime = startTime_Origin;
		}
		timer = startTime;
	}
	
	void Update ()
	{
		if (timerPaused) {
						return;
				}

		// While a TimeStopper object exists in the scene, the countdown is frozen.
		if (GameObject.Find ("TimeStopper") != null) {
			return;
		}


		if (Input.GetMouseButtonDown (0)) {
			MessageText.GetComponent<Text>().text = string.Empty;

				if(GameObject.Find ("CountDownText") != null){
							GameObject.Find ("CountDownText").GetComponent<Text>().font = EngFont;
					}
			isTimerStarted = true;
		}

		if (isTimerStarted) {
			timer -= Time.deltaTime;
		}

		// For example, with startTime 10 the stage number shows while the timer is above 9; from 9
		// down, the remaining seconds replace it.
		if (timer <= startTime - 1) {
			MessageText.GetComponent<Text>().text = string.Empty;
			
			CountDownText.text = timer.ToString ();
		} else if (isTimerStarted){
			int levelNumber = Application.loadedLevel;
				MessageText.GetComponent<Text>().text = "STAGE " + levelNumber.ToString();
		}

		
		
		if (timer <= 0) {
						if (GameObject.Find ("RetryCanvas(Clone)") != null) {
								GameObject.Find ("RetryCanvas(Clone)").GetComponent<Canvas> ().enabled = true;
						}

						GameObject.Find ("CallRetryButton").SendMessage ("DisableButton");
						GameObject.Find ("GameController(Clone)").SendMessage ("DisableTap");
						CountDownText.text = "0";
						timer = 0;
						Retry ();
				}
	}
	
	void Retry ()
	{
		// The paused flag makes this run once, although Update reaches it on every frame the timer
		// is at zero.
		if (false == paused) {
			paused = true;
			Instantiate (RetryCanvas, new Vector3 (0, 0, 0), Quaternion.identity);
					
			GameObject.Find ("GameController(Clone)").SendMessage ("DisableTap");
			
			iTween.MoveBy(GameObject.Find ("RetryText"), iTween.Hash(
						"y", -100,
						"time", 1f,
						"easetype",iTween.EaseType.easeOutBounce
						));
		
		}
	}
	
	void timerPause ()
	{
		timerPaused = true;
		paused = false;
	}

	void SaveScore(){
		score = PlayerPrefs.GetFloat ("SCORE", 0);
		// Adds 100 points per remaining second to the stored total, e.g. 4.5 s left adds 450.
		// LASTSCORE receives the same running total.
		score += 100 * timer;
		Debug.Log (score.ToString());
		PlayerPrefs.SetFloat ("SCORE", score);
		PlayerPrefs.SetFloat ("LASTSCORE", score);
		PlayerPrefs.Save ();

	}
}
