/*
 * Sets up each stage and turns taps into cat launches. Awake removes the scene's placeholder
 * copies and instantiates music, camera, canvas, stage layout, light, the count-down canvas and
 * the cat, choosing the layout from marker objects found by name. Start adds the ad banner and
 * icons and takes the LineRenderer from the spawned cat. While the button is held, Update draws
 * the aim line and turns the cat toward the pointer, then sends Jump with the pointer position on
 * release. DisableTap, sent by CatController and CountDown, stops this input; Escape or Menu
 * pauses time and opens the exit canvas.
 */
using UnityEngine;
using NendUnityPlugin.AD;



public class GameController : MonoBehaviour
{
		public GameObject cat;
		public GameObject Basic;
		public GameObject Basic_Wide;
		public GameObject Basic_Wide_Ground;
		public GameObject CountDownCanvas;
		public GameObject Light;
		public bool isWideStage;
		public GameObject MainCamera;
		public GameObject SubCamera;
		public GameObject MainCanvas;
		public GameObject Basic_Outside;
		public GameObject BGM;

		public GameObject EMT_In;
		private AsyncOperation m_AsyncOpe;
		/// <summary>
		/// Cleared by DisableTap on stage clear or time-up; EnableTap sets it again.
		/// </summary>
		bool isTapable = true;

		//広告
		public GameObject NendBannerLarge;
		public GameObject NendIcon_Left;
		public GameObject NendIcon_Right;



		public GameObject ExitCanvas;

		private LineRenderer lineRenderer;

		private Vector3 clickPosition;

		private Vector3 vec;

		/// <summary>
		/// Keeps a held pause key from creating more exit canvases each frame; DisablePause clears
		/// it.
		/// </summary>
		public bool isPausing = false;
		
		void Update ()
		{

				vec = Camera.main.ScreenToWorldPoint (Input.mousePosition);

				// The aim point gets a fixed z of -6, which both the line's end and the Jump
				// impulse direction use.
				vec.z = -6f;

				if (isTapable) {
						if (Input.GetMouseButton (0)) {
								lineRenderer.SetPosition (0, cat.transform.position);
								lineRenderer.SetPosition (1, vec);



								// The cat turns to 270 degrees when the pointer is to its right
								// and to 90 when it is to its left.
								if (vec.x > cat.transform.position.x) {
										iTween.RotateTo (cat, iTween.Hash (
										"y", 270,
										"time", 0.5f
					));

								} else {

										iTween.RotateTo (cat, iTween.Hash (
										"y", 90,
										"time", 0.5f
					));

								}

						}
			
						if (Input.GetMouseButtonDown (0)) {
								cat.GetComponent<Animator> ().SetTrigger ("jump_hold");
						}
			
						if (Input.GetMouseButtonUp (0)) {
								// Releasing the button sends the aim point, and CatController.Jump
								// pushes the cat from that point toward itself.
								cat.SendMessage ("Jump", vec);
				}
		}


				//一時停止。
				if ((Input.GetKey (KeyCode.Escape) || Input.GetKey(KeyCode.Menu))) {
						if(!isPausing){
								// A time scale of zero freezes physics and anything driven by
								// Time.deltaTime, including the countdown. The pause-screen ads
								// are shown and the in-play ones hidden.
								Time.timeScale = 0f;

								Instantiate(ExitCanvas, Vector3.zero, Quaternion.identity);

				//広告
								GameObject.Find ("NendBannerLarge(Clone)").GetComponent<NendAdBanner>().Show();
								
								GameObject.Find ("NendIcon_Left(Clone)").GetComponent<NendAdIcon>().Show();

								GameObject.Find ("NendIcon_Right(Clone)").GetComponent<NendAdIcon>().Show();

								if(GameObject.Find ("NendLargeBanner(Clone)") != null){
					
										GameObject.Find ("NendLargeBanner(Clone)").GetComponent<NendAdBanner>().Hide();
								};

								if(GameObject.Find ("NendIcon_OnPlay(Clone)") != null){
						
										GameObject.Find ("NendIcon_OnPlay(Clone)").GetComponent<NendAdIcon>().Hide();
								};

								isPausing = true;

						}
				}

}



		// Use this for initialization
		void Awake ()
		{
				// Placeholder copies placed in the scene are destroyed so the prefabs below
				// replace them. The checks on Origin-named objects skip a prefab when the stage
				// provides its own.
				Instantiate (EMT_In, new Vector3 (0, 0, 0), Quaternion.identity);
				//１度ベースのコピーを消す。
				Destroy (GameObject.Find ("Basic"));
				Destroy (GameObject.Find ("Directional Light"));
				Destroy (GameObject.Find ("Main Camera"));
				Destroy (GameObject.Find ("SubCamera"));
//もうひとつベースのコピーを消す？
				Destroy (GameObject.Find ("Basic_Wide_Ground"));
				Destroy (GameObject.Find ("MainCanvas"));

				if (GameObject.Find ("OriginalBGM") == null) {
						Instantiate (BGM, new Vector3 (0, 0, 0), Quaternion.identity);

				}

				if (GameObject.Find ("Main Camera_Origin") == null) {
						Instantiate (MainCamera, new Vector3 (0.8f, 1.25f, -4.97f), Quaternion.identity);

				}

				Instantiate (MainCanvas, new Vector3 (0, 0, 0), Quaternion.identity);

				// The layout is chosen by checking GroundArea, then OutSideArea, then Widener.
				// With none of these markers the plain Basic is used, and no sub camera is added.
				if (GameObject.Find ("OriginalStage") == null) {

			////以下、ステージを限定させるもの。制御する側の数珠つなぎが条件式で記載してあるので、完全動的にするには、制御する側にフラグを持って動的に動かす必要あり。
			////そうすると可動性が損なわれる・・・設計が邪魔をする・・・。

						//朝日コース、地面が厚いので
						if (GameObject.Find ("GroundArea") != null) {

								Instantiate (Basic_Wide_Ground, new Vector3 (0, 0, 0), Quaternion.identity);
								Instantiate (SubCamera, new Vector3 (9.2f, 6, -14.8f), Quaternion.identity);
						} else if (GameObject.Find ("OutSideArea") != null) {
								Instantiate (Basic_Outside, new Vector3 (0, 0, 0), Quaternion.identity);
								Instantiate (SubCamera, new Vector3 (22, 11.5f, -27), Quaternion.identity);
						} else if (GameObject.Find ("Widener") == null) {
								Instantiate (Basic, new Vector3 (0, 0, 0), Quaternion.identity);
				
						} else {
								Destroy (GameObject.Find ("Basic_Wide"));
								Instantiate (Basic_Wide, new Vector3 (0, 0, 0), Quaternion.identity);
								Instantiate (SubCamera, new Vector3 (9.2f, 6, -14.8f), Quaternion.identity);
						}
				} else {

						if (GameObject.Find ("SubCamera_Origin") == null) {
								Instantiate (SubCamera, new Vector3 (9.2f, 6, -14.8f), Quaternion.identity);

						}

				}




				if (GameObject.Find ("DirectionalLight_Origin") != null) {
				} else {
						Instantiate (Light, new Vector3 (0, 0, 0), Quaternion.identity);
				}

				// The field is replaced by its clone, as cat is below, so Start and Update work on
				// the spawned objects.
				CountDownCanvas = Instantiate (CountDownCanvas, new Vector3 (351f, 197.5f, 0), Quaternion.identity) as GameObject;
				
				// In a DigStage the cat spawns from a higher point.
				if (GameObject.Find ("DigStage") != null) {
						cat = Instantiate (cat, Camera.main.WorldToViewportPoint (new Vector3 (-30, 70, -5)), Quaternion.Euler (0, 90, 0)) as GameObject;
				} else {
						cat = Instantiate (cat, Camera.main.WorldToViewportPoint (new Vector3 (-30, -5, -5)), Quaternion.Euler (0, 90, 0)) as GameObject;
				}
				
		}
		void Start ()
		{
				//広告
				Instantiate (NendBannerLarge, Vector3.zero, Quaternion.identity);
				// Each ad object is looked up by its clone name right after it is instantiated and
				// then resumed.
				if (GameObject.Find ("NendBannerLarge(Clone)") != null) {
						GameObject.Find ("NendBannerLarge(Clone)").GetComponent<NendAdBanner> ().Resume ();
				}

				Instantiate (NendIcon_Left, Vector3.zero, Quaternion.identity);
				if (GameObject.Find ("NendIcon_Left(Clone)") != null) {
						GameObject.Find ("NendIcon_Left(Clone)").GetComponent<NendAdIcon> ().Resume ();
				}

				Instantiate (NendIcon_Right, Vector3.zero, Quaternion.identity);
				if (GameObject.Find ("NendIcon_Right(Clone)") != null) {
						GameObject.Find ("NendIcon_Right(Clone)").GetComponent<NendAdIcon> ().Resume ();
				}

				// Awake has already replaced cat with the spawned instance, so this is that
				// instance's renderer.
				lineRenderer = cat.GetComponent<LineRenderer> ();

				if (GameObject.Find ("MoveHorizon") != null) {
						GameObject.Find ("MoveHorizon").GetComponent<Move> ().MoveHorizon ();
				}

				
		}

		void DisablePause(){
				isPausing = false;
		}

		void DisableTap ()
		{
				isTapable = false;
		}

		void EnableTap ()
		{
				isTapable = true;
		}
}
