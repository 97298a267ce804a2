/*
 * Plays the main scene from stage prefs by swiping, dragging, hitting and waiting, then checks the
 * ball clones' printed positions, their Rigidbody forces, the sounds reported, the slot flags on
 * Start and the PlayerPrefs saved at time-up or on quitting.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	const string Stage = "TimeLimit=100 Target=30 Goals=3 Level=0";
	/// <summary>
	/// Worked through the stub camera at (0, 1, -14) on a 1280x720 screen with a field of view of
	/// 60: screen x 277 gives a ray direction x of -0.582 per unit of depth, so at z -7.958 the ray
	/// reaches x -3.52, the slot of the ball that the swipe throws.
	/// </summary>
	const string FirstBallUp = "swipe 277 340 277 640";

	static Player Start (string prefs = Stage) => StartupTests.Start ("main", prefs);
	/// <summary>
	/// Throws a NullReferenceException when no object has that name.
	/// </summary>
	static T Get<T> (string name) where T : Component => Player.Find (name).GetComponent<T> ();

	[Fact]
	public void SwipeThrowsTheBallItBeginsOn ()
	{
		var player = Start ();
		var screen = player.Show ();
		Assert.Contains ("score: 3\ntimer: 100\nstage: STAGE 1\ntarget: TARGET 30", screen);
		Assert.Contains ("ball(Clone) at (3.507, 0.803, -7.958)", screen);
		screen = player.Run (FirstBallUp);
		Assert.Contains ("ball(Clone) at (-3.52, 2.303, -7.958)\nsound shootClip", screen);
		var ball = Get<Rigidbody> ("ball(Clone)");
		Assert.True (ball.force.y > 0 && ball.torque.x == 10000);
		Assert.False (Get<StartPosition> ("Start").ballatStart[0]);
		Assert.True (Get<main> ("main").gameStart);
		// The same start point, given as a mouse drag after the throw, must leave the thrown
		// ball's force unchanged, because its slot is no longer marked as holding a ball.
		player.Run ("drag 277 340 277 640");
		Assert.Equal (ball.force, Get<Rigidbody> ("ball(Clone)").force);
	}

	[Fact]
	public void SwipeOnNoBallThrowsNothingAndPlayGoesOn ()
	{
		var player = Start ();
		// The middle bottom of the screen meets no ball, and the swipe must not log an error.
		Assert.DoesNotContain ("error", player.Run ("swipe 640 100 640 300"));
		// Screen x 526 maps through the same camera to about x -1.1 at the balls' depth, so the
		// drag finds a ball and throws it.
		Assert.Contains ("sound shootClip", player.Run ("drag 526 340 526 640"));
	}

	[Fact]
	public void LongSwipeLiftsMoreThanShort ()
	{
		var player = Start ();
		player.Run (FirstBallUp);
		// A 40-pixel swipe, against the 300 pixels of FirstBallUp, must lift its ball less.
		player.Run ("swipe 526 340 526 380");
		Assert.True (Get<Rigidbody> ("ball(Clone)#1").force.y > Get<Rigidbody> ("ball(Clone)#2").force.y);
	}

	[Fact]
	public void TimeUpSavesTheGoalsAndShowsTheResult ()
	{
		var player = Start ("TimeLimit=2 Goals=3");
		player.Run (FirstBallUp);
		// A goal raises the score from 3 to 4 and plays the net animation.
		Assert.Contains ("sound goalClip\nanimation net_squeeze on net", player.Run ("hit ball(Clone) GOAL"));
		Assert.Contains ("score: 4\ntimer: 1", player.Run ("wait 0.5"));
		// With a time limit of 2, the time-up sound is the last event printed.
		Assert.EndsWith ("\nsound timeClip", player.Run ("wait 2.6"));
		Assert.Contains ("scene levelclear", player.Run ("wait 3"));
		// The 4 goals are saved before the result scene loads.
		Assert.Equal (4, PlayerPrefs.GetInt ("Goals"));
	}

	[Fact]
	public void PauseResumesTheCountdownOrQuitsToTheMenu ()
	{
		var player = Start (Stage + " HighScore=40");
		player.Run (FirstBallUp);
		var game = Get<main> ("main");
		float end = game.endTime;
		// Escape pauses play: time stops and the resume and quit buttons are drawn.
		Assert.Contains ("[resumeStyle]\n[quitStyle]", player.Run ("key escape"));
		Assert.Equal (0, Time.timeScale);
		player.Run ("wait 2");
		Assert.Contains ("ad DisableBannerAds", player.Run ("press resumeStyle"));
		// Each frame adds 0.02 seconds of real time, so 2 paused seconds plus the resume frame
		// push the end time back by a little over 2.
		Assert.InRange (game.endTime - end, 2, 2.1f);
		player.Run ("key escape");
		Assert.Contains ("scene startup", player.Run ("press quitStyle"));
		// Quitting keeps HighScore at 40, since 3 goals don't beat it, stores 3 as LastScore,
		// resets the limit and target to stage one and drops Goals.
		Assert.Equal ((40, 3, 100, 30, -1), (PlayerPrefs.GetInt ("HighScore"), PlayerPrefs.GetInt ("LastScore"), PlayerPrefs.GetInt ("TimeLimit"), PlayerPrefs.GetInt ("Target"), PlayerPrefs.GetInt ("Goals", -1)));
	}

	/// <summary>
	/// At level 0 the goal stays at its built x of -3.8; from level 1 on it must have moved to
	/// about -3.384 after 1 second.
	/// </summary>
	[Theory]
	[InlineData (0, -3.8f)]
	[InlineData (1, -3.384f)]
	public void GoalMovesFromStageTwo (int level, float x)
	{
		var player = Start ("TimeLimit=100 Level=" + level);
		player.Run (FirstBallUp);
		player.Run ("wait 1");
		Assert.Equal (x, Player.Find ("GOAL").transform.position.x, 2);
	}

	[Fact]
	public void BallReturnsToItsSlot ()
	{
		var player = Start ();
		player.Run (FirstBallUp);
		Assert.Contains ("sound bounceClip", player.Run ("hit ball(Clone) floor"));
		// Hitting the floor must leave force.z at -5 + 90 × 0.00155 = -4.8605, checked to 3
		// decimals.
		Assert.Equal (-5, Get<Rigidbody> ("ball(Clone)").force.z - 90 * 0.00155f, 3);
		// Touching Start sets the ball back to the slot height 0.803 and marks slot 0 as filled,
		// so the ball can be thrown again.
		Assert.Contains ("ball(Clone) at (-3.52, 0.803, -7.958)", player.Run ("hit ball(Clone) Start"));
		Assert.True (Get<StartPosition> ("Start").ballatStart[0]);
		Assert.Contains ("sound shootClip", player.Run (FirstBallUp));
	}
}
