// The start: plays the main flow through the scenes as a player would, printing what the scripts did.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Player.Levels = Scenes.Levels;
		Application.LoadLevel(0);
		Player.Step();
		Console.WriteLine("Level " + Application.loadedLevel + " (title); start button: " + Text("StartButtonText"));

		GameObject.Find("StartButton").SendMessage("StartClick");
		for (int i = 0; i < 500 && Application.loadedLevel != 1; i++) Player.Step();
		Player.Step();
		Console.WriteLine("Level " + Application.loadedLevel + " (stage); message: " + Text("MessageText"));

		// Press beside the cat, drag further down and left, and release: the cat flies the other way.
		GameObject cat = GameObject.Find("cu_cat(Clone)");
		Input.mousePosition = new Vector3(200, 120, 0);
		Input.SetMouseButton(0, true);
		Player.Step();
		Input.mousePosition = new Vector3(190, 110, 0);
		Player.Step();
		Input.SetMouseButton(0, false);
		Player.Step();
		Rigidbody body = cat.GetComponent<Rigidbody>();
		Console.WriteLine("Cat's velocity after the fling: " + body.velocity);

		Player.Play(0.5f);
		Console.WriteLine("Message: " + Text("MessageText"));
		Player.Play(1f);
		Console.WriteLine("Countdown: " + Text("CountDownText"));

		cat.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("goal"), body.velocity, cat.transform.position));
		Console.WriteLine("Goal reached; score " + PlayerPrefs.GetFloat("SCORE") + ", progress " + PlayerPrefs.GetInt("PROGRESS"));

		// The cat lands and stops, and the camera zooms in.
		body.velocity = Vector3.zero;
		Player.Play(3f);
		Console.WriteLine("Camera size: " + GameObject.Find("Main Camera(Clone)").GetComponent<Camera>().orthographicSize);
		Console.WriteLine("Clear text: " + Text("StageClearTextBack"));
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}
}
