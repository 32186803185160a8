using UnityEngine;

/// <summary>
/// Sits on the hoop and awards points by how far from the hoop the throw started.
/// </summary>
public class ScoreTrigger : MonoBehaviour 
{
	//Variables
	public Ball ball;

	public float scoreDist;

	//Will find player object
	void Start()
	{
		ball = GameObject.FindGameObjectWithTag("Player").GetComponent<Ball>();
	}
	

	void OnTriggerEnter(Collider other)
	{
		// The scored check keeps a ball that passes through the trigger again from scoring twice.
		if(other.gameObject.tag == "Player" && ball.airborne == true && ball.scored == false)//If the ball hasn't already triggered the score, and is in the air
		{
		//Score calculations based on distance from 3-point line
			if(scoreDist >= 14)
			{
				GameControl.control.score += 3; //Adds 3 points to score
			}
			else if(scoreDist >= 8 && scoreDist <= 14)
			{
				GameControl.control.score += 2; //Adds 2 points to score
			}
			else if(scoreDist <= 8)
			{
				GameControl.control.score += 1;  //Adds 1 point to score
			}
			
			GameControl.control.scoreStreak++;
			ball.scored = true; //Makes sure player doesn't get two scores from one ball throw
		}
	}

	//Calculates distance between score trigger and where the ball was thrown from
	void Update()
	{
		// throwPosition is set only when aiming starts, so the distance stays fixed while the ball
		// is in the air.
		scoreDist = Vector3.Distance(ball.throwPosition, transform.position);
	}
}
