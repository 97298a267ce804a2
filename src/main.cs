/*
 * Runs a ball-throwing level in Unity: it spawns four balls, loads score, level, time limit and
 * target from PlayerPrefs, and starts a real-time countdown on the first throw. Each frame, Update
 * picks a ball by raycast from a touch or mouse press and records where the press started and
 * ended. On release, DoInput turns that swipe into an impulse and a spin on the picked ball.
 * Pausing stops time and shows resume and quit buttons in OnGUI; resuming moves endTime forward by
 * the paused span. When the countdown runs out, the score is saved and the level clear scene
 * loads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]



public class main : MonoBehaviour {
	
	public GameObject[] ball;

	/// <summary>
	/// Parsed on every throw and used as the impulse multiplier, 90.
	/// </summary>
	private string forceFactor = "90";
	
	/// <summary>
	/// 256 is bit 8; Start inverts it so raycasts hit every layer except layer 8.
	/// </summary>
	private int layerMask = 256;
	public GameObject current_ball;
	public GameObject start_Position;
	
	private Vector3 touchStart;
	private Vector3 touchEnd;

	public TextMesh score;
	public TextMesh timer;
	public TextMesh stage;
	public TextMesh target;

	public int level;

	public int timelimit;
	public float endTime;

	public bool gameStart = false;

	private RaycastHit hit;
	/// <summary>
	/// Stays equal to timelimit until the first throw sets gameStart.
	/// </summary>
	private int timeLeft;

	private float moveFactor = 0.2f;

	public GameObject GoalBasket;

	/// <summary>
	/// Either +1 or -1; it sets which way the basket slides along x.
	/// </summary>
	private int dir = 1;

	public AudioClip shootClip;
	public AudioClip timeClip;

	public bool ispause = false;
	public float pauseTime;
	private int buttonHeight;
	private int buttonWidth;

	public GUIStyle quitStyle;
	public GUIStyle resumeStyle;

	private int highScore;
	private int lastScore;
	private bool isTimeUp = false;

	/// <summary>
	/// Only the score is written here; the timeUP coroutine calls it just before leaving the scene.
	/// </summary>
	public virtual void saveGameState(){
		PlayerPrefs.SetInt("Goals",int.Parse(score.text));
		//other variables will be saved in BeforeQuit() because they only need to be saved when game quits.

	}

	public virtual void LoadGameState(){
		score.text = PlayerPrefs.GetInt("Goals").ToString();
		level = PlayerPrefs.GetInt("Level");
	}

	public virtual void Start ()
	{

		Camera.mainCamera.SendMessage("DisableBannerAds");
		setatStart();
		layerMask = ~layerMask;

		buttonHeight = Screen.height/12;
		// Buttons keep a 3.68:1 shape, e.g. a 1200-pixel-high screen gives 100 by 368 pixels.
		buttonWidth = (int)(buttonHeight * 3.68f);
		lastScore = PlayerPrefs.GetInt("Goals");
		highScore = PlayerPrefs.GetInt("HighScore");

		// Sets timeScale to 2 for play; the endTime it shifts here is replaced on the first throw.
		resumeGame();
		
	}
	
	// coroutine time up
	public virtual IEnumerator timeUP() 
	{
		// WaitForSeconds counts scaled time, so at timeScale 2 this takes about 2.5 real seconds,
		// and it stops while paused.
		yield return new WaitForSeconds(5);
		saveGameState();
		Application.LoadLevel("levelclear");
		
	}
	
	// set variables at the start of the level
	
	public virtual void setatStart(){
		// Resets the shared slot counter before the four balls are placed at fixed x positions on
		// one row.
		PlayerPrefs.SetInt("BallPosition",0);
		Instantiate(ball[0],new Vector3(-3.519552F, 0.8033175F, -7.958434F), Quaternion.identity);
		Instantiate(ball[1],new Vector3(-1.100624F, 0.8033175F, -7.958434F), Quaternion.identity);
		Instantiate(ball[2],new Vector3(1.202969F, 0.8033175F, -7.958434F), Quaternion.identity);
		Instantiate(ball[3],new Vector3(3.507142F, 0.8033175F, -7.958434F), Quaternion.identity);
		
		
		// time
		timelimit = PlayerPrefs.GetInt("TimeLimit");
		timer.text = timelimit.ToString();
		timeLeft = timelimit;
		
		// score & level
		score.text = PlayerPrefs.GetInt("Goals").ToString();
		level = PlayerPrefs.GetInt("Level");
		stage.text = "STAGE " + (level + 1).ToString();
		
		//target
		target.text = "TARGET " + PlayerPrefs.GetInt("Target").ToString();
	}

	public virtual void pauseGame(){
		Camera.mainCamera.SendMessage("EnableBannerAds");
		pauseTime = Time.realtimeSinceStartup;
		Time.timeScale = 0;
		ispause = true;
	}

	public virtual void resumeGame(){
		Camera.mainCamera.SendMessage("DisableBannerAds");
		// Keeps the remaining time unchanged, e.g. paused at 30 s and resumed at 42 s moves
		// endTime 12 s later.
		endTime = endTime + (Time.realtimeSinceStartup - pauseTime);
		ispause = false;
		// The game runs at double speed, so Time.deltaTime and physics steps are doubled.
		Time.timeScale = 2;
	}

	public virtual void OnGUI(){

		if(ispause){
			// The resume button sits above the screen centre and quit sits one button height below
			// it.
			if(GUI.Button(new Rect(Screen.width/2 - buttonWidth/2, Screen.height/2 - buttonHeight, buttonWidth , buttonHeight),"",resumeStyle )){
				resumeGame();
			}
			
			if(GUI.Button(new Rect(Screen.width/2 - buttonWidth/2, Screen.height/2 + buttonHeight, buttonWidth , buttonHeight),"",quitStyle )){
				BeforeQuit();
			}

		}
	}

	// now saving of score happen after the game is over, need to call saveGameState for iterations
	public virtual void BeforeQuit(){
		// Read first because DeleteAll below would erase it; every key not set again afterwards,
		// such as Goals, is lost.
		int target = PlayerPrefs.GetInt("Target");

		PlayerPrefs.DeleteAll();

		PlayerPrefs.SetInt("HighScore",highScore);
		PlayerPrefs.SetInt("Level",level);
		PlayerPrefs.SetInt("LastScore",lastScore);
		PlayerPrefs.SetInt("TimeLimit",timelimit);

		PlayerPrefs.SetInt("Target",target);

		Application.LoadLevel("startup");
	}

	public virtual void Update ()
	{
		// Writing remaining time
		
		if(gameStart && !ispause)
			timeLeft = (int)(endTime - Time.realtimeSinceStartup);
		
		
		// The sound and the coroutine start once, on the first frame that time is below zero; the
		// level change follows five seconds later.
		if(timeLeft < 0){
			if(!isTimeUp){
				isTimeUp = true;
				audio.PlayOneShot(timeClip);
				StartCoroutine(timeUP());
			}
		}
		else
			timer.text = timeLeft.ToString();
		
		// END time
		
		//ESCAPE KEY
		if(Input.GetKey(KeyCode.Escape)){
			// GetKey is true on every frame the key is held, so this runs again each of those
			// frames.
			pauseGame();
		}
		//END ESCAPE KEY
		
		if(Input.touchCount > 0 && ! ispause){
			// Only the first touch is read; extra fingers are ignored.
			Touch touch = Input.touches[0];
			
			Ray myRay = Camera.main.ScreenPointToRay(touch.position);
			
			if (Physics.Raycast(myRay, out hit,Mathf.Infinity,layerMask))
			{
				
				// Hits on other objects leave current_ball as it was, so the last picked ball
				// stays selected.
				if(hit.collider.gameObject.name == "ball(Clone)")
					current_ball = hit.collider.gameObject;
				
			}
			
			if(touch.phase == TouchPhase.Began)
				touchStart = touch.position;
			
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				touchEnd = touch.position;
				
				
				DoInput();
				
			}
		}
		
		// The mouse path does the same picking and swipe recording as the touch path above.
		if(Input.GetButtonDown("Fire1") && ! ispause){
			
			Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(myRay, out hit,Mathf.Infinity,layerMask))
			{
				
				if(hit.collider.gameObject.name == "ball(Clone)")
					current_ball = hit.collider.gameObject;
				
			}
			
			
			touchStart = Input.mousePosition;
		}
		
		if(Input.GetButtonUp("Fire1") && ! ispause){
			touchEnd = Input.mousePosition;
			
			DoInput();
			
			
		}


		// Only from the second stage (level 1) on does the basket move, at moveFactor units per
		// scaled second, e.g. 0.4 units per real second at timeScale 2.
		if(level >= 1 && gameStart && ! ispause){			
			if(GoalBasket.transform.position.x <= -1.177667F)
				dir = dir * -1;
			if(GoalBasket.transform.position.x >= -6.450397F)
				dir = dir * -1;
			
			Vector3 temp = GoalBasket.transform.position;
			temp.x = temp.x + dir * moveFactor * Time.deltaTime;
			GoalBasket.transform.position = temp;
		}
	}
	
	
	
	
	
	public virtual void DoInput()
	{
		// A release before any ball was picked throws nothing.
		if(current_ball == null)
			return;
		Vector3 touchStartVector3 = new Vector3(0, 0, 0);
		
		
		
		Vector3 touchEndVector3 = new Vector3(0, 0, 0);
		
		// Both points are placed just in front of the camera, so the world distances between them
		// are tiny; the y thresholds below are in these units.
		touchStart.z = Camera.main.nearClipPlane - 0.1F;
		touchEnd.z = Camera.main.nearClipPlane - 0.09F;
		
		
		touchStartVector3 = Camera.main.ScreenToWorldPoint(touchStart);
		touchEndVector3 = Camera.main.ScreenToWorldPoint(touchEnd);
		
		
		Vector3 directionVector3 = Vector3.zero;

		float f = 0;
		
		//Sideway Velocity
		
		
		if(touchStartVector3.x >= 0)
			f = (touchEndVector3.x - touchStartVector3.x) * 100 * current_ball.transform.position.x / 5343.701F;
		else
			f = (touchStartVector3.x - touchEndVector3.x) * 100 * current_ball.transform.position.x / 5343.701F;
		
		
		#region THROWING ANGLES
		// The upward swipe length picks a fixed up and forward direction; e.g. a rise of 0.05
		// falls in (0.049, 0.056] and, times 90, gives impulse y 0.792 and z 0.1719. Downward
		// swipes fall into the last branch.
		if(touchEndVector3.y - touchStartVector3.y > 0.075F)
			directionVector3 = new Vector3(f, 0.0097F, 0.00155F);
		
		//Outer ENd :D		
		else if((touchEndVector3.y - touchStartVector3.y > 0.063F) && (touchEndVector3.y - touchStartVector3.y <= 0.075F))
			directionVector3 = new Vector3(f, 0.0095F, 0.00156F);
		
		//Mid Outer STart
		else if((touchEndVector3.y - touchStartVector3.y > 0.056F) && (touchEndVector3.y - touchStartVector3.y <= 0.063F))
			directionVector3 = new Vector3(f, 0.009F, 0.00165F);
		
		else if((touchEndVector3.y - touchStartVector3.y > 0.049F) && (touchEndVector3.y - touchStartVector3.y <= 0.056F))
			directionVector3 = new Vector3(f, 0.0088F, 0.00191F);
		
		else if((touchEndVector3.y - touchStartVector3.y > 0.042F) && (touchEndVector3.y - touchStartVector3.y <= 0.049F))
			directionVector3 = new Vector3(f, 0.0086F, 0.00192F);
		// MidOuter END
		
		//MID START
		else if((touchEndVector3.y - touchStartVector3.y > 0.035F) && (touchEndVector3.y - touchStartVector3.y <= 0.042F))
			directionVector3 = new Vector3(f, 0.0085F, 0.00185F);
		
		else if((touchEndVector3.y - touchStartVector3.y > 0.028F) && (touchEndVector3.y - touchStartVector3.y <= 0.035F))
			directionVector3 = new Vector3(f, 0.0085F, 0.00175F);
		
		else if((touchEndVector3.y - touchStartVector3.y > 0.021F) && (touchEndVector3.y - touchStartVector3.y <= 0.028F))
			directionVector3 = new Vector3(f, 0.0085F, 0.00175F);
		//Mid End
		
		
		
		//Inner Start
		else if((touchEndVector3.y - touchStartVector3.y > 0.014F) && (touchEndVector3.y - touchStartVector3.y <= 0.021F))
			directionVector3 = new Vector3(f/5343.701F, 0.0075F, 0.00156F);
		
		else if((touchEndVector3.y - touchStartVector3.y > 0.007F) && (touchEndVector3.y - touchStartVector3.y <= 0.014F))
			directionVector3 = new Vector3(f, 0.0001F, 0.00007F);
		
		else if((touchEndVector3.y - touchStartVector3.y > 0.003F) && (touchEndVector3.y - touchStartVector3.y <= 0.007F))
			directionVector3 = new Vector3(f , 0.0001F, 0.00007F);
		
		else if((touchEndVector3.y - touchStartVector3.y <= 0.003F))
			directionVector3 = new Vector3(f , 0.0001F, 0.00007F);
		#endregion THROWING ANGLES
		
		var ballMonitor = (TouchMonitor)current_ball.GetComponent(typeof(TouchMonitor));
		// Only a ball still at its start spot is thrown; after time runs out it gets no force, but
		// its flags are still cleared and its slot is reported through setAtStartFalse.
		if(ballMonitor.atstart){
			current_ball.rigidbody.freezeRotation = false;
			if(timeLeft > 0){
				Vector3 temp = current_ball.transform.position;
				temp.y = temp.y + 1.5F;
				current_ball.transform.position=temp;
				
			current_ball.rigidbody.AddForce(directionVector3*int.Parse(forceFactor),ForceMode.Impulse);
			current_ball.rigidbody.AddTorque(10000F,0F,0F);
			audio.PlayOneShot(shootClip);
			}
			ballMonitor.atstart = false;
			ballMonitor.forceapply = true;
			start_Position.SendMessage("setAtStartFalse", ballMonitor.myPosition);
		}
		// The first release starts the countdown, so time only runs from then.
		if(!gameStart){
			gameStart = true;
			endTime = Time.realtimeSinceStartup + timelimit;
		}
		
	}
	
	/// <summary>
	/// Returns the same multiplier DoInput uses, 90.
	/// </summary>
	public virtual int getForceFactor()
	{
		return int.Parse(forceFactor);
	}
}
