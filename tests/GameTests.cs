/*
 * Plays the game through its frame loop and checks the ball's state, the control's counters,
 * texts, sounds, ads and the save file. Each test starts from a fresh court and resets the shared
 * statics first, so tests run one at a time. Key presses last one 0.02 s frame, and the helpers
 * turn seconds into frame counts, run until a condition holds, sweep a value for its range, and
 * time Space presses so a throw comes out near a wanted angle and force.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] //The scripts share static state

/// <summary>
/// Plays the game on the court that example/ builds, with key presses and frames of the stand-in.
/// </summary>
public class GameTests
{
	readonly Court court;
	readonly Ball ball;
	readonly GameControl control;

	public GameTests()
	{
		Engine.Clear();
		// Cleared so the new court's GameControl takes the static slot; while one is set, a later
		// GameControl leaves it alone, as the save test shows.
		Ball.ball = null;
		GameControl.control = null;
		Advertisement.ready = true;
		Advertisement.shown = 0;
		Application.hasQuit = false;
		// A new empty folder per test, so no save carries over.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		court = Court.Build();
		ball = court.ball;
		control = GameControl.control;
	}

	/// <summary>
	/// Input.Release at the end of the frame lifts the key again.
	/// </summary>
	static void Press(KeyCode key)
	{
		Input.Press(key);
		Engine.Frame();
	}

	/// <summary>
	/// Rounds to frames: Wait(0.04f) runs 2 frames, Wait(1) runs 50.
	/// </summary>
	static void Wait(float seconds)
	{
		for(int frames = (int)Math.Round(seconds / Engine.step); frames > 0; frames--)
		{
			Engine.Frame();
		}
	}

	/// <summary>
	/// Checks before each frame and gives up after 1000 frames (20 s) without failing; the asserts
	/// that follow catch a condition that never held.
	/// </summary>
	static void Until(Func<bool> done)
	{
		for(int frames = 0; frames < 1000 && !done(); frames++)
		{
			Engine.Frame();
		}
	}

	//Lowest and highest value over the seconds
	static (float, float) Sweep(Func<float> value, float seconds)
	{
		float min = value(), max = value();
		// Truncates, so a float quotient just under a whole number loses a frame.
		for(int frames = (int)(seconds / Engine.step); frames > 0; frames--)
		{
			Engine.Frame();
			min = Math.Min(min, value());
			max = Math.Max(max, value());
		}
		return (min, max);
	}

	//Presses Space on the frame whose swept value comes nearest the wanted one
	static void PressAt(Func<float> swept, float wanted, float tolerance)
	{
		float last = swept();
		Engine.Frame();
		// 2 * now - last extrapolates one frame ahead at the current rate: last 0.40, now 0.45
		// gives 0.50. The press acts on the following frame, when the value should be about there.
		while(Math.Abs(2 * swept() - last - wanted) > tolerance)
		{
			last = swept();
			Engine.Frame();
		}
		Press(KeyCode.Space);
	}

	//From the start spot: runs, aims at once, then throws with about that angle and force
	void Throw(float angle, float force)
	{
		// The first Space starts the run; the second stops it and starts aiming on the next frame.
		Press(KeyCode.Space);
		Press(KeyCode.Space);
		PressAt(() => ball.throwAngle, angle, 0.02f);
		PressAt(() => ball.throwForce, force, 0.07f);
	}

	/// <summary>
	/// Velocity (0, 1, 1) * 10.35 from about z -16 reaches the trigger's z 3 after roughly 1.84 s,
	/// at y ≈ 0.5 + 19.0 - 16.5 ≈ 3.0, inside its 2.7 to 3.3.
	/// </summary>
	const float scoringForce = 10.35f; //Reaches the hoop from the start spot

	static int[] Saved()
	{
		// Reads 4-byte ints in BitConverter's byte order and drops any partial tail; the order is
		// score, tries, high score, streak.
		byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/playerInfo.nix");
		return Enumerable.Range(0, bytes.Length / 4).Select(i => BitConverter.ToInt32(bytes, i * 4)).ToArray();
	}

	[Fact]
	public void SpaceStartsAZigzagRunThatResetsAtTheFoulLine()
	{
		// The game starts with the menu open, so Escape closes it before play.
		Press(KeyCode.Escape);
		Assert.False(control.menuOpen);
		Press(KeyCode.Space);
		// Set so the next second moves the ball 1 in z (50 frames).
		ball.runDir = true;
		float z = ball.transform.position.z;
		Wait(1);
		Assert.True(ball.running);
		Assert.Equal(z + 1, ball.transform.position.z, 3);
		Assert.Equal("Ball_bounce", ball.GetComponent<Animation>().playing);
		Assert.Contains(ball.animAudio.clip, ball.animClips);
		Assert.True(ball.animAudio.isPlaying);
		Wait(0.1f);
		Assert.False(ball.runDir);
		Wait(2);
		Assert.True(ball.runDir);
		Until(() => ball.canStart);
		Assert.Equal(new Vector3(0, 0.5f, -16), ball.transform.position);
		Assert.Equal(3, control.tries);
	}

	[Fact]
	public void SpaceWhileRunningStopsAndSweepsTheAimWithItsTrajectory()
	{
		Press(KeyCode.Escape);
		Press(KeyCode.Space);
		Wait(0.5f);
		Press(KeyCode.Space);
		Vector3 stop = ball.transform.position;
		Assert.True(ball.aiming);
		Assert.Equal(stop, ball.throwPosition);
		(float min, float max) = Sweep(() => ball.throwAngle, 2.2f);
		Assert.InRange(min, -1, -0.95f);
		Assert.InRange(max, 0.95f, 1);
		Assert.Equal(stop, ball.transform.position);
		Assert.Equal(stop, court.arrow.transform.position);
		Assert.True(court.trajectory.enabled);
		// Point 29 must match the parabola at t = 29 / |v|, so the trajectory's points are spaced
		// 1 / |v| seconds apart.
		Vector3 velocity = new Vector3(ball.throwAngle, 1, 1) * ball.throwForce;
		float t = 29 / velocity.magnitude;
		Vector3 end = stop + velocity * t + new Vector3(0, -9.81f, 0) * (0.5f * t * t);
		Assert.True(Vector3.Distance(end, court.trajectory.GetPosition(29)) < 0.001f);
	}

	[Fact]
	public void SpaceWhileAimingHoldsTheAngleAndSweepsThePower()
	{
		Press(KeyCode.Escape);
		Press(KeyCode.Space);
		Press(KeyCode.Space);
		Wait(0.3f);
		Press(KeyCode.Space);
		float angle = ball.throwAngle;
		(float min, float max) = Sweep(() => ball.throwForce, 2.7f);
		Assert.InRange(min, 3, 3.1f);
		Assert.InRange(max, 11.9f, 12);
		Assert.Equal(angle, ball.throwAngle);
	}

	[Fact]
	public void SpaceAtPowerThrowsTheBall()
	{
		Press(KeyCode.Escape);
		Throw(0.5f, 8);
		Assert.True(ball.airborne);
		Assert.False(ball.rb.isKinematic);
		Assert.Equal(new Vector3(ball.throwAngle, 1, 1) * ball.throwForce, ball.rb.velocity);
	}

	[Fact]
	public void AThrowThroughTheHoopScoresByDistanceAndCostsNoTry()
	{
		Press(KeyCode.Escape);
		Throw(0, scoringForce);
		Until(() => ball.scored || !ball.airborne);
		// From about 19 units away, beyond the 14-unit band, the score is 3.
		Assert.Equal(3, control.score);
		Assert.Equal(1, control.scoreStreak);
		Until(() => ball.canStart);
		Assert.Equal(3, control.tries);
	}

	[Fact]
	public void ScoreTriggerBandsScoreOncePerThrow()
	{
		Vector3 hoop = court.hoop.transform.position;
		foreach((float distance, int points) in new[] { (14f, 3), (8f, 2), (7.9f, 1) })
		{
			control.score = 0;
			// Reset per band so each band starts unscored and in flight.
			ball.scored = false;
			ball.airborne = true;
			ball.throwPosition = hoop - new Vector3(0, 0, distance);
			for(int pass = 0; pass < 2; pass++)
			{
				// Moving out first empties the ball's inside set, so the next frame is a fresh
				// OnTriggerEnter; the second pass shows the scored flag blocks a second count.
				ball.transform.position = hoop + new Vector3(0, 5, 0);
				Engine.Frame();
				ball.transform.position = hoop;
				Engine.Frame();
				Assert.Equal(points, control.score);
			}
		}
	}

	[Fact]
	public void AMissCostsATryAndEndsTheStreakAndEachHitPlaysItsSound()
	{
		Press(KeyCode.Escape);
		// Preset so the miss has a streak to clear.
		control.scoreStreak = 2;
		Throw(0, 3);
		Until(() => !ball.airborne);
		Assert.Equal(2, control.tries);
		Assert.Equal(0, control.scoreStreak);
		Assert.StartsWith("floor", ball.ballAudio.clip.name);
		Until(() => ball.canStart);
		// Moving the ball onto a tagged box enters it next frame and sends OnCollisionEnter;
		// "Hoop" finds the left rim, the first one tagged so.
		foreach((string tag, string clip) in new[] { ("Hoop", "rim"), ("Wall", "backboard") })
		{
			ball.transform.position = GameObject.FindGameObjectWithTag(tag).transform.position;
			Engine.Frame();
			Assert.StartsWith(clip, ball.ballAudio.clip.name);
		}
		Assert.Equal(2, control.tries);
	}

	[Fact]
	public void ThreeScoresInARowGiveATry()
	{
		Press(KeyCode.Escape);
		for(int i = 0; i < 3; i++)
		{
			Throw(0, scoringForce);
			Until(() => ball.canStart);
		}
		// Three scores of 3; the third in a row clears the streak and raises tries from 3 to 4.
		Assert.Equal(9, control.score);
		Assert.Equal(0, control.scoreStreak);
		Assert.Equal(4, control.tries);
	}

	[Fact]
	public void EveryThirdLostGameResetsTheBallAndOpensTheMenuWithAnAd()
	{
		Press(KeyCode.Escape);
		// Reopening the menu shows the first ad.
		Press(KeyCode.Escape);
		Assert.Equal(1, Advertisement.shown);
		Press(KeyCode.Escape);
		control.score = 5;
		control.tries = 1;
		Throw(0, 3);
		Until(() => ball.canStart);
		Assert.Equal((0, 3, 2), (control.score, control.tries, control.adCounter));
		// Tries at 0 counts as a lost game on the next frame; the counter goes 2, then 1, and the
		// third loss shows an ad, opens the menu and leaves it at 3.
		control.tries = 0;
		Engine.Frame();
		Assert.Equal(1, control.adCounter);
		Assert.False(control.menuOpen);
		// Starts a run so the reset to canStart on the next loss can be seen.
		Press(KeyCode.Space);
		control.tries = 0;
		Engine.Frame();
		Assert.True(ball.canStart);
		Assert.True(control.menuOpen);
		Assert.Equal(2, Advertisement.shown);
		Assert.Equal(3, control.adCounter);
	}

	[Fact]
	public void AHigherScoreBecomesTheHighScoreAndIsSaved()
	{
		control.score = 4;
		Engine.Frame();
		Assert.Equal(4, control.highScore);
		// Index 2 of the save is the high score.
		Assert.Equal(4, Saved()[2]);
	}

	[Fact]
	public void ScoreManagerShowsScoreHighScoreAndTries()
	{
		control.score = 2;
		control.tries = 1;
		Wait(0.04f);
		Assert.Equal("Score 2", court.scores.sScore.text);
		Assert.Equal("High score 2", court.scores.hScore.text);
		Assert.Equal("Tries 1", court.scores.triesText.text);
	}

	[Fact]
	public void RClickAfterLandingAndLeavingTheCourtResetTheBall()
	{
		Vector3 start = ball.transform.position;
		Press(KeyCode.Escape);
		Press(KeyCode.Space);
		Wait(0.5f);
		Press(KeyCode.R);
		Assert.True(ball.canStart);
		Assert.Equal(start, ball.transform.position);
		Throw(0, 3);
		// R is ignored in flight; only a click after landing resets.
		Press(KeyCode.R);
		Assert.True(ball.airborne);
		Until(() => !ball.airborne);
		Input.Click();
		Engine.Frame();
		Assert.True(ball.canStart);
		Assert.True(ball.rb.isKinematic);
		Assert.Equal(Vector3.zero, ball.rb.velocity);
		Assert.Equal(start, ball.transform.position);
		ball.transform.position = new Vector3(0, 0.5f, -31);
		Engine.Frame();
		Assert.Equal(start, ball.transform.position);
	}

	[Fact]
	public void ThePauseMenuStopsTheBallAndTheMusic()
	{
		Assert.True(control.menuOpen);
		// Space does nothing while the menu is open.
		Press(KeyCode.Space);
		Assert.True(ball.canStart);
		Press(KeyCode.Escape);
		Assert.Equal(0, control.menu.alpha);
		Assert.True(ball.camAudio.isPlaying);
		Press(KeyCode.Space);
		Press(KeyCode.Menu);
		Assert.True(control.menuOpen);
		Assert.Equal(1, Advertisement.shown);
		Assert.False(ball.camAudio.isPlaying);
		Vector3 stop = ball.transform.position;
		// While paused a click moves nothing and the run state stays as it was.
		Input.Click();
		Wait(0.5f);
		Assert.Equal(stop, ball.transform.position);
		Assert.True(ball.running);
		// For each stage, Space advances it and Escape pauses at once; the swept value then holds,
		// and no further ad is shown.
		foreach(Func<float> swept in new Func<float>[] { () => ball.throwAngle, () => ball.throwForce })
		{
			Press(KeyCode.Escape);
			Press(KeyCode.Space);
			Press(KeyCode.Escape);
			float held = swept();
			Wait(0.5f);
			Assert.Equal(held, swept());
		}
		Assert.Equal(1, Advertisement.shown);
	}

	[Fact]
	public void NoAdIsShownWhenNoneIsReady()
	{
		Advertisement.ready = false;
		Press(KeyCode.Escape);
		Press(KeyCode.Escape);
		Assert.True(control.menuOpen);
		Assert.Equal(0, Advertisement.shown);
		Assert.False(control.canShowAd);
	}

	[Fact]
	public void SaveWritesFourValuesThatTheFirstGameControlLoadsWhenItWakes()
	{
		(control.score, control.tries, control.highScore, control.scoreStreak) = (1, 2, 5, 2);
		control.Save();
		Assert.Equal(new[] { 1, 2, 5, 2 }, Saved());
		GameObject second = new GameObject();
		second.tag = "Second";
		// A second GameControl while one is set is taken out of the scene, so its tag can't be
		// found.
		second.AddComponent<GameControl>();
		Assert.Same(control, GameControl.control);
		Assert.Null(GameObject.FindGameObjectWithTag("Second"));
		GameControl.control = null;
		// Added outside a scene load, so its Awake runs at once and loads the saved values.
		GameControl woken = new GameObject().AddComponent<GameControl>();
		Assert.Equal((1, 2, 5, 2), (woken.score, woken.tries, woken.highScore, woken.scoreStreak));
		File.WriteAllBytes(Application.persistentDataPath + "/playerInfo.nix", new byte[8]); //Cut short, as by an interrupted save
		// Two ints in the file, then Load runs out of bytes on the third.
		Assert.Throws<EndOfStreamException>(() => control.Load());
		control.Save(); //The short file is closed again, so it can be saved over
		Assert.Equal(new[] { 1, 2, 5, 2 }, Saved());
	}

	[Fact]
	public void QuitSavesAndQuits()
	{
		control.score = 2;
		control.QuitGame();
		Assert.True(Application.hasQuit);
		Assert.Equal(2, Saved()[0]);
	}

	[Fact]
	public void TheCameraFollowsTheBallSmoothly()
	{
		Vector3 from = court.cam.transform.position;
		ball.transform.position = new Vector3(0, 0.5f, -10);
		// The camera keeps the start offset (0, 5.22, -5) from the ball: ball at z -10 gives a
		// target at z -15.
		Vector3 target = new Vector3(0, 5.72f, -15);
		Engine.Frame();
		float moved = Vector3.Distance(from, court.cam.transform.position);
		// One frame moves it some, but less than half the way.
		Assert.InRange(moved, 0.001f, Vector3.Distance(from, target) / 2);
		Wait(3);
		Assert.True(Vector3.Distance(target, court.cam.transform.position) < 0.05f);
	}
}
