using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives one ball through the states canStart, running, aiming, throwing and airborne, advanced by
/// Space or left click, and returns to canStart through Reset.
/// </summary>
public class Ball : MonoBehaviour
{
	/// <summary>
	/// Only the first instance is kept here; a later Ball leaves this pointing at the first one.
	/// </summary>
	public static Ball ball; //Singleton instance

//Throwing variables
	public float throwForce; //Determines how hard ball will be thrown
	public float throwAngle; //Determines the X value for throwDirection
	public Vector3 throwDirection; //Direction the ball will travel when released
	public Rigidbody rb; //Ball will run on this object	
	Vector3 startSpot; //Variable for softresetting ball position
	Quaternion startRot; //Variables for softresetting ball rotation
	public bool running; //Ball is running on screen
	public bool runDir; //Ball will run left or right
	public bool aiming; //Player is aiming their throw
	bool throwing; //Ball is being ready for throwing
	public bool airborne; //Ball has been thrown
	public bool scored; //Ball has passed through hoop trigger
	int runStart;
	public Vector3 throwPosition; //Exact position of the ball before it is thrown
 	public bool canStart = true;

//Animation variables
	Animation ballAnim; //Component of animation for ball running
	public AudioSource animAudio; //Audio that plays during animation events
	public AudioSource ballAudio; //Audio that plays ball SFX
	public AudioSource camAudio;
	public AudioClip[] animClips; //Animation audio clips
	public AudioClip[] ballClips; //Ball SFX audio clips

	//Runs once at first frame
	void Awake()
	{
		if(ball == null)
		{
			ball = this;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		ballAnim = GetComponent<Animation>(); //Assigns animation component to animation variable
		rb = GetComponent<Rigidbody>(); //Assigns rb variable to Rigidbody component

		startSpot = transform.position; //Assigns startSpot to ball's start position
		startRot = transform.rotation; //Assigns startRot to the current ball rotation

		// Random.Range with ints excludes the max, so this yields 1 or 2, an even chance of either
		// direction.
		runStart = Random.Range(1,3);
		if(runStart == 1)
		{runDir = true;}
		else
		{runDir = false;}
	}
	
	// Update is called once per frame
	void Update () {
		// Flips the run direction at the court edges, x of plus or minus 3, so the ball zigzags
		// while running.
		if(transform.position.x >= 3.0f)
		{
			runDir = false;
		}
		else if(transform.position.x <= -3.0f)
		{
			runDir = true;
		}


		if(aiming && !GameControl.control.menuOpen)
		{
			// Sweeps the angle between -1 and 1; at 1.9 per second a full sweep from one side to
			// the other takes about 1.05 seconds.
			throwAngle = PingPong(Time.time * 1.9f, -1f, 1f);

		}

		// Rebuilt every frame so the trajectory line always reads the current angle; with y and z
		// fixed at 1 only the sideways tilt changes.
		throwDirection = new Vector3(throwAngle, 1, 1);
		//Saves the direction is will be thrown as a vector, and uses throwAngle as the x value
		
//Ball running
		if(running && !GameControl.control.menuOpen)
		{
			transform.Translate(Vector3.forward * 1.0f * Time.deltaTime); //Constantly rolls the ball forward

			if(runDir)
			{
				transform.Translate(Vector3.right * 3.0f * Time.deltaTime); //Constantly moves to the right
			}
			else
				transform.Translate(-Vector3.right * 3.0f * Time.deltaTime); //Constantly moves to the left
			
			ballAnim.Play("Ball_bounce"); //Ball does a jump to keep movements fun for players

			// A run that reaches the foul line without a stop ends in a reset, with no try lost.
			if(transform.position.z >= -3.0f) //When the ball reaches the foul line
			{
				Reset(); //Resets the ball
			}
		}

		else //If not running
		{
			ballAnim.Play("Ball_Idle"); //Ball visual does nothing
		}	

		// One key both opens and closes the pause menu.
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            if(!GameControl.control.menuOpen)
            {
                GameControl.control.OpenMenu();
            }

            else if(GameControl.control.menuOpen)
            {
                GameControl.control.CloseMenu();
            }
        }

		if(Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
		{
			// Clicks while the menu is open are ignored, so the ball state does not advance behind
			// the menu.
			if(!GameControl.control.menuOpen)
			{
				// Only the first branch that matches runs, so each click moves the ball exactly
				// one state forward.
				if(canStart)
				{
					running = true;
					canStart = false;
				}
				else if(running) //If player hits jump while running, will start aiming the ball
				{
					aiming = true; //Enables controls for ball aiming
					running = false; //Disables running state once player has stopped
					throwPosition = transform.position; //Saves exact throw position so trajectory lines can calculate properly
				}

				else if(aiming) //If player hits jump again, will ready the ball for throwing
				{
					aiming = false; //Stops the player's control over throw angle
					throwing = true; //Enables throwing state
				}

				else if(throwing) //If player hits jump again, will throw the ball
				{
					rb.isKinematic = false; //Enables the ball's gravity so it moves with the physics of gravity
					// Velocity is direction times force; for example an angle of 0 and force 5
					// gives a launch velocity of (0, 5, 5).
					rb.velocity = throwDirection * throwForce; //throws ball using original direction and the current force
					throwing = false; //Stops the ball from being thrown again
					airborne = true; //Countdown for soft fail reset
				}

				else if(!airborne && !canStart)
				{
					Reset();
				}
			}
		}


		// The camera audio pauses while the menu is open and resumes when it closes.
		if(GameControl.control.menuOpen)
		{
			camAudio.Pause();
		}
		else if (!camAudio.isPlaying)
		{
			camAudio.Play();
		}
		
		if(Input.GetKeyDown(KeyCode.R) && !airborne) //If player hits reset and they are not mid flight
		{
			Reset(); //Runs reset script   
		}

   	}

	
	void FixedUpdate()
	{
		if(throwing && !GameControl.control.menuOpen) //If ball is ready for throwing
		{
			// Power oscillates between 3 and 12, so 9 units each way at 6.9 per second, about 1.3
			// seconds per sweep.
			throwForce = PingPong(Time.time * 6.9f, 3f, 12f); //Increases and decreases power of the throw from min to max

		}
		

		// Out of bounds, below y -5 or past z -30, resets the ball without costing a try.
		if(transform.position.y <= -5f || transform.position.z <= -30.0f) //If ball falls off the screen
		{
			Reset(); //Runs reset script
		}
	}

	void OnCollisionEnter(Collision col)
	{	

		if(col.gameObject.tag == "Floor") //If ball hits the floor
		{
			// Int Range excludes the max: floor sounds are indices 5 and 6, rim sounds 0 to 4 and
			// the backboard 7, so ballClips needs at least 8 entries.
			ballAudio.clip = ballClips[Random.Range(5, 7)]; //Plays random floor bounce sound
			ballAudio.Play();

			// A try is lost only on the first floor hit after an unscored throw; airborne is
			// cleared either way, so later bounces cost nothing.
			if(scored == false && airborne) //If the ball has not scored mid air
			{
				airborne = false; //Stops the airborne countdown to allow a soft reset
				GameControl.control.tries--; //Attempt counter decreases by 1
				GameControl.control.scoreStreak = 0;
			}
			else{
				airborne = false; //Stops the airborne countdown to allow a soft reset
			}
		}

		if(col.gameObject.tag == "Hoop")
		{
			ballAudio.clip = ballClips[Random.Range(0, 5)]; //Plays random hoop rim bounce
			ballAudio.Play();
		}

		if(col.gameObject.tag == "Wall")
		{
			ballAudio.clip = ballClips[7]; //Plays back board bounce
			ballAudio.Play();
		}
	}

	//Plays animation sounds
	public void BounceAudio()
	{
		animAudio.clip = animClips[Random.Range(0, animClips.Length)];
		animAudio.Play();
	}

	//Resets ball position at start
	public void Reset()
	{
		canStart = true; //Player can interact with game again, including running

    	running = false; //Ball stops moving
		aiming = false; //Player can no longer control throw direction
		throwing = false; //Throw power when player tries to build up power
		airborne = false; //The reset countdown is no longer running
		scored = false; //Ball hasn't scored in the hoop	   

        transform.position = startSpot; //Resets ball position to initial position
		transform.rotation = startRot; //Resets ball rotation to initial rotation
		
		rb.velocity = Vector3.zero; //Sets all ball velocities to 0
		rb.angularVelocity = Vector3.zero;
		// Kinematic keeps gravity off so the ball holds still until the next throw.
		rb.isKinematic= true; //Turns off ball's gravity so it stays in place at start
		
		throwAngle = 0; //Resets throwAngle
		// Resets to a mid value so the trajectory line has a sensible length before the next power
		// sweep.
		throwForce = 5f; //Resets throwForce
		runStart = Random.Range(1,3);
		if(runStart == 1)
		{
			runDir = true;
		}
		else
		{
			runDir = false;
		}
    }

	//Makes a value increase to a max value, and then decrease to the minimum value
	private float PingPong(float aValue, float aMin, float aMax)
	{
		//Uses Mathf.PingPong to transition values to a max value and back, offset by the minimum
		return Mathf.PingPong(aValue, aMax - aMin) + aMin;
	}
}
