using UnityEngine;


//Project takes two points: the current ball position/ball throw position, and the ball's projectile and loops them to calculate a trajectory line that can be drawn
public class TargetTrajectory : MonoBehaviour 
{
	void Start()
	{
		
	}

	//Updates trajectory every frame from the ball's throwPosition, throwDirection and throwForce
	void Update () 
	{

			//Sets updates to the current position of the ball, with the forward direction multiplied to set velocity for the trajectory
			UpdateTrajectory(Ball.ball.throwPosition, Ball.ball.throwDirection * Ball.ball.throwForce, new Vector3(0, -9.81f, 0));//Vector3 for gravity of -9.81, which is gravity on Earth
		
	}

	//Function that updates trajectory
	void UpdateTrajectory(Vector3 initialPosition, Vector3 initialVelocity, Vector3 gravity)
	{
		int segmentCount = 30; //Amount of points in trajectory array
		// Each step advances one unit along the velocity direction; for example speed 5 gives
		// steps of 0.2 seconds.
		float segmentScale = 1f / initialVelocity.magnitude; //Determines the amount of space between points

		LineRenderer lineRenderer = GetComponent<LineRenderer>(); //Called to draw the calculated line in a scene
		// The whole 30 points are drawn again every frame.
		lineRenderer.SetVertexCount(segmentCount); //Sets the size of the list of points to be plotted in segmentCount's size
		// Only ever enables the line here.
		if(Ball.ball.aiming)
		{
			lineRenderer.enabled = true;
		}

		Vector3 segmentPosition = initialPosition; //Position variable for starting segment, if you wanted to print marks along the line
		Vector3 segmentVelocity = initialVelocity; //Velocity variable for starting segment, if you wanted to print marks along the line

		for(int i = 0; i< segmentCount; i++) //Loop for setting the position of each of the 30 points
		{
			lineRenderer.SetPosition(i, segmentPosition); //Sets each of the points in segment count - x,y,z position of the line segment (like a ribbon connecting to draw a line)
			lineRenderer.material.SetTextureScale("_MainTex", new Vector2(i * 2, 1));//Will scale texture on arrow as it reaches the end of segment count
			
			// Constant acceleration motion, p + v*t + 0.5*g*t squared, for one time step.
			segmentPosition = segmentPosition + segmentVelocity * segmentScale + 0.5f * gravity * segmentScale * segmentScale; //Determines the position of the next point
			// Velocity is updated after the position, so the position step uses the velocity at
			// the start of that step.
			segmentVelocity = segmentVelocity + gravity * segmentScale; //Determines the velocity at the next point
		}
	}

}
