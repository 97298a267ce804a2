// The player: a short console program that plays the Unity engine's part for the game's scripts. It builds
// each scene as the editor would, wiring the scripts' public fields, runs the frame loop of the UnityEngine
// stand-in in stubs/, turns typed commands into a player's input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Player
{
	public const string PrefsFile = "playerprefs.txt";
	readonly Dictionary<GameObject, string> shownAt = new Dictionary<GameObject, string> ();
	string shownScene;

	// Starts in the named scene and runs its first frame; the saved prefs are loaded by the caller.
	public Player (string scene)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UnityPlayer.currentActivity = new AdmobActivity ();
		Time.timeScale = 1;
		Time.time = Time.realtimeSinceStartup = 0;
		Engine.events.Clear ();
		Engine.quit = false;
		Engine.buildScene = Build;
		Engine.Load (scene);
		Frame ();
	}

	public static void Main (string[] args)
	{
		foreach (var size in args.Where (a => char.IsDigit (a[0])).Select (a => a.Split ('x'))) {
			Screen.width = int.Parse (size[0]);
			Screen.height = int.Parse (size[1]);
		}
		PlayerPrefs.Load (PrefsFile);
		var player = new Player (args.FirstOrDefault (a => !char.IsDigit (a[0])) ?? "startup");
		Console.WriteLine (player.Show ());
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Console.WriteLine (player.Run (line));
		PlayerPrefs.Save (PrefsFile);
	}

	static void Build (string scene)
	{
		var camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AdMob> ();
		switch (scene) {
		case "startup":
			Script<Startup> (new GameObject ("Startup"));
			break;
		case "main":
			camera.transform.position = new Vector3 (0, 1, -14);
			var game = Script<main> (new GameObject ("main"));
			game.gameObject.AddComponent<AudioSource> ();
			game.ball = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				var ball = game.ball[i] = new GameObject ("ball");
				Engine.objects.Remove (ball);
				Script<TouchMonitor> (ball);
				ball.AddComponent<Rigidbody> ();
				ball.AddComponent<AudioSource> ();
				ball.AddComponent<SphereCollider> ();
			}
			var start = Script<StartPosition> (game.start_Position = new GameObject ("Start"));
			start.ballPositions = new float[4];
			start.ballatStart = new bool[4];
			start.gameObject.AddComponent<Collider> ();
			game.score = new GameObject ("score").AddComponent<TextMesh> ();
			game.timer = new GameObject ("timer").AddComponent<TextMesh> ();
			game.stage = new GameObject ("stage").AddComponent<TextMesh> ();
			game.target = new GameObject ("target").AddComponent<TextMesh> ();
			var goal = Script<basket> (game.GoalBasket = new GameObject ("GOAL"));
			goal.transform.position = new Vector3 (-3.8f, 3, 2);
			goal.gameObject.AddComponent<Collider> ().isTrigger = true;
			goal.gameObject.AddComponent<AudioSource> ();
			goal.txt = game.score;
			goal.net_basket = new GameObject ("net");
			goal.net_basket.AddComponent<Animation> ();
			new GameObject ("floor").AddComponent<Collider> ();
			break;
		case "levelclear":
			Script<levelclear> (new GameObject ("levelclear"));
			break;
		case "moreapp":
			Script<MoreApp> (new GameObject ("MoreApp"));
			break;
		case "closeAdvertisement":
			Script<closeAdvertisement> (new GameObject ("closeAdvertisement"));
			break;
		case "force":
			Script<force> (new GameObject ("cube")).gameObject.AddComponent<Rigidbody> ();
			break;
		case "basketSlider":
			Script<basketSlider> (new GameObject ("basket")).transform.position = new Vector3 (-3.8f, 3, 2);
			break;
		default:
			Engine.events.Add ("no scene " + scene);
			break;
		}
	}

	// Adds a script; the GUIStyle, Texture2D and AudioClip fields that the scene leaves empty get a blank
	// placeholder named after the field.
	static T Script<T> (GameObject target) where T : MonoBehaviour, new ()
	{
		var script = target.AddComponent<T> ();
		foreach (var field in typeof (T).GetFields ()) {
			if (field.FieldType != typeof (GUIStyle) && field.FieldType != typeof (Texture2D) && field.FieldType != typeof (AudioClip))
				continue;
			var placeholder = Activator.CreateInstance (field.FieldType);
			field.FieldType.GetProperty ("name").SetValue (placeholder, field.Name);
			field.SetValue (script, placeholder);
		}
		return script;
	}

	// Runs one command and returns what the screen then shows.
	public string Run (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		var rest = line.Trim ().Substring (words[0].Length).Trim ();
		try {
			switch (words[0]) {
			case "press":
				GUI.press = rest;
				Frame ();
				if (GUI.press != null) {
					GUI.press = null;
					return "no button " + rest;
				}
				break;
			case "type":
				GUI.typeField = int.Parse (words[1]);
				GUI.typed = words.Length > 2 ? rest.Substring (words[1].Length).Trim () : "";
				Frame ();
				GUI.typeField = 0;
				break;
			case "key":
				if (rest != "escape")
					return "no key " + rest;
				Input.keys.Add (KeyCode.Escape);
				Frame ();
				Input.keys.Clear ();
				break;
			case "swipe":
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = Point (words, 1) } };
				Frame ();
				Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = Point (words, 3) } };
				Frame ();
				Input.touches = new Touch[0];
				break;
			case "drag":
				Input.mousePosition = Point (words, 1);
				Input.fireDown = true;
				Frame ();
				Input.fireDown = false;
				Input.mousePosition = Point (words, 3);
				Input.fireUp = true;
				Frame ();
				Input.fireUp = false;
				break;
			case "wait":
				for (float t = float.Parse (words[1]); t > 0 && !Engine.quit; t -= Engine.step)
					Frame ();
				break;
			case "hit":
				var missing = words.Skip (1).Take (2).FirstOrDefault (name => Find (name) == null);
				if (missing != null)
					return "no object " + missing;
				Hit (Find (words[1]), Find (words[2]));
				Frame ();
				break;
			case "move":
				var moved = Find (words[1]);
				if (moved == null)
					return "no object " + words[1];
				moved.transform.position = new Vector3 (float.Parse (words[2]), float.Parse (words[3]), float.Parse (words[4]));
				Frame ();
				break;
			default:
				return "unknown command " + words[0];
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			return "cannot read " + line;
		}
		return Show ();
	}

	static Vector2 Point (string[] words, int at) => new Vector2 (float.Parse (words[at]), float.Parse (words[at + 1]));

	// An object by name; NAME#N picks the Nth of several objects of one name.
	public static GameObject Find (string name)
	{
		var parts = name.Split ('#');
		int nth = parts.Length > 1 ? int.Parse (parts[1]) : 1;
		return Engine.objects.Where (o => o.name == parts[0]).Skip (nth - 1).FirstOrDefault ();
	}

	// The physics engine reports a contact: a trigger where either side has a trigger collider.
	static void Hit (GameObject a, GameObject b)
	{
		Collider first = a.GetComponent<Collider> (), second = b.GetComponent<Collider> ();
		if (first?.isTrigger == true || second?.isTrigger == true) {
			Engine.Send (a, "OnTriggerEnter", second);
			Engine.Send (b, "OnTriggerEnter", first);
		} else {
			Engine.Send (a, "OnCollisionEnter", new Collision { gameObject = b });
			Engine.Send (b, "OnCollisionEnter", new Collision { gameObject = a });
		}
	}

	// One frame; a frame that loads a scene is followed by the new scene's first frame.
	static void Frame ()
	{
		for (var scene = Engine.scene; !Engine.quit; scene = Engine.scene) {
			Engine.Frame ();
			if (Engine.scene == scene)
				break;
		}
	}

	// The scene's name when it changed, the GUI of the last frame, the TextMesh texts, the objects that moved
	// and what happened, a line repeated printed once with its count.
	public string Show ()
	{
		var lines = new List<string> ();
		if (Engine.scene != shownScene) {
			lines.Add ("scene " + (shownScene = Engine.scene));
			shownAt.Clear ();
		}
		lines.AddRange (GUI.drawn);
		foreach (var o in Engine.objects.Where (o => o.GetComponent<TextMesh> () != null))
			lines.Add (o.name + ": " + o.GetComponent<TextMesh> ().text);
		foreach (var o in Engine.objects) {
			var at = o.transform.position.ToString ();
			if (!shownAt.TryGetValue (o, out var was) || was != at)
				lines.Add (o.name + " at " + (shownAt[o] = at));
		}
		for (int i = 0, j; i < Engine.events.Count; i = j) {
			for (j = i; j < Engine.events.Count && Engine.events[j] == Engine.events[i]; j++) { }
			lines.Add (Engine.events[i] + (j - i > 1 ? " (x" + (j - i) + ")" : ""));
		}
		Engine.events.Clear ();
		return string.Join ("\n", lines);
	}
}
