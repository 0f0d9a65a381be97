using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as the engine would: a level loaded with a test's extra objects, input, collisions.
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.systemLanguage = SystemLanguage.English;
		Input.SetMouseButton(0, false);
		Input.SetKey(KeyCode.Escape, false);
	}

	protected static void Load(int level, Action extra = null)
	{
		Player.Levels = (Action[])Scenes.Levels.Clone();
		Action scene = Player.Levels[level];
		Player.Levels[level] = () => { scene(); extra?.Invoke(); };
		Application.LoadLevel(level);
		Player.Step();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	protected static GameObject Cat { get { return Find("cu_cat(Clone)"); } }
	protected static Rigidbody CatBody { get { return Cat.GetComponent<Rigidbody>(); } }

	protected static GameObject Make(string name, string tag, Vector3 position, params Type[] components)
	{
		var made = new GameObject(name, components) { tag = tag };
		made.transform.position = position;
		return made;
	}

	// Presses, drags and releases the mouse at the screen point over a world point offset from the cat.
	protected static void Fling(Vector3 offset)
	{
		Camera camera = Camera.main;
		Vector3 origin = camera.ScreenToWorldPoint(Vector3.zero), unit = camera.ScreenToWorldPoint(new Vector3(1, 1, 0)) - origin;
		Vector3 aim = Cat.transform.position + offset - origin;
		Input.mousePosition = new Vector3(aim.x / unit.x, aim.y / unit.y, 0);
		Input.SetMouseButton(0, true);
		Player.Step();
		Player.Step();
		Input.SetMouseButton(0, false);
		Player.Step();
	}

	protected static void Hit(GameObject target, GameObject other, Vector3 relativeVelocity, params Vector3[] contacts)
	{
		target.SendMessage("OnCollisionEnter", new Collision(other, relativeVelocity, contacts));
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
	}
}
