/*
 * Tests the startup scene through a Player driver: each test seeds saved prefs, shows the screen
 * or runs commands, then checks the screen text and the prefs left behind. Start clears all prefs
 * before seeding, so no test sees another's values. One test runs Player.Main in a temporary
 * folder with console input and output redirected, restoring the directory and output afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class StartupTests
{
	// A player in the scene, started with these saved prefs ("Key=Value ...").
	public static Player Start (string scene, string prefs = "")
	{
		PlayerPrefs.DeleteAll ();
		// Each "Key=Value" pair is split on '=' and its value parsed as an int, so "Level=4" sets
		// Level to 4; an empty string seeds nothing.
		foreach (var pair in prefs.Split (' ', StringSplitOptions.RemoveEmptyEntries))
			PlayerPrefs.SetInt (pair.Split ('=')[0], int.Parse (pair.Split ('=')[1]));
		return new Player (scene);
	}

	[Fact]
	public void StartButtonBeginsStageOne ()
	{
		var player = Start ("startup", "LastScore=0 Level=4");
		var screen = player.Show ();
		Assert.Contains ("Stage 1\nTarget : 30\nTime : 100\n[startgame1Style]\n[moreStyle]", screen);
		Assert.DoesNotContain ("continueStyle", screen);
		Assert.Contains ("ad EnableBannerAds", screen);
		Assert.Contains ("scene main", player.Run ("press startgame1Style"));
		// A new game is expected to reset Goals, Level and LastScore to 0 and set target 30 and
		// time 100, whatever Level was seeded.
		Assert.Equal ((0, 0, 0, 30, 100), (PlayerPrefs.GetInt ("Goals", -1), PlayerPrefs.GetInt ("Level"), PlayerPrefs.GetInt ("LastScore"), PlayerPrefs.GetInt ("Target"), PlayerPrefs.GetInt ("TimeLimit")));
	}

	[Fact]
	public void ContinueResumesTheSavedStage ()
	{
		var player = Start ("startup", "LastScore=7 Level=2 Target=120 TimeLimit=85");
		Assert.Contains ("[continueStyle]\n[startgameStyle]", player.Show ());
		Assert.Contains ("scene main", player.Run ("press continueStyle"));
		// Continuing is expected to copy LastScore (7) into Goals and keep Level, Target and
		// TimeLimit.
		Assert.Equal ((7, 2, 120, 85), (PlayerPrefs.GetInt ("Goals"), PlayerPrefs.GetInt ("Level"), PlayerPrefs.GetInt ("Target"), PlayerPrefs.GetInt ("TimeLimit")));
	}

	[Fact]
	public void QuitKeepsFiveKeysForTheNextRun ()
	{
		var folder = Directory.CreateTempSubdirectory ().FullName;
		var (cwd, output) = (Environment.CurrentDirectory, Console.Out);
		try {
			Environment.CurrentDirectory = folder;
			File.WriteAllText (Player.PrefsFile, "Goals=9\nHighScore=12\nLevel=1\nLastScore=5\nTimeLimit=90\nTarget=70\nBallPosition=4\n");
			Console.SetOut (new StringWriter ());
			Console.SetIn (new StringReader ("press quitStyle\npress moreStyle\n"));
			Player.Main (new string[0]);
			Assert.Equal ("startup", Engine.scene);
			// Of the seven keys written, only these five, in this order, are expected to remain
			// after quitting.
			Assert.Equal (new[] { "HighScore=12", "Level=1", "LastScore=5", "TimeLimit=90", "Target=70" }, File.ReadAllLines (Player.PrefsFile));
			var screen = new StringWriter ();
			Console.SetOut (screen);
			// The second run starts from the five kept keys and is expected to offer continue
			// without adding keys.
			Console.SetIn (new StringReader ("key escape\n"));
			Player.Main (new string[0]);
			Assert.Contains ("[continueStyle]", screen.ToString ());
			Assert.Equal (5, File.ReadAllLines (Player.PrefsFile).Length);
		} finally {
			Environment.CurrentDirectory = cwd;
			Console.SetOut (output);
		}
	}

	[Fact]
	public void AdCallsReachOnlyTheAdActivity ()
	{
		var player = Start ("startup");
		var activity = (AdmobActivity)UnityPlayer.currentActivity;
		Assert.True (activity.banner);
		foreach (var call in new[] { "EnableAds", "DisableBannerAds", "DisableAds" })
			Camera.mainCamera.SendMessage (call);
		Assert.Contains ("ad EnableAds\nad DisableBannerAds\nad DisableAds", player.Show ());
		Assert.False (activity.banner || activity.ads);
		// With a plain Activity instead of an AdmobActivity, ad messages are expected to print
		// nothing.
		UnityPlayer.currentActivity = new Activity ();
		Camera.mainCamera.SendMessage ("EnableBannerAds");
		Assert.DoesNotContain ("ad ", player.Show ());
	}
}
