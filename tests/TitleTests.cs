/*
 * Two xUnit tests drive the title scene, scene 0: each seeds saved progress in PlayerPrefs, loads
 * the scene, sends StartClick to the start button, advances play time and checks which level ends
 * up loaded.
 */
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
	[Fact]
	public void StartClickLeavesTheTitleForTheSavedStage()
	{
		// Saved progress 2 is the level index expected to load after the click.
		PlayerPrefs.SetInt("PROGRESS", 2);
		Load(0);
		GameObject cat = Find("cu_cat");
		Assert.Equal("", Text("StartButtonText"));
		Find("StartButton").SendMessage("StartClick");
		Assert.True(Find("NendIcon") == null && Find("NendBanner") == null);
		Assert.Equal(1f, Find("Directional Light").GetComponent<Light>().intensity);
		Assert.Contains("jump_idle", cat.GetComponent<Animator>().triggers);
		Assert.True(cat.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.NotNull(Find("EMT_Out(Clone)"));
		// The level changes only between 1.4 and 1.6 seconds after the click.
		Player.Play(1.4f);
		Assert.Equal(0, Application.loadedLevel);
		Player.Play(0.2f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void AtTheLastStageASecondClickResetsProgressAndScore()
	{
		// At progress 3 the button reads New Game, and the first click keeps the title loaded.
		PlayerPrefs.SetInt("PROGRESS", 3);
		PlayerPrefs.SetFloat("SCORE", 500);
		Load(0);
		Assert.Equal("New Game", Text("StartButtonText"));
		Find("StartButton").SendMessage("StartClick");
		Player.Play(2);
		Assert.Equal("Reset Score", Text("StartButtonText"));
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(500f, PlayerPrefs.GetFloat("SCORE"));
		// The second click sets progress to 1 and the score to 0, so level 1 loads.
		Find("StartButton").SendMessage("StartClick");
		Assert.Equal(1, PlayerPrefs.GetInt("PROGRESS"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("SCORE"));
		Player.Play(2);
		Assert.Equal(1, Application.loadedLevel);
	}
}
