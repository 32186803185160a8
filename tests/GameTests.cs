using System.IO;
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

	public GameTests()
	{
		Engine.Clear();
		Ball.ball = null;
		GameControl.control = null;
		Advertisement.ready = true;
		Advertisement.shown = 0;
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		court = Court.Build();
		ball = court.ball;
	}

	static void Press(KeyCode key)
	{
		Input.Press(key);
		Engine.Frame();
	}

	static void Wait(float seconds)
	{
		for(int frames = (int)System.Math.Round(seconds / Engine.step); frames > 0; frames--)
		{
			Engine.Frame();
		}
	}

	[Fact]
	public void EscapeClosesTheMenuAndSpaceRunsTheBallForward()
	{
		Press(KeyCode.Escape);
		Assert.False(GameControl.control.menuOpen);
		Press(KeyCode.Space);
		float z = ball.transform.position.z;
		Wait(1);
		Assert.True(ball.running);
		Assert.Equal(z + 1, ball.transform.position.z, 3);
	}
}
