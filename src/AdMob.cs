/*
 * Bridges the Unity C# side to Java methods on the running Android activity by calling them
 * through JNI. Each public method follows the same steps. It attaches the thread, reads
 * UnityPlayer's static currentActivity, looks up a no-argument void method on the plugin activity
 * class, and calls it only when the current activity is an instance of that class. The methods
 * share no state and repeat every lookup on each call, so they can be called in any order.
 */
using UnityEngine;
using System;

public class AdMob : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	/// <summary>
	/// Asks the Java activity to turn ads on; if the activity is not the plugin class, nothing
	/// happens.
	/// </summary>
	public void EnableAds()
	{
		
		// Registers the calling thread with the Java VM so that the JNI calls below can run from
		// it.
		AndroidJNI.AttachCurrentThread ();
		
		IntPtr unityPlayer = AndroidJNI.FindClass ("com/unity3d/player/UnityPlayer");
		// The descriptor "Landroid/app/Activity;" matches a static field named currentActivity
		// whose type is android.app.Activity.
		IntPtr currentActivityID = AndroidJNI.GetStaticFieldID (unityPlayer, "currentActivity", "Landroid/app/Activity;");
		IntPtr currentActivity = AndroidJNI.GetStaticObjectField (unityPlayer, currentActivityID);
		
		IntPtr admobPluginClass = AndroidJNI.FindClass ("com/basketballmania/game/AdmobActivity");
		// The descriptor "()V" selects a Java method that takes no parameters and returns void,
		// and the name must match the Java method exactly.
		IntPtr admobPluginEnableAds = AndroidJNI.GetMethodID (admobPluginClass, "EnableAds", "()V");
		
		// IsInstanceOf also accepts subclasses of the plugin class. When the test fails, the
		// method returns without calling Java and reports nothing to the caller.
		if (AndroidJNI.IsInstanceOf (currentActivity, admobPluginClass)) {
			// CallVoidMethod needs an argument array. Because the signature has no parameters, its
			// single entry is never read.
			jvalue[] jv = new jvalue[1];
			
			AndroidJNI.CallVoidMethod (currentActivity, admobPluginEnableAds, jv);
		} 
	}

	/// <summary>
	/// Follows the same lookup and guard steps as EnableAds, but calls the Java DisableAds method.
	/// </summary>
	public void DisableAds()
	{
		
		AndroidJNI.AttachCurrentThread ();
		
		IntPtr unityPlayer = AndroidJNI.FindClass ("com/unity3d/player/UnityPlayer");
		IntPtr currentActivityID = AndroidJNI.GetStaticFieldID (unityPlayer, "currentActivity", "Landroid/app/Activity;");
		IntPtr currentActivity = AndroidJNI.GetStaticObjectField (unityPlayer, currentActivityID);
		
		IntPtr admobPluginClass = AndroidJNI.FindClass ("com/basketballmania/game/AdmobActivity");
		IntPtr admobPluginDisableAds = AndroidJNI.GetMethodID (admobPluginClass, "DisableAds", "()V");
		
		if (AndroidJNI.IsInstanceOf (currentActivity, admobPluginClass)) {
			jvalue[] jv = new jvalue[1];
			
			AndroidJNI.CallVoidMethod (currentActivity, admobPluginDisableAds, jv);
		} 
    }

    /// <summary>
    /// Follows the same steps to call EnableBannerAds on the plugin activity.
    /// </summary>
    public void EnableBannerAds()
    {

        AndroidJNI.AttachCurrentThread();

        IntPtr unityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        IntPtr currentActivityID = AndroidJNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
        IntPtr currentActivity = AndroidJNI.GetStaticObjectField(unityPlayer, currentActivityID);

        IntPtr admobPluginClass = AndroidJNI.FindClass("com/basketballmania/game/AdmobActivity");
        IntPtr admobPluginEnableBannerAds = AndroidJNI.GetMethodID(admobPluginClass, "EnableBannerAds", "()V");

        if (AndroidJNI.IsInstanceOf(currentActivity, admobPluginClass))
        {
            jvalue[] jv = new jvalue[1];

            AndroidJNI.CallVoidMethod(currentActivity, admobPluginEnableBannerAds, jv);
        }
    }

    /// <summary>
    /// Follows the same steps to call DisableBannerAds. It is skipped silently when the activity
    /// type does not match.
    /// </summary>
    public void DisableBannerAds()
    {

        AndroidJNI.AttachCurrentThread();

        IntPtr unityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        IntPtr currentActivityID = AndroidJNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
        IntPtr currentActivity = AndroidJNI.GetStaticObjectField(unityPlayer, currentActivityID);

        IntPtr admobPluginClass = AndroidJNI.FindClass("com/basketballmania/game/AdmobActivity");
        IntPtr admobPluginDisableBannerAds = AndroidJNI.GetMethodID(admobPluginClass, "DisableBannerAds", "()V");

        if (AndroidJNI.IsInstanceOf(currentActivity, admobPluginClass))
        {
            jvalue[] jv = new jvalue[1];

            AndroidJNI.CallVoidMethod(currentActivity, admobPluginDisableBannerAds, jv);
        }
    }

    /// <summary>
    /// Follows the same steps to call the Java showLeadboltAd method, with no arguments and no
    /// return value.
    /// </summary>
    public void showLeadboltAd()
    {

        AndroidJNI.AttachCurrentThread();

        IntPtr unityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        IntPtr currentActivityID = AndroidJNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
        IntPtr currentActivity = AndroidJNI.GetStaticObjectField(unityPlayer, currentActivityID);

        IntPtr admobPluginClass = AndroidJNI.FindClass("com/basketballmania/game/AdmobActivity");
        IntPtr admobPluginShowLeadboltAd = AndroidJNI.GetMethodID(admobPluginClass, "showLeadboltAd", "()V");

        if (AndroidJNI.IsInstanceOf(currentActivity, admobPluginClass))
        {
            jvalue[] jv = new jvalue[1];

            AndroidJNI.CallVoidMethod(currentActivity, admobPluginShowLeadboltAd, jv);
        }
    }

    /// <summary>
    /// Follows the same steps to call closeLeadboltAd. Like every method here, it works only when
    /// the running activity is the plugin class.
    /// </summary>
    public void closeLeadboltAd()
    {

        AndroidJNI.AttachCurrentThread();

        IntPtr unityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        IntPtr currentActivityID = AndroidJNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
        IntPtr currentActivity = AndroidJNI.GetStaticObjectField(unityPlayer, currentActivityID);

        IntPtr admobPluginClass = AndroidJNI.FindClass("com/basketballmania/game/AdmobActivity");
        IntPtr admobPluginCloseLeadboltAd = AndroidJNI.GetMethodID(admobPluginClass, "closeLeadboltAd", "()V");

        if (AndroidJNI.IsInstanceOf(currentActivity, admobPluginClass))
        {
            jvalue[] jv = new jvalue[1];

            AndroidJNI.CallVoidMethod(currentActivity, admobPluginCloseLeadboltAd, jv);
        }
    }

}
