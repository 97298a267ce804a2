/*
 * Goal counter. It starts from the saved Goals total. Each ball clone entering the trigger adds
 * one, plays a sound, refreshes the text and animates the net.
 */
using UnityEngine;

public class basket : MonoBehaviour
{
	public TextMesh txt;
	public GameObject net_basket;
	public int score;
	public AudioClip goalClip;
	// Use this for initialization
	void Start ()
	{
		score = PlayerPrefs.GetInt ("Goals");
	}
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.name=="ball(Clone)")
		{
			score++;
			audio.PlayOneShot (goalClip);
			txt.text=""+score;
			net_basket.animation.Play("net_squeeze");
		}
	}

}
