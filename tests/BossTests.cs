/*
 * Plays level 2's boss fight through the Play base. Each test loads the level, steps frames or
 * plays seconds, and injects collisions with Hit. It then checks the HP slider, the message text,
 * the boss's animator triggers and the saved progress. Boss and HP look their objects up by name
 * on each access, so they follow whatever the scene holds at that moment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : Play
{
	static GameObject Boss { get { return Find("Boss"); } }
	static Slider HP { get { return Find("HPSlider").GetComponent<Slider>(); } }

	[Fact]
	public void FourFastHitsAfterTheHpRunsOutWinTheFight()
	{
		Load(2);
		Assert.Equal("The boss", Text("MessageText"));
		Assert.Equal(100f, HP.value);
		Player.Play(2.1f);
		Assert.Equal("Brilliant avoidance", Text("MessageText"));
		Assert.True(((Behaviour)Cat.GetComponent("Halo")).enabled);
		// Steps until the counterattack message shows, capped at 10000 frames. If the message
		// never comes, the loop ends and the HP assertion fails instead of hanging.
		for (int i = 0; i < 10000 && Text("MessageText") != "Counterattack start!"; i++) Player.Step();
		Assert.True(HP.value <= 0);

		// The test expects a relative speed of 20 not to count as fast and 21 to count. That is
		// why the star appears only after the fourth hit at 21, as the test name says.
		Hit(Boss, Cat, new Vector3(20, 0, 0));
		Hit(Boss, Cat, new Vector3(21, 0, 0));
		Assert.Equal(262.74f, ((RectTransform)Find("HPSlider").transform).sizeDelta.x, 2);
		Hit(Boss, Cat, new Vector3(21, 0, 0));
		Hit(Boss, Cat, new Vector3(21, 0, 0));
		Assert.Null(Find("Star_FromBoss(Clone)"));
		Hit(Boss, Cat, new Vector3(21, 0, 0));
		Assert.NotNull(Find("Star_FromBoss(Clone)"));
		Assert.Equal(3, PlayerPrefs.GetInt("PROGRESS"));
		Assert.Contains("sleep", Boss.GetComponent<Animator>().triggers);
		Assert.Null(Find("RetryCanvas(Clone)"));
	}

	[Fact]
	public void AFastBossKnocksTheCatOutWhileItHasHp()
	{
		Load(2);
		Rigidbody body = Boss.GetComponent<Rigidbody>();
		// Steps until the boss moves faster than 5, capped at 1000 frames, so the next hit lands
		// while it is both fast and still has HP.
		for (int i = 0; i < 1000 && body.velocity.magnitude <= 5; i++) Player.Step();
		Assert.True(HP.value > 0);
		Hit(Boss, Cat, Vector3.zero);
		Assert.NotNull(Find("RetryCanvas(Clone)"));
		Assert.False(Camera.main.GetComponent<MainCamera>().enabled);
		Player.Play(0.6f);
		Near(new Vector3(7, 7, 7), Cat.transform.localScale);
		Assert.Equal(-25f, Cat.transform.position.z, 1);
		Assert.Contains("wash", Boss.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void BossMakesBothAttacksAndWrigglesTwoToThreeSeconds()
	{
		Load(2);
		List<string> triggers = Boss.GetComponent<Animator>().triggers;
		var wriggles = new List<float>();
		float wriggleStart = 0;
		// seen indexes the next unread entry of the growing trigger list, so each trigger is read
		// once. A wriggle is timed with Time.time from a wriggling trigger to the next
		// jump_middle.
		for (int frame = 0, seen = 0; frame < 4000; frame++)
		{
			Player.Step();
			for (; seen < triggers.Count; seen++)
			{
				if (triggers[seen] == "wriggling") wriggleStart = Time.time;
				if (triggers[seen] == "jump_middle") wriggles.Add(Time.time - wriggleStart);
			}
		}
		Assert.Contains("walk_punch", triggers);
		Assert.True(wriggles.Count >= 3);
		Assert.All(wriggles, w => Assert.InRange(w, 2.15f, 3.2f));
		Assert.Contains(wriggles, w => w > 2.25f);
	}

	[Fact]
	public void BossSpeaksJapaneseAndTurnsTheOutOfScreenRestartOff()
	{
		Application.systemLanguage = SystemLanguage.Japanese;
		Load(2);
		Assert.Equal("ザ・ボス", Text("MessageText"));
		Assert.Equal("JapFont", Find("MessageText").GetComponent<Text>().font.name);
		GameObject cat = Cat;
		// A 10-unit drop takes the cat out of view. In level 2 the same cat object is expected
		// afterwards, so no restart happens.
		cat.transform.position += new Vector3(0, -10, 0);
		Player.Play(0.1f);
		Assert.Same(cat, Cat);
	}
}
