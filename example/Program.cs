// Plays Unity's part: builds the Menu and GamePlay scenes on each load and runs typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Runs before the first use of any Program member, including Run called from the tests, so
	/// Build is hooked up before any scene loads. Build then runs on every LoadScene, after the old
	/// objects are dropped and before the new scene's first frame.
	/// </summary>
	static Program () => SceneManager.sceneLoaded += Build;

	static void Main ()
	{
		for (string line; (line = Console.ReadLine ()) != null;)
			Run (line);
	}

	public static void Run (string line)
	{
		// A blank line gives an empty array, so word [0] throws IndexOutOfRangeException, which
		// the catch turns into the usage line.
		var word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			// The key joins the command and its word count, e.g. "set UnLockLevel 2" becomes
			// "set3"; a known command with the wrong count falls to default.
			switch (word [0] + word.Length) {
			case "set3": PlayerPrefs.SetInt (word [1], int.Parse (word [2])); break;
			case "load2": SceneManager.LoadScene (word [1]); break;
			// Invariant culture makes "0.9" parse with a dot on any system locale.
			case "wait2": Engine.Run (float.Parse (word [1], CultureInfo.InvariantCulture)); break;
			case "hit3": Engine.Touch (Find (word [1]), Find (word [2])); break;
			case "click2":
				// "revive" is the only click not looked up as an object; every other name must
				// match a built object such as "pause" or "ok".
				if (word [1] == "revive")
					gameManagerScript.instance.ReviveBtn ();
				else
					gameManagerScript.instance.GamePlay (Find (word [1]));
				break;
			case "show1": Show (); break;
			default: throw new FormatException ();
			}
		} catch (SystemException) {
			Console.WriteLine ("usage: set KEY N | load SCENE | wait SECONDS | hit A B | click NAME | show");
		}
	}

	/// <summary>
	/// Returns the first object with that exact name, in creation order; an unknown name throws
	/// ArgumentException, which Run reports as usage.
	/// </summary>
	public static GameObject Find (string name) => Engine.objects.Find (g => g.name == name) ?? throw new ArgumentException (name);

	/// <summary>
	/// Null values drop out, so a missing component adds no field, e.g. Field ("parent", null)
	/// gives "".
	/// </summary>
	static string Field (string key, object value) => value == null ? "" : " " + key + "=" + value;

	static void Show ()
	{
		foreach (var g in Engine.objects)
			Console.WriteLine (g.name + (g.activeSelf ? "" : " hidden") + Field ("parent", g.transform.parent?.gameObject.name)
				+ Field ("text", g.GetComponent<Text> ()?.text) + Field ("button", g.GetComponent<Button> ()?.enabled)
				+ Field ("material", g.GetComponent<MeshRenderer> ()?.material?.name));
		// Keys never set print as 0, since GetInt returns the default.
		Console.WriteLine ("scene=" + SceneManager.GetActiveScene ().name + Field ("timeScale", Time.timeScale) + Field ("soundPaused", AudioListener.pause)
			+ string.Concat (new [] { "TotalEarning", "HighScore", "SelectedLevel" }.Select (key => Field (key, PlayerPrefs.GetInt (key)))));
	}

	static GameObject Make (string name, GameObject parent = null)
	{
		var g = new GameObject (name);
		g.transform.parent = parent?.transform;
		return g;
	}

	static GameObject Hidden (string name)
	{
		var g = Make (name);
		g.SetActive (false);
		return g;
	}

	static Text Label (string name) => Make (name).AddComponent<Text> ();

	/// <summary>
	/// Each scene builds only the objects and fields its scripts are wired to; any other scene name
	/// builds nothing.
	/// </summary>
	static void Build (Scene scene)
	{
		if (scene.name == "Menu") {
			for (int i = 0; i < 5; i++) {
				var level = Make ("Level" + i).AddComponent<Level> ();
				level.levNo = i;
				level.lockImage = Make ("LevelLock" + i, level.gameObject);
				level.gameObject.AddComponent<Button> ().enabled = false;
			}
			for (int i = 0; i < 10; i++) {
				var car = Make ("Car" + i).AddComponent<carlock> ();
				car.carNo = i;
				car.lockImage = Make ("CarLock" + i, car.gameObject);
				car.buyBtn = Make ("Buy" + i, car.gameObject);
			}
		} else if (scene.name == "GamePlay") {
			var manager = Make ("GameManager").AddComponent<gameManagerScript> ();
			manager.time = 60;
			// Indexed 0 Red, 1 Blue, 2 Green; the tests expect CarSelect 2 to give Green.
			manager.playerBallMaterial = new [] { "Red", "Blue", "Green" }.Select (n => new Material { name = n }).ToArray ();
			manager.scoreText = Label ("Score");
			manager.timeText = Label ("Time");
			manager.scoreTextForComplete = Label ("ResultScore");
			manager.earningTextForComplete = Label ("ResultCoins");
			manager.notEnoughC = Hidden ("NotEnoughCoins");
			manager.completePanel = Hidden ("CompletePanel");
			manager.gameOverPanel = Hidden ("GameOverPanel");
			manager.pausePanel = Hidden ("PausePanel");
			manager.loadingPanel = Hidden ("LoadingPanel");
			manager.levelTextPanel = Hidden ("LevelPanel");
			manager.player = Make ("Player");
			manager.player.tag = "Player";
			manager.ball = Make ("Ball", manager.player);
			manager.ball.AddComponent<MeshRenderer> ();
			var gather = manager.player.AddComponent<collection> ();
			gather.gameManageer = manager;
			gather.scoreText = Label ("Coins");
			gather.partical = Hidden ("Particle");
			gather.audioS = manager.player.AddComponent<AudioSource> ();
			gather.collectionClip = new AudioClip { name = "PickUp" };
			manager.AI = new [] { Make ("AI1"), Make ("AI2") };
			foreach (var rival in manager.AI) {
				rival.tag = "AI";
				rival.AddComponent<AIcollection> ();
				Make (rival.name + "Load", rival);
			}
			Make ("Street").tag = "Street";
			for (int i = 1; i <= 3; i++)
				Make ("Box" + i).AddComponent<BoxCollider> ();
			// The names match the click words, so "click pause" finds this object and hands it to
			// GamePlay.
			foreach (var button in new [] { "pause", "resume", "home", "restart", "next", "ok" })
				Make (button).AddComponent<Button> ();
		}
	}
}
