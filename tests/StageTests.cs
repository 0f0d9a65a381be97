/*
 * Covers level 1's stage flow: building the scene from marker objects, flinging the cat with the
 * mouse, pausing by Escape and the retry button, the countdown, and the goal with its saved score.
 * It also covers the camera and the restart when the cat leaves the view. Load's optional action
 * adds marker objects as part of the scene, before its first frame. Fling presses, drags and
 * releases over a point beside the cat. CountDown finds the countdown canvas again on each access.
 */
using System.Linq;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Play
{
	static CountDown CountDown { get { return Find("CountDownCanvas(Clone)").GetComponent<CountDown>(); } }

	[Fact]
	public void GameControllerBuildsTheStage()
	{
		// The placed originals are expected gone and only their clones present. A MoveHorizon
		// object added with the scene is moved within one second.
		Load(1, () => new GameObject("MoveHorizon", typeof(Move)));
		foreach (string copy in new[] { "Basic", "Directional Light", "Main Camera", "SubCamera", "MainCanvas" })
			Assert.Null(Find(copy));
		foreach (string made in new[] { "EMT_In(Clone)", "BGM(Clone)", "MainCanvas(Clone)", "Basic(Clone)", "Light(Clone)",
			"CountDownCanvas(Clone)", "NendBannerLarge(Clone)", "NendIcon_Left(Clone)", "NendIcon_Right(Clone)", "cu_cat(Clone)" })
			Assert.NotNull(Find(made));
		Assert.Same(Find("Main Camera(Clone)").GetComponent<Camera>(), Camera.main);
		Player.Play(1);
		Assert.NotEqual(0f, Find("MoveHorizon").transform.position.x);
	}

	[Theory]
	[InlineData("GroundArea", "Basic_Wide_Ground(Clone)")]
	[InlineData("OutSideArea", "Basic_Outside(Clone)")]
	[InlineData("Widener", "Basic_Wide(Clone)")]
	[InlineData("OriginalStage", "SubCamera(Clone)")]
	public void MarkersPickTheBase(string marker, string expected)
	{
		// In every case the marker swaps the default base for its own clone and still brings the
		// SubCamera clone.
		Load(1, () => new GameObject(marker));
		Assert.NotNull(Find(expected));
		Assert.NotNull(Find("SubCamera(Clone)"));
		Assert.Null(Find("Basic(Clone)"));
	}

	[Fact]
	public void DragAimsAndReleaseFlingsTheCatAwayFromThePointer()
	{
		Load(1);
		Vector3 start = Cat.transform.position;
		// The release is expected to fling the cat opposite the pointer offset at 75 times its
		// size: (0.2, -0.1) gives (-15, 7.5). The aim line starts at the cat's start and ends at z
		// -6, and half a second later the cat faces y 270.
		Fling(new Vector3(0.2f, -0.1f, 0));
		LineRenderer line = Cat.GetComponent<LineRenderer>();
		Near(start, line.positions[0]);
		Assert.Equal(-6f, line.positions[1].z);
		Near(new Vector3(-0.2f, 0.1f, 0) * 75, CatBody.velocity);
		Assert.Contains("jump_hold", Cat.GetComponent<Animator>().triggers);
		Assert.Contains("jump_idle", Cat.GetComponent<Animator>().triggers);
		Player.Play(0.5f);
		Assert.InRange(Cat.transform.localEulerAngles.y, 269.9f, 270.1f);
	}

	[Fact]
	public void FlingIsCappedAndNeedsTheCatStillOrOnTheGround()
	{
		Load(1);
		// An offset of -0.5 would give 37.5 along x, yet 30 is expected, so the fling speed is
		// capped at 30.
		Fling(new Vector3(-0.5f, 0, 0));
		Near(new Vector3(30, 0, 0), CatBody.velocity);
		// A cat moving in the air ignores the fling. On ground 0.9 below it takes one: x keeps 1
		// and y becomes 0.2 × -75 = -15.
		CatBody.velocity = new Vector3(1, 0, 0);
		Player.Step();
		Fling(new Vector3(-0.2f, -0.1f, 0));
		Near(new Vector3(1, 0, 0), CatBody.velocity);
		Make("Ground", "Untagged", Cat.transform.position + new Vector3(0, -0.9f, 0), typeof(Collider));
		Fling(new Vector3(0, 0.2f, 0));
		Near(new Vector3(1, -15, 0), CatBody.velocity);
		Assert.Contains("trot", Cat.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void EscapePausesWithTheExitDialogAndContinueResumes()
	{
		Load(1);
		// Escape held for 0.1 seconds sets time scale 0 and shows the exit dialog, the banner and
		// both icons. ContinueClick removes the dialog, hides the banner and resumes time.
		Input.SetKey(KeyCode.Escape, true);
		Player.Play(0.1f);
		Input.SetKey(KeyCode.Escape, false);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Find("NendBannerLarge(Clone)").GetComponent<NendAdBanner>().shown);
		Assert.True(Find("NendIcon_Left(Clone)").GetComponent<NendAdIcon>().shown);
		Assert.True(Find("NendIcon_Right(Clone)").GetComponent<NendAdIcon>().shown);
		Find("ContinueButton").SendMessage("ContinueClick");
		Assert.Null(Find("ExitCanvas(Clone)"));
		Assert.False(Find("NendBannerLarge(Clone)").GetComponent<NendAdBanner>().shown);
		Assert.Equal(1f, Time.timeScale);
		// Escape opens the dialog again after continuing, within one frame.
		Input.SetKey(KeyCode.Escape, true);
		Player.Step();
		Assert.NotNull(Find("ExitCanvas(Clone)"));
	}

	[Fact]
	public void RetryButtonPausesThenResumes()
	{
		Load(1);
		GameObject button = Find("CallRetryButton");
		button.SendMessage("CallRetryClick");
		Assert.Equal(0f, Time.timeScale);
		Canvas canvas = Find("RetryCanvas(Clone)").GetComponent<Canvas>();
		Assert.True(canvas.enabled);
		// While paused by the retry button, a fling leaves the cat still. After the second click
		// it flings again, and DisableButton turns the button component off.
		Fling(new Vector3(-0.2f, 0, 0));
		Assert.Equal(0f, CatBody.velocity.magnitude);
		button.SendMessage("CallRetryClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(canvas.enabled);
		Fling(new Vector3(-0.2f, 0, 0));
		Assert.NotEqual(0f, CatBody.velocity.magnitude);
		button.SendMessage("DisableButton");
		Assert.False(button.GetComponent<Button>().enabled);
	}

	[Fact]
	public void CountdownStartsOnTheFirstTap()
	{
		Load(1);
		Assert.Equal("Fling the cat to the goal!", Text("MessageText"));
		// Before the first tap the timer stays at 10. After the fling, 0.5 seconds shows STAGE 1,
		// and 1 more second clears it. By then the countdown has run about 1.5 seconds, leaving
		// about 8.5 shown as the timer's ToString.
		Player.Play(1);
		Assert.Equal(10f, CountDown.timer);
		Fling(new Vector3(-0.2f, 0, 0));
		Player.Play(0.5f);
		Assert.Equal("STAGE 1", Text("MessageText"));
		Player.Play(1);
		Assert.Equal("", Text("MessageText"));
		Assert.Equal(CountDown.timer.ToString(), Text("CountDownText"));
		Assert.InRange(CountDown.timer, 8.4f, 8.5f);
		Assert.Equal("EngFont", Find("CountDownText").GetComponent<Text>().font.name);
	}

	[Fact]
	public void JapaneseMessageAndTheLongerTimeOfTimerOrigin()
	{
		Application.systemLanguage = SystemLanguage.Japanese;
		// A Timer_Origin marker starts the timer at 30 instead of 10.
		Load(1, () => new GameObject("Timer_Origin"));
		Assert.Equal("ネコをゴールへ飛ばせ！", Text("MessageText"));
		Assert.Equal("JapFont", Find("MessageText").GetComponent<Text>().font.name);
		Assert.Equal(30f, CountDown.timer);
	}

	[Fact]
	public void TimeStopperHoldsTheCountdown()
	{
		// With a TimeStopper marker the timer still reads 10 two seconds after the first fling.
		Load(1, () => new GameObject("TimeStopper"));
		Fling(new Vector3(-0.2f, 0, 0));
		Player.Play(2);
		Assert.Equal(10f, CountDown.timer);
	}

	[Fact]
	public void TimeOutShowsRetryAndStopsTaps()
	{
		Load(1);
		Fling(new Vector3(-0.2f, 0, 0));
		// The cat is stopped so it stays in view while 10 seconds run the timer out. Then the
		// retry canvas shows, the retry button is off and flings do nothing.
		CatBody.velocity = Vector3.zero;
		Player.Play(10);
		Assert.Equal("0", Text("CountDownText"));
		Assert.True(Find("RetryCanvas(Clone)").GetComponent<Canvas>().enabled);
		Assert.False(Find("CallRetryButton").GetComponent<Button>().enabled);
		Fling(new Vector3(-0.2f, 0, 0));
		Assert.Equal(0f, CatBody.velocity.magnitude);
	}

	// A replay of an earlier stage keeps the progress already reached.
	[Theory]
	[InlineData(1, 2)]
	[InlineData(3, 3)]
	public void ReachingTheGoalSavesTheScoreAndCelebrates(int progress, int savedProgress)
	{
		PlayerPrefs.SetInt("PROGRESS", progress);
		Load(1);
		Fling(new Vector3(-0.2f, -0.1f, 0));
		Player.Play(1);
		float left = CountDown.timer;
		// The goal hit saves 100 points per second left; for example, 8.5 seconds left saves 850.
		Hit(Cat, Find("goal"), CatBody.velocity, Cat.transform.position);
		Assert.Equal(100 * left, PlayerPrefs.GetFloat("SCORE"), 2);
		Assert.Equal(savedProgress, PlayerPrefs.GetInt("PROGRESS"));
		Assert.Null(Find("goal"));
		Assert.False(Find("CallRetryButton").GetComponent<Button>().enabled);
		foreach (string shown in new[] { "StageClearCanvas(Clone)", "NendLargeBanner(Clone)", "NendIcon_OnPlay(Clone)" })
			Assert.NotNull(Find(shown));
		Assert.Contains(Cat.GetComponent<Animator>().triggers, t => new[] { "play", "wash", "b_cry", "pick", "sleep" }.Contains(t));
		// The timer stops at the goal: half a second later it still reads the same value.
		Player.Play(0.5f);
		Assert.Equal(left, CountDown.timer);
		Assert.NotNull(Find("kamifubuki(Clone)"));
		Camera camera = Find("Main Camera(Clone)").GetComponent<Camera>();
		Assert.Equal(2.87f, camera.orthographicSize);
		// The camera's orthographic size is 2.87 half a second after the goal. With the cat
		// stopped, it reaches 1.5 after 1.1 seconds more.
		CatBody.velocity = Vector3.zero;
		Player.Play(1.1f);
		Assert.Equal(1.5f, camera.orthographicSize, 3);
	}

	[Fact]
	public void ScoreAddsUpAcrossStageClears()
	{
		float total = 0;
		// The stage is cleared twice, after 1 and 2 seconds. Only the constructor clears
		// PlayerPrefs, so SCORE is expected to hold the sum of both clears.
		for (int clear = 1; clear <= 2; clear++)
		{
			Load(1);
			Fling(new Vector3(-0.2f, 0, 0));
			Player.Play(clear);
			total += 100 * CountDown.timer;
			Hit(Cat, Find("goal"), Vector3.zero);
		}
		Assert.Equal(total, PlayerPrefs.GetFloat("SCORE"), 2);
	}

	[Fact]
	public void ClearTextIsTypedAfterItsTweens()
	{
		Load(1);
		// Half a second after the goal, NextButton is mid-tween between x 40 and 60. The clear
		// text is still empty at 1.9 seconds and fully typed by 2.9.
		Hit(Cat, Find("goal"), Vector3.zero);
		Player.Play(0.5f);
		Assert.InRange(Find("NextButton").transform.localPosition.x, 40, 60);
		Player.Play(1.4f);
		Assert.Equal("", Text("StageClearTextBack"));
		Player.Play(1);
		Assert.Equal("Stage Clear!!", Text("StageClearTextBack"));
	}

	[Fact]
	public void CameraFollowsTheCatInWideStagesUntilTheEnd()
	{
		Load(1, () => new GameObject("Widener"));
		Transform camera = Camera.main.transform;
		Player.Step();
		// In a wide stage the camera sits 1.5 right of the cat and 2 above it, at z -10.
		Near(Cat.transform.position + new Vector3(1.5f, 2, -10 - Cat.transform.position.z), camera.position);
		Make("End", "Untagged", camera.position + new Vector3(2, 0, 0), typeof(StopCameraAtEnd));
		Player.Step();
		float endX = camera.position.x;
		// Past the End object the camera's x stays at endX while its y keeps following the cat at
		// +2.
		Cat.transform.position += new Vector3(2, 0.5f, 0);
		Player.Step();
		Assert.Equal(endX, camera.position.x);
		Assert.Equal(Cat.transform.position.y + 2, camera.position.y);
		// Moving back, the camera is expected exactly at the cat's own x, without the 1.5 lead.
		Cat.transform.position += new Vector3(-3, 0, 0);
		Player.Step();
		Assert.Equal(Cat.transform.position.x, camera.position.x);
		// After DisableCameraWork the camera stays put, so it lags the cat's new x by 0.5.
		Camera.main.SendMessage("DisableCameraWork");
		Cat.transform.position += new Vector3(0.5f, 0.5f, 0);
		Player.Step();
		Assert.Equal(Cat.transform.position.x - 0.5f, camera.position.x);
	}

	[Fact]
	public void CatLeavingTheViewRestartsTheStage()
	{
		Load(1);
		GameObject cat = Cat;
		// A 10-unit drop takes the cat out of view. Within 0.1 seconds level 1 reloads, the old
		// cat is destroyed and a new one spawns.
		cat.transform.position += new Vector3(0, -10, 0);
		Player.Play(0.1f);
		Assert.True(cat == null);
		Assert.NotNull(Cat);
		Assert.Equal(1, Application.loadedLevel);
	}
}
