// Stand-in for the part of Unity (UnityEngine) that the game's scripts call: objects, components,
// scripts and the frame loop that calls their messages. It is not Unity; the player drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Copies a prefab with its scripts and components into the scene as NAME(Clone).
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be copied here, since the cast fails for a component.
			// Components are shallow copies, so arrays stay shared with the prefab, and no Awake
			// runs, unlike Unity.
			var source = (GameObject)(Object)original;
			var copy = new GameObject (source.name + "(Clone)") { layer = source.layer };
			copy.components.Clear ();
			foreach (var c in source.components) {
				var component = (Component)c.MemberwiseClone ();
				component.gameObject = copy;
				copy.components.Add (component);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}
	}

	public class GameObject : Object
	{
		public int layer;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform => GetComponent<Transform> ();
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public Animation animation => GetComponent<Animation> ();

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof (T));
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);

		public void SendMessage (string methodName) => SendMessage (methodName, new object[0]);
		public void SendMessage (string methodName, object value) => SendMessage (methodName, new[] { value });

		void SendMessage (string methodName, object[] args)
		{
			if (!Engine.Send (this, methodName, args))
				Engine.events.Add ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.GetComponent<AudioSource> ();
		public Animation animation => gameObject.animation;
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
		public void SendMessage (string methodName) => gameObject.SendMessage (methodName);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// The frame loop: Start once before a script's first Update, then Update, coroutines, LateUpdate, OnGUI.
	public static class Engine
	{
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		// What happened since the player last printed: sounds, animations, ad calls, logged errors.
		public static readonly List<string> events = new List<string> ();
		public static Action<string> buildScene;
		public static string scene, pendingScene;
		public static bool quit;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static readonly List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
		}

		public static void Load (string name)
		{
			objects.Clear ();
			started.Clear ();
			routines.Clear ();
			scene = name;
			pendingScene = null;
			buildScene (name);
		}

		/// <summary>
		/// Every frame counts as exactly 0.02 seconds of real time and Awake is never called,
		/// unlike Unity, whose frame times follow the clock and which calls Awake before Start.
		/// </summary>
		public static void Frame ()
		{
			Time.realtimeSinceStartup += step;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			var due = routines.ToList ();
			foreach (var script in scripts)
				if (started.Add (script))
					Call (script, "Start");
			foreach (var script in scripts)
				Call (script, "Update");
			foreach (var routine in due)
				if (routines.Contains (routine) && routine.until <= Time.time)
					Resume (routine);
			foreach (var script in scripts)
				Call (script, "LateUpdate");
			GUI.drawn.Clear ();
			GUI.fields = 0;
			foreach (var script in scripts)
				Call (script, "OnGUI");
			Input.heldBefore.Clear ();
			Input.heldBefore.UnionWith (Input.keys);
			if (pendingScene != null)
				Load (pendingScene);
		}

		// Calls a message method by name whatever its access; false where the script has none.
		public static bool Call (object script, string method, params object[] args)
		{
			var m = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try {
				m.Invoke (script, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				LogError (script, e.InnerException);
			}
			return true;
		}

		public static bool Send (GameObject target, string method, params object[] args)
		{
			bool received = false;
			foreach (var script in target.components.OfType<MonoBehaviour> ().ToList ())
				received |= Call (script, method, args);
			return received;
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			Resume (routine);
		}

		static void Resume (Routine routine)
		{
			try {
				if (routine.body.MoveNext ()) {
					routine.until = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
					return;
				}
			} catch (Exception e) {
				LogError (routine.owner, e);
			}
			routines.Remove (routine);
		}

		static void LogError (object script, Exception e) => events.Add ("error " + script.GetType ().Name + ": " + e.Message);
	}

	public static class Time
	{
		/// <summary>
		/// These are writable fields here; in Unity only timeScale can be set.
		/// </summary>
		public static float timeScale = 1, deltaTime, time, realtimeSinceStartup;
	}

	public static class Application
	{
		public static void LoadLevel (string name) => Engine.pendingScene = name;
		/// <summary>
		/// This loads at the end of the current frame, like LoadLevel, unlike Unity, where an async
		/// load spreads over later frames.
		/// </summary>
		public static void LoadLevelAsync (string name) => LoadLevel (name);
		public static void Quit () => Engine.quit = true;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) => ints.TryGetValue (key, out var value) ? value : defaultValue;
		public static void SetInt (string key, int value) => ints[key] = value;
		public static void DeleteAll () => ints.Clear ();

		// The player keeps them in a file of KEY=VALUE lines between runs.
		public static void Load (string path)
		{
			DeleteAll ();
			if (File.Exists (path))
				foreach (var line in File.ReadAllLines (path))
					ints[line.Split ('=')[0]] = int.Parse (line.Split ('=')[1]);
		}

		public static void Save (string path) => File.WriteAllLines (path, ints.Select (kv => kv.Key + "=" + kv.Value));
	}
}
