/*
 * Physics test panel. OnGUI edits force and mass as text and applies an upward force. Update
 * records the peak rise above the start position, and resetObj puts the body back at rest.
 */
using UnityEngine;

public class force : MonoBehaviour
{

	string forceY = "100";
	string mass = "1.0";
	float time;
	float maxHeight;
	Vector3 startPosition;
	// Use this for initialization
	void Start ()
	{
		startPosition = transform.position;
		resetObj ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		// Each new peak restarts the timer. After 5 seconds with no higher point, the readout
		// drops back to zero.
		if (maxHeight < (transform.position.y - startPosition.y)) {
			maxHeight = (transform.position.y - startPosition.y);
			time = 0;
		}
		if (time > 5) {
			maxHeight = 0;
		}
	}
	void OnGUI ()
	{
		
		GUI.Box (new Rect (16.0f, 16.0f, 60.0f, 24.0f), "Force Y:");
		GUI.Box (new Rect (16.0f, 48.0f, 60.0f, 24.0f), "Mass:");
		forceY = GUI.TextField (new Rect (80.0f, 16.0f, 64.0f, 24.0f), forceY);
		mass = GUI.TextField (new Rect (80.0f, 48.0f, 64.0f, 24.0f), mass);
		if (GUI.Button (new Rect (16.0f, 80.0f, 128.0f, 24.0f), "Apply Force!")) {

			// Non-numeric text in either field applies no force.
			float m;
			// The force must parse as a whole number, so "100.5" applies nothing even though mass
			// accepts decimals.
			int f;
			if (float.TryParse (mass, out m) && int.TryParse (forceY, out f)) {
				rigidbody.mass = m;
				rigidbody.AddForce (Vector3.up * f);
			}
		}
		if (GUI.Button (new Rect (16.0f, 112.0f, 128.0f, 24.0f), "Reset")) {
			resetObj ();
		}
		GUI.Box (new Rect (16.0f, 144.0f, 128.0f, 24.0f), "Max Height: " + maxHeight.ToString ("f4") + "m");
	}
	void resetObj ()
	{
		maxHeight = 0;
		//Stop Movement
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		//Reset Position
		transform.position = startPosition;

		// Sleeping the body keeps it still at the start until the next force wakes it.
		rigidbody.Sleep ();
	}
}
