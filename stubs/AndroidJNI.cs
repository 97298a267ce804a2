// Stand-in for Unity's AndroidJNI and the Java side that AdMob.cs reaches through it. Android and the ad
// networks are not rebuilt: Java classes are the C# classes below, and a handle is a place in a table of the
// objects, classes, fields and methods that it refers to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct jvalue
	{
		public IntPtr l;
	}

	public class Activity { }

	// The Java class com/unity3d/player/UnityPlayer: its static field holds the running activity.
	public static class UnityPlayer
	{
		public static Activity currentActivity;
	}

	// The game's activity: it shows no ads, keeps whether ads and the banner are on and reports each call.
	public class AdmobActivity : Activity
	{
		public bool ads, banner;
		public void EnableAds () => Report (ads = true);
		public void DisableAds () => Report (ads = false);
		public void EnableBannerAds () => Report (banner = true);
		public void DisableBannerAds () => Report (banner = false);
		public void showLeadboltAd () => Report (true);
		public void closeLeadboltAd () => Report (false);

		void Report (bool on, [CallerMemberName] string call = null) => Engine.events.Add ("ad " + call);
	}

	public static class AndroidJNI
	{
		static readonly Type[] classes = { typeof (UnityPlayer), typeof (AdmobActivity) };
		static readonly List<object> refs = new List<object> ();

		static IntPtr Ref (object target)
		{
			if (target == null)
				return IntPtr.Zero;
			if (!refs.Contains (target))
				refs.Add (target);
			return (IntPtr)(refs.IndexOf (target) + 1);
		}

		static T Deref<T> (IntPtr handle) where T : class => handle == IntPtr.Zero ? null : refs[(int)handle - 1] as T;

		public static int AttachCurrentThread () => 0;
		public static IntPtr FindClass (string name) => Ref (classes.FirstOrDefault (c => name.EndsWith ("/" + c.Name)));

		public static IntPtr GetStaticFieldID (IntPtr clazz, string name, string sig)
		{
			var field = Deref<Type> (clazz)?.GetField (name);
			return field != null && sig == "Landroid/app/" + field.FieldType.Name + ";" ? Ref (field) : IntPtr.Zero;
		}

		public static IntPtr GetStaticObjectField (IntPtr clazz, IntPtr fieldID) => Ref (Deref<FieldInfo> (fieldID)?.GetValue (null));
		public static IntPtr GetMethodID (IntPtr clazz, string name, string sig) => sig == "()V" ? Ref (Deref<Type> (clazz)?.GetMethod (name, Type.EmptyTypes)) : IntPtr.Zero;
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz) => Deref<Type> (clazz)?.IsInstanceOfType (Deref<object> (obj)) == true;
		public static void CallVoidMethod (IntPtr obj, IntPtr methodID, jvalue[] args) => Deref<MethodInfo> (methodID).Invoke (Deref<object> (obj), null);
	}
}
