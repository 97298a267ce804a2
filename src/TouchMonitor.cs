/*
 * Ball behaviour. Each instance takes its slot index from the PlayerPrefs counter "BallPosition"
 * and bumps that counter for the next one. On hitting "Start" after leaving, it snaps back
 * upright, motionless, at a fixed height and depth. On hitting "floor" in flight, it gets a
 * backward push and a bounce sound. On the floor while at start, it has its spin stopped.
 */
using UnityEngine;

public class TouchMonitor : MonoBehaviour
{
	public bool forceapply= false;
	public bool atstart=true;
	public AudioClip bounceClip;
	public int myPosition;
	// Use this for initialization
	void Start ()
	{
		myPosition = PlayerPrefs.GetInt ("BallPosition", 0);
		PlayerPrefs.SetInt ("BallPosition", myPosition+1);
	}

	void OnCollisionEnter (Collision collision)
	{
		
			if (collision.gameObject.name == "Start" && atstart==false) {
				transform.rotation = Quaternion.identity;
				rigidbody.velocity = Vector3.zero;
				transform.position = new Vector3(transform.position.x,0.8033175f,transform.position.z);
				transform.position = new Vector3(transform.position.x,transform.position.y,-7.958434f);
				rigidbody.freezeRotation = true;
				atstart = true;
				forceapply=false;
			
			}
		if (collision.gameObject.name == "floor" && atstart==false) {
			rigidbody.AddForce (new Vector3 (0, 0, -5));
			audio.PlayOneShot (bounceClip);
		} else if (collision.gameObject.name == "floor" && atstart==true) {
			transform.rotation = Quaternion.identity;
			rigidbody.velocity = Vector3.zero;
			rigidbody.freezeRotation = true;
		}
	}

	public void setPosition(int pos){
		myPosition=pos;
	}
}
