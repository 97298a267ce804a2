/*
 * Result screen shown after a stage. It reads the run's state from PlayerPrefs, saves a new high
 * score, and checks goals against the target table for the current level. When the target is
 * reached, it advances the level, saves the next stage's time and target, and offers resume.
 * Otherwise it reports failure and offers a retry that restores the previous total. Both outcomes
 * offer new game, more apps and quit.
 */
using UnityEngine;

public class levelclear : MonoBehaviour
{
	int[] timelimits;
	int[] targets;
	
	int level;
	int goals;
	bool clear;
	int lastScore;
	int buttonHeight;
	int buttonWidth;
	int highScore;
	int limit;
	int target;
	public Texture2D background;
	public GUIStyle textStyle;
	public GUIStyle resumeStyle;
	public GUIStyle newStyle;
	public GUIStyle moreStyle;
	public GUIStyle quitStyle;
	public GUIStyle retryStyle;
	// Use this for initialization
	void Start ()
	{
		Camera.mainCamera.SendMessage ("EnableBannerAds");
		goals = PlayerPrefs.GetInt ("Goals", 0);
		level = PlayerPrefs.GetInt ("Level", 0);
		highScore = PlayerPrefs.GetInt ("HighScore", 0);
		lastScore = PlayerPrefs.GetInt ("LastScore", 0);
		limit = PlayerPrefs.GetInt ("TimeLimit", 0);
		target = PlayerPrefs.GetInt ("Target", 0);
		// The high score is saved at once, so it survives even if the player leaves without
		// pressing quit.
		if (goals > highScore) {
			PlayerPrefs.SetInt ("HighScore", goals);
			highScore = goals;
		}
		
		// There are 25 stages, indexed by the saved Level 0 to 24. Targets are running goal
		// totals, because Goals carries over between stages.
		timelimits = new int[25];
		targets = new int[25];
		
		timelimits [0] = 100;
		timelimits [1] = 90;
		timelimits [2] = 85;
		timelimits [3] = 80;
		timelimits [4] = 70;
		timelimits [5] = 65;
		timelimits [6] = 60;
		timelimits [7] = 60;
		timelimits [8] = 60;
		timelimits [9] = 60;
		timelimits [10] = 60;
		timelimits [11] = 60;
		timelimits [12] = 60;
		timelimits [13] = 60;
		timelimits [14] = 60;
		timelimits [15] = 60;
		timelimits [16] = 60;
		timelimits [17] = 60;
		timelimits [18] = 60;
		timelimits [19] = 60;
		timelimits [20] = 60;
		timelimits [21] = 60;
		timelimits [22] = 60;
		timelimits [23] = 60;
		timelimits [24] = 60;
		
		targets [0] = 30;
		targets [1] = 70;
		targets [2] = 120;
		targets [3] = 180;
		targets [4] = 250;
		targets [5] = 330;
		targets [6] = 420;
		targets [7] = 520;
		targets [8] = 640;
		
		targets [9] = 780;
		targets [10] = 900;
		targets [11] = 1050;
		targets [12] = 1200;
		targets [13] = 1360;
		targets [14] = 1480;
		targets [15] = 1620;
		targets [16] = 1780;
		targets [17] = 1950;
		targets [18] = 2150;
		targets [19] = 2400;
		targets [20] = 2650;
		targets [21] = 2900;
		targets [22] = 3200;
		targets [23] = 3500;
		targets [24] = 4000;
		
		// Requiring level < 24 keeps level+1 inside both tables. For example, 35 goals at level 0
		// meets target 30, so level becomes 1 and 35, 90 and 70 are saved as LastScore, TimeLimit
		// and Target.
		if (level < targets.Length - 1 && goals >= targets [level]) {
			clear = true;
			level++;
			PlayerPrefs.SetInt ("LastScore",goals);
			PlayerPrefs.SetInt ("Level", level);
			
			PlayerPrefs.SetInt ("TimeLimit", timelimits [level]);
			
			PlayerPrefs.SetInt ("Target", targets [level]);
			
			// Rereading keeps these fields in step with the newly saved values, so BeforeQuit
			// writes back the advanced stage.
			highScore = PlayerPrefs.GetInt ("HighScore", 0);
			lastScore = PlayerPrefs.GetInt ("LastScore", 0);
			limit = PlayerPrefs.GetInt ("TimeLimit", 0);
			target = PlayerPrefs.GetInt ("Target", 0);
		}
		buttonHeight=Screen.height/12;
		buttonWidth=(int)(buttonHeight*3.68f);
	
	}
	void OnGUI ()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background);
		GUI.BeginGroup (new Rect (Screen.width/2-buttonWidth/2,Screen.height/5.5f, buttonWidth, Screen.height-(Screen.height/5.5f)));
		GUI.Label (new Rect (0,0,buttonWidth,20),"Score : "+goals,textStyle);
		
		if (clear) {
			GUI.Label (new Rect (0,20,buttonWidth,20),"High Score : "+highScore,textStyle);
			// Level has already been incremented here, so it reads as the 1-based number of the
			// stage just finished. targets[level] is therefore the next stage's goal: after stage
			// 1 this shows "Stage 1 Clear" and "Next Target : 70".
			GUI.Label (new Rect (0, 40, buttonWidth,20),"Stage "+level+" Clear",textStyle);
			GUI.Label (new Rect (0, 60, buttonWidth,20),"Next Target : "+targets [level],textStyle);
			GUI.Label (new Rect (0, 80, buttonWidth,20),"Time : "+timelimits [level],textStyle);
			if (GUI.Button (new Rect (0, 100, buttonWidth, buttonHeight), "",resumeStyle)) {
				
				// These keys already hold these values from Start, so resume only reloads "main".
				PlayerPrefs.SetInt ("Level", level);
				PlayerPrefs.SetInt ("TimeLimit", timelimits [level]);
				PlayerPrefs.SetInt ("Target", targets [level]);
				Application.LoadLevel ("main");
			}
			if (GUI.Button (new Rect (0, buttonHeight+110, buttonWidth, buttonHeight), "",newStyle)) {
				
				// A new game resets to the first table entry and zeroes both score keys, so
				// Startup later hides its continue button.
				PlayerPrefs.SetInt ("Level", 0);
				PlayerPrefs.SetInt ("TimeLimit", timelimits [0]);
				PlayerPrefs.SetInt ("Target", targets [0]);
				PlayerPrefs.SetInt ("Goals", 0);
				PlayerPrefs.SetInt ("LastScore",0);
				Application.LoadLevel ("main");
			}
			if (GUI.Button (new Rect (0, 2*buttonHeight+120, buttonWidth, buttonHeight), "",moreStyle)) {
				Application.LoadLevel ("moreapp");
			}
			
			if (GUI.Button (new Rect (0, 3*buttonHeight+130, buttonWidth, buttonHeight), "",quitStyle)) {
				BeforeQuit ();
			}
		} else {
			// Level was not incremented on failure, so 1 is added to show the stage number the
			// player just attempted.
			GUI.Label (new Rect (0, 20, buttonWidth,20),"Stage "+(level+1)+" Failed",textStyle);
			GUI.Label (new Rect (0,40,buttonWidth,20),"High Score : "+highScore,textStyle);
			GUI.Label (new Rect (0, 60, buttonWidth,20),"Stage Target : "+targets [level],textStyle);
			GUI.Label (new Rect (0, 80, buttonWidth,20),"Time : "+timelimits [level],textStyle);
			if (GUI.Button (new Rect (0, 100, buttonWidth, buttonHeight), "", retryStyle)) {
				
				PlayerPrefs.SetInt ("Level", level);
				PlayerPrefs.SetInt ("TimeLimit", timelimits [level]);
				PlayerPrefs.SetInt ("Target", targets [level]);
				// Goals goes back to the total saved at the last clear. Any goals scored in the
				// failed attempt are discarded.
				PlayerPrefs.SetInt ("Goals", lastScore);
				Application.LoadLevel ("main");
			}
			if (GUI.Button (new Rect (0, buttonHeight+110, buttonWidth, buttonHeight), "", newStyle)) {
				
				PlayerPrefs.SetInt ("Level", 0);
				PlayerPrefs.SetInt ("TimeLimit", timelimits [0]);
				PlayerPrefs.SetInt ("Target", targets [0]);
				PlayerPrefs.SetInt ("Goals", 0);

				
				PlayerPrefs.SetInt ("LastScore",0);
				Application.LoadLevel ("main");
			}
			if (GUI.Button (new Rect (0, 2*buttonHeight+120, buttonWidth, buttonHeight), "",moreStyle)) {
				Application.LoadLevel ("moreapp");
			}
			
			if (GUI.Button (new Rect (0, 3*buttonHeight+130, buttonWidth, buttonHeight), "",quitStyle)) {
				BeforeQuit ();
			}
		}
		GUI.EndGroup ();
	}
	void BeforeQuit ()
	{
		// As in Startup, every key is wiped and only these five fields are restored, so Goals is
		// lost on quit.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("HighScore", highScore);
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("LastScore",lastScore);
		PlayerPrefs.SetInt ("TimeLimit", limit);
		PlayerPrefs.SetInt ("Target", target);
		Application.Quit ();
	}
	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			BeforeQuit ();
		}
	}
}
