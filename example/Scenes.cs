// The scenes, built in code as the scene files would lay them out: one builder a build index.
using System;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs from Player's Load with loading set, so adding components here wakes nothing;
/// Load wakes every object afterwards, and Wake skips objects whose root is a prefab.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The position in this array is the build index: LoadLevel(0) builds Title, 1 builds Stage and
	/// 2 builds Boss.
	/// </summary>
	public static readonly Action[] Levels = { Title, Stage, Boss };

	/// <summary>
	/// Kept in static fields, so every build hands the same two Font objects to CountDown and
	/// BossController; a level load destroys only GameObjects.
	/// </summary>
	static readonly Font JapFont = new Font { name = "JapFont" }, EngFont = new Font { name = "EngFont" };

	public static void Title()
	{
		new GameObject("StartButtonText", typeof(Text));
		new GameObject("NendIcon", typeof(NendAdIcon));
		new GameObject("NendBanner", typeof(NendAdBanner));
		new GameObject("Directional Light", typeof(Light)).GetComponent<Light>().intensity = 0.5f;
		new GameObject("cu_cat", typeof(Animator), typeof(Rigidbody));
		// The two prefabs given to the start button stay out of the scene, so Find cannot see them
		// until a copy is instantiated.
		var start = new GameObject("StartButton", typeof(Button), typeof(StartButtonClick)).GetComponent<StartButtonClick>();
		start.LastStageNo = 3;
		start.EMT_Out = Player.Prefab("EMT_Out");
		start.LoadingCanvas = Player.Prefab("LoadingCanvas", typeof(Canvas));
	}

	public static void Stage()
	{
		new GameObject("Message", typeof(Text)).GetComponent<Text>().text = "ネコをゴールへ飛ばせ！";
		new GameObject("EngMessage", typeof(Text)).GetComponent<Text>().text = "Fling the cat to the goal!";
		StageContent();
	}

	// What every stage holds: the editing copies of the base, which GameController removes, GameController
	// with its prefabs, and the goal.
	static void StageContent()
	{
		foreach (string name in new[] { "Basic", "Directional Light", "Main Camera", "SubCamera", "MainCanvas" })
			new GameObject(name);
		// Made directly in the scene, already carrying the name that a copy from Instantiate would
		// get.
		var game = new GameObject("GameController(Clone)", typeof(GameController)).GetComponent<GameController>();
		// The cat is a prefab; Program later finds it as cu_cat(Clone), the name Instantiate gives
		// a copy.
		game.cat = Cat();
		game.Basic = Player.Prefab("Basic");
		game.Basic_Wide = Player.Prefab("Basic_Wide");
		game.Basic_Wide_Ground = Player.Prefab("Basic_Wide_Ground");
		game.Basic_Outside = Player.Prefab("Basic_Outside");
		game.SubCamera = Player.Prefab("SubCamera");
		game.Light = Player.Prefab("Light");
		game.BGM = Player.Prefab("BGM");
		game.EMT_In = Player.Prefab("EMT_In");

		game.CountDownCanvas = Player.Prefab("CountDownCanvas", typeof(Canvas), typeof(CountDown));
		var countDown = game.CountDownCanvas.GetComponent<CountDown>();
		// CountDownText is a child of the prefab, so Instantiate copies it along, and Remap points
		// the copied CountDown at the copied text.
		countDown.CountDownText = Child(game.CountDownCanvas, "CountDownText", typeof(Text)).GetComponent<Text>();
		// RetryCanvas is its own prefab, not a child, so a copy of CountDownCanvas still refers to
		// this prefab object itself.
		countDown.RetryCanvas = Player.Prefab("RetryCanvas", typeof(Canvas));
		Child(countDown.RetryCanvas, "RetryText");
		Child(countDown.RetryCanvas, "RetryButton", typeof(Button));
		countDown.JapFont = JapFont;
		countDown.EngFont = EngFont;

		game.MainCamera = Player.Prefab("Main Camera", typeof(Camera), typeof(MainCamera));
		// Camera.main picks an enabled camera tagged MainCamera that is in the scene, so only an
		// instantiated copy of this prefab can become it.
		game.MainCamera.tag = "MainCamera";
		game.MainCamera.GetComponent<Camera>().orthographicSize = 2.87f;
		game.MainCanvas = Player.Prefab("MainCanvas", typeof(Canvas));
		Child(game.MainCanvas, "MessageText", typeof(Text));
		Child(game.MainCanvas, "CallRetryButton", typeof(Button), typeof(CallRetryButtonClick));
		game.ExitCanvas = Player.Prefab("ExitCanvas", typeof(Canvas));
		Child(game.ExitCanvas, "ContinueButton", typeof(Button), typeof(ContinueButton));
		game.NendBannerLarge = Player.Prefab("NendBannerLarge", typeof(NendAdBanner));
		game.NendIcon_Left = Player.Prefab("NendIcon_Left", typeof(NendAdIcon));
		game.NendIcon_Right = Player.Prefab("NendIcon_Right", typeof(NendAdIcon));

		// Created in the scene with a Collider, so Physics.Raycast can hit it as a box of
		// half-size 0.5 around (3, 0, 0), and Find("goal") returns it for the collision Program
		// sends.
		var goal = new GameObject("goal", typeof(Collider));
		goal.tag = "goal";
		goal.transform.position = new Vector3(3, 0, 0);
	}

	public static void Boss()
	{
		StageContent();
		new GameObject("TimeStopper");
		// Listing RectTransform makes the GameObject constructor use it as the transform in place
		// of a plain Transform.
		new GameObject("HPSlider", typeof(RectTransform), typeof(Slider));
		var boss = new GameObject("Boss", typeof(BossController), typeof(Rigidbody), typeof(Animator));
		boss.transform.position = new Vector3(4, -0.5f, -5);
		var controller = boss.GetComponent<BossController>();
		controller.Star_FromBoss = Player.Prefab("Star_FromBoss");
		controller.JapFont = JapFont;
		controller.EngFont = EngFont;
	}

	static GameObject Cat()
	{
		GameObject cat = Player.Prefab("cu_cat", typeof(CatController), typeof(Rigidbody), typeof(Animator), typeof(LineRenderer),
			typeof(Halo), typeof(MeshCollider), typeof(autoResetOutOfScreen));
		cat.tag = "cu_cat";
		cat.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		var controller = cat.GetComponent<CatController>();
		// A separate prefab, not a child of the cat, so a copy of the cat keeps controller.canvas
		// on this prefab's Canvas.
		GameObject canvas = Player.Prefab("StageClearCanvas", typeof(Canvas), typeof(ClearTextAnimator));
		foreach (string name in new[] { "NextButton", "StageClearText", "Upper", "Lower" })
			Child(canvas, name);
		Child(canvas, "StageClearTextBack", typeof(Text));
		controller.canvas = canvas.GetComponent<Canvas>();
		controller.Burst = Player.Prefab("Burst");
		controller.Dust = Player.Prefab("Dust");
		controller.kamifubuki = Player.Prefab("kamifubuki");
		controller.NendLargeBanner = Player.Prefab("NendLargeBanner", typeof(NendAdBanner));
		controller.NendIcon_OnPlay = Player.Prefab("NendIcon_OnPlay", typeof(NendAdIcon));
		return cat;
	}

	/// <summary>
	/// Children are parented after construction; under a prefab parent they still count as out of
	/// the scene, because inScene looks at the root's prefab flag.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		var child = new GameObject(name, components);
		child.transform.parent = parent.transform;
		return child;
	}
}
