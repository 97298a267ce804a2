/*
 * Title menu that loads saved progress from PlayerPrefs and draws centred buttons. The buttons
 * either restore that progress or reset to stage 1 (target 30, time 100) before loading the "main"
 * scene. Other buttons open "moreapp" or quit. Quit and Escape both go through BeforeQuit.
 */
using UnityEngine;

public class Startup : MonoBehaviour
{
	int highScore;
	int level;
	int timelimit;
	int lastScore;
	int target;
	int buttonHeight;
	int buttonWidth;
	public GUIStyle continueStyle;
	public GUIStyle startgameStyle;
	public GUIStyle startgame1Style;
	public GUIStyle moreStyle;
	public GUIStyle quitStyle;
	public GUIStyle textStyle;
	public Texture2D background;
	// Use this for initialization
	void Start ()
	{
		Camera.mainCamera.SendMessage ("EnableBannerAds");
		highScore = PlayerPrefs.GetInt ("HighScore", 0);
		level = PlayerPrefs.GetInt ("Level", 0);
		lastScore=PlayerPrefs.GetInt ("LastScore", 0);
		timelimit = PlayerPrefs.GetInt ("TimeLimit", 0);
		target = PlayerPrefs.GetInt ("Target", target);
		// Button size follows screen height. For example, a 1200 px tall screen gives buttonHeight
		// 100 and buttonWidth 368.
		buttonHeight=Screen.height/12;
		buttonWidth=(int)(buttonHeight*3.68f);
		
	}
	void OnGUI ()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background);
		// The group is centred horizontally and starts at 1/5.5 of the screen height. Every rect
		// inside it is relative to the group's corner.
		GUI.BeginGroup (new Rect (Screen.width/2-buttonWidth/2,Screen.height/5.5f, buttonWidth, Screen.height-(Screen.height/5.5f)));
		GUI.Label (new Rect (0,0,buttonWidth,20),"Stage 1",textStyle);
		GUI.Label (new Rect (0,20,buttonWidth,20),"Target : 30",textStyle);
		GUI.Label (new Rect (0, 40, buttonWidth,20),"Time : 100",textStyle);
		
		// Continue only appears once a stage clear has saved a LastScore above zero. Otherwise
		// only the start button is drawn, in the same slot the new-game button would use.
		if (lastScore>0) {
			if (GUI.Button (new Rect (0, 80, buttonWidth, buttonHeight), "",continueStyle)) {
				PlayerPrefs.SetInt ("TimeLimit", timelimit);
				// Goals is seeded with the score from the last clear, so the next stage counts on
				// from that total.
				PlayerPrefs.SetInt ("Goals", lastScore);
				PlayerPrefs.SetInt ("Level", level);
				PlayerPrefs.SetInt ("Target", target);
				Application.LoadLevel ("main");
			}
			if (GUI.Button (new Rect (0, buttonHeight+95, buttonWidth, buttonHeight), "",startgameStyle)) {
					PlayerPrefs.SetInt ("Goals", 0);
					PlayerPrefs.SetInt ("Level", 0);
					PlayerPrefs.SetInt ("LastScore",0);
					
					PlayerPrefs.SetInt ("Target", 30);
					PlayerPrefs.SetInt ("TimeLimit", 100);
					Application.LoadLevel ("main");
			}
		} else {
			if (GUI.Button (new Rect (0, buttonHeight+95, buttonWidth, buttonHeight), "",startgame1Style)) {
				PlayerPrefs.SetInt ("Goals", 0);
				PlayerPrefs.SetInt ("Level", 0);
				PlayerPrefs.SetInt ("LastScore",0);
				
				PlayerPrefs.SetInt ("Target", 30);
				PlayerPrefs.SetInt ("TimeLimit", 100);
				Application.LoadLevel ("main");
			}
		}
		if (GUI.Button (new Rect (0, 2*buttonHeight+110, buttonWidth, buttonHeight), "",moreStyle)) {
				Application.LoadLevel ("moreapp");
		}
		
		if (GUI.Button (new Rect (0, 3*buttonHeight+125, buttonWidth, buttonHeight), "",quitStyle)) {
				BeforeQuit ();
		}
		GUI.EndGroup ();
	}
	void BeforeQuit ()
	{
		// All keys are wiped, and only the five values read in Start are written back. Keys such
		// as Goals and BallPosition do not survive the quit.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("HighScore", highScore);
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("LastScore",lastScore);
		PlayerPrefs.SetInt ("TimeLimit", timelimit);
		PlayerPrefs.SetInt ("Target", target);
		Application.Quit ();
	}
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			BeforeQuit ();
		}
	}
}
