// Stand-in for Unity's input, GUI, sound, animation and text (UnityEngine). Nothing is drawn or heard: the GUI
// records what it draws, and sounds and animations are reported to the player.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class Texture2D : Object { }
	public class GUISkin : Object { }

	public class GUIStyle
	{
		public string name { get; set; }
	}

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip) => Engine.events.Add ("sound " + clip.name);
	}

	public class Animation : Component
	{
		public void Play (string animation) => Engine.events.Add ("animation " + animation + " on " + name);
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	// Records what each frame draws; the player sets the button to click and the text to type in a field.
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string> ();
		public static string press, typed;
		public static int typeField, fields;

		public static void DrawTexture (Rect position, Texture2D image) { }
		public static void BeginGroup (Rect position) { }
		public static void EndGroup () { }
		public static void Label (Rect position, string text, GUIStyle style = null) => drawn.Add (text);
		public static void Box (Rect position, string text) => drawn.Add (text);

		public static bool Button (Rect position, string text, GUIStyle style = null)
		{
			var label = text != "" ? text : style?.name;
			drawn.Add ("[" + label + "]");
			if (press != label)
				return false;
			press = null;
			return true;
		}

		public static string TextField (Rect position, string text)
		{
			if (++fields == typeField)
				text = typed;
			drawn.Add ("<" + text + ">");
			return text;
		}
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// The player sets what is held in a frame and clears it after.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool fireDown, fireUp;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> (), heldBefore = new HashSet<KeyCode> ();

		public static int touchCount => touches.Length;
		public static bool GetKey (KeyCode key) => keys.Contains (key);
		public static bool GetKeyDown (KeyCode key) => keys.Contains (key) && !heldBefore.Contains (key);
		public static bool GetButtonDown (string buttonName) => buttonName == "Fire1" && fireDown;
		public static bool GetButtonUp (string buttonName) => buttonName == "Fire1" && fireUp;
	}
}
