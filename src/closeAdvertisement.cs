/*
 * Shows an ad with a countdown label for ten seconds. It then closes the ad, doubles the time
 * scale and loads the "main" scene.
 */
using UnityEngine;

public class closeAdvertisement : MonoBehaviour
{
	float endTime;
	float life;
	int timeLeft;
	// Use this for initialization
	void Start ()
	{
		Camera.mainCamera.SendMessage ("showLeadboltAd");
		life=10;
		endTime=Time.time+life;
		Time.timeScale=1;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		timeLeft=Mathf.FloorToInt(endTime-Time.time);
		if(timeLeft<0){
			Camera.mainCamera.SendMessage ("closeLeadboltAd");
			Time.timeScale=2;
			Application.LoadLevel("main");
		
		}
	
	}
	void OnGUI ()
	{
		GUI.Label(new Rect(0,0,200,50),"Closing ad in "+ timeLeft +" seconds...");
	}
}
