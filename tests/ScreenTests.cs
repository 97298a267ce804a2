/*
 * Starts the result, more-apps, ad, force and slider scenes through StartupTests.Start with a
 * prefs string, then checks what Player prints, the PlayerPrefs left behind, the stub activity's
 * ad flags and the cube's Rigidbody. Every screen assertion relies on the order Show prints in:
 * scene line, GUI, TextMesh texts, moved objects, then events.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	static Player Start (string scene, string prefs = "") => StartupTests.Start (scene, prefs);
	/// <summary>
	/// Goals defaults to -1, so a result of -1 means the key is no longer stored, which is told
	/// apart from a stored zero.
	/// </summary>
	static (int, int, int, int, int) Saved () => (PlayerPrefs.GetInt ("Goals", -1), PlayerPrefs.GetInt ("LastScore"), PlayerPrefs.GetInt ("Level"), PlayerPrefs.GetInt ("TimeLimit"), PlayerPrefs.GetInt ("Target"));

	[Fact]
	public void ClearedStageSavesTheNextOne ()
	{
		// 35 goals against a target of 30 clears stage 1: the target rises from 30 to 70, the time
		// limit falls from 100 to 90 and Level goes from 0 to 1.
		var player = Start ("levelclear", "Goals=35 LastScore=0 Level=0 TimeLimit=100 Target=30");
		Assert.Contains ("Score : 35\nHigh Score : 35\nStage 1 Clear\nNext Target : 70\nTime : 90\n[resumeStyle]\n[newStyle]", player.Show ());
		Assert.Equal ((35, 35, 1, 90, 70), Saved ());
		// Resuming loads main, whose TextMeshes must show the values just saved.
		Assert.Contains ("scene main\nscore: 35\ntimer: 90\nstage: STAGE 2", player.Run ("press resumeStyle"));
		player = Start ("levelclear", "Goals=35 LastScore=0 Level=0 TimeLimit=100 Target=30");
		// The same cleared screen is left with escape instead, which quits and leaves Goals
		// unstored while HighScore keeps the 35.
		player.Run ("key escape");
		Assert.True (Engine.quit);
		Assert.Equal ((-1, 35, 1, 90, 70), Saved ());
		Assert.Equal (35, PlayerPrefs.GetInt ("HighScore"));
	}

	[Fact]
	public void FailedStageRaisesTheHighScoreAndRetriesFromLastScore ()
	{
		// 50 goals fall short of the target of 70, so stage 2 fails, and the high score rises from
		// 40 to 50.
		var player = Start ("levelclear", "Goals=50 LastScore=35 Level=1 TimeLimit=90 Target=70 HighScore=40");
		Assert.Contains ("Stage 2 Failed\nHigh Score : 50\nStage Target : 70\nTime : 90\n[retryStyle]", player.Show ());
		Assert.Equal (50, PlayerPrefs.GetInt ("HighScore"));
		Assert.Contains ("scene main", player.Run ("press retryStyle"));
		// A retry puts Goals back to LastScore, 35, and keeps the stage's other values.
		Assert.Equal ((35, 35, 1, 90, 70), Saved ());
		// New game resets everything to stage one: no goals, a limit of 100 and a target of 30.
		Start ("levelclear", "Goals=50 LastScore=35 Level=1").Run ("press newStyle");
		Assert.Equal ((0, 0, 0, 100, 30), Saved ());
	}

	[Fact]
	public void LastStageIsNeverCleared ()
	{
		// Level 24 is stage 25; even 9000 goals fail it and Level stays at 24.
		Assert.Contains ("Stage 25 Failed", Start ("levelclear", "Goals=9000 Level=24").Show ());
		Assert.Equal (24, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void MoreAppsTurnsAdsOnAndEscapeReturns ()
	{
		var player = Start ("moreapp");
		Assert.Contains ("Loading..", player.Show ());
		// The ad calls made by the scene land on this activity through the AndroidJNI stub, which
		// records them in its flags.
		var activity = (AdmobActivity)UnityPlayer.currentActivity;
		Assert.True (activity.ads && !activity.banner);
		Assert.Contains ("scene startup", player.Run ("key escape"));
		Assert.False (activity.ads);
	}

	[Fact]
	public void AdScreenCountsDownThenPlays ()
	{
		var player = Start ("closeAdvertisement", "TimeLimit=100");
		Assert.Contains ("Closing ad in 10 seconds...\nMain Camera at (0, 0, 0)\ncloseAdvertisement at (0, 0, 0)\nad showLeadboltAd", player.Show ());
		// Waiting 5 seconds moves the countdown from 10 down to 4.
		Assert.Contains ("Closing ad in 4 seconds...", player.Run ("wait 5"));
		var screen = player.Run ("wait 6");
		Assert.Contains ("scene main", screen);
		Assert.Contains ("ad closeLeadboltAd", screen);
		// Once the ad closes, play resumes in main at double speed.
		Assert.Equal (2, Time.timeScale);
	}

	[Fact]
	public void ForceAppliesResetsAndMeasuresHeight ()
	{
		var player = Start ("force");
		var body = Player.Find ("cube").rigidbody;
		// Types 2.5 into the second text field; pressing Apply must set the mass to it and add an
		// upward force of 100.
		player.Run ("type 2 2.5");
		player.Run ("press Apply Force!");
		Assert.Equal ((2.5f, 100f), (body.mass, body.force.y));
		// Text that is not a number in the first field must neither log an error nor add force, so
		// force.y stays at 100.
		player.Run ("type 1 abc");
		Assert.DoesNotContain ("error", player.Run ("press Apply Force!"));
		Assert.Equal (100, body.force.y);
		// The shown maximum keeps the highest y reached, 2, after the cube moves back down, and
		// returns to 0 after 5.1 seconds.
		Assert.Contains ("Max Height: 2.0000m", player.Run ("move cube 0 2 0"));
		Assert.Contains ("Max Height: 2.0000m", player.Run ("move cube 0 0 0"));
		Assert.Contains ("Max Height: 0.0000m", player.Run ("wait 5.1"));
		player.Run ("move cube 0 1 0");
		body.velocity = Vector3.right;
		player.Run ("press Reset");
		// Reset must put the body to sleep, zero its velocity and set its height back to 0.
		Assert.True (body.asleep && body.velocity.x == 0 && body.transform.position.y == 0);
	}

	[Fact]
	public void SliderGoesBackAndForth ()
	{
		var player = Start ("basketSlider");
		// Checks the basket's x after 14 and then 16 seconds, so the assertions cover both
		// directions of travel.
		Assert.Contains ("basket at (-1.356", player.Run ("wait 14"));
		Assert.Contains ("basket at (-1.76", player.Run ("wait 2"));
	}
}
