using UnityEngine;

public class MoreApp : MonoBehaviour
{
	public Texture2D saibabaIMG;
	public Texture2D ShreenathjiIMG;
	public Texture2D SwamiNarayanIMG;
	public Texture2D TirupatiBalajiIMG;
	public Texture2D ValentineIMG;
	public Vector2 scrollPosition=Vector2.zero;
	public GUISkin skin;
	public Texture2D background;
	public Texture2D listBackground;
	public GUIStyle textStyle;
	// Use this for initialization
	void Start ()
	{
		// Ads are turned on but the banner kept off while this screen shows; Escape reverses both
		// before returning to the startup scene.
		Camera.mainCamera.SendMessage ("EnableAds");
		Camera.mainCamera.SendMessage ("DisableBannerAds");
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// GetKeyDown is true only on the frame the key goes down, so the scene load is requested
		// once.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Camera.mainCamera.SendMessage ("DisableAds");
			Camera.mainCamera.SendMessage ("DisableBannerAds");
			Application.LoadLevelAsync ("startup");
			
		}
	}
	void OnGUI ()
	{
		GUI.Label (new Rect(0,0,Screen.width,40),"Loading..");
		
	}
}
