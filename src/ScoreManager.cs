using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Runs the game rules each physics step: high score, game over and streak bonus.
/// </summary>
public class ScoreManager : MonoBehaviour 
{
	//Texts to display scores and tries
	public Text sScore;
	public Text hScore;
	public Text triesText;

	void FixedUpdate()
	{
		//Updates each score text display
		sScore.text = "Score " + GameControl.control.score;
		hScore.text = "High score " + GameControl.control.highScore;
		triesText.text = "Tries " + GameControl.control.tries;

	// A save is made each time the high score rises, so it is stored before the game quits.
	if(GameControl.control.score > GameControl.control.highScore) //If player breaks high score
	{
		GameControl.control.highScore = GameControl.control.score; //Sets new high score
		GameControl.control.Save(); //Saves new high score
	}

	// Checks only for exactly 0, so a count that goes below 0 is never reset.
	if(GameControl.control.tries == 0) //Resets score when player has no tries left
	{
		GameControl.control.score = 0;
		GameControl.control.tries = 3;

		
		if(GameControl.control.adCounter > 0)
		{
			GameControl.control.adCounter--;

			// On every third lost game the ball resets and the menu opens with an ad.
			if(GameControl.control.adCounter == 0)
			{
				Ball.ball.Reset();
				GameControl.control.canShowAd = true;
				GameControl.control.OpenMenu();
			}
		}
	}

	//Will add extra throw if player gets three in a row
	if(GameControl.control.scoreStreak == 3)
	{
		GameControl.control.scoreStreak = 0;
		GameControl.control.tries++;
	}
	}
}
