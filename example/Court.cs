/*
 * Builds the game's scene in code and returns the pieces the host and tests drive. Build hands
 * Load to Engine.LoadScene, so every object gets its components and values before any script's
 * Awake runs. Load sets up the game control and its menu, the ball with its body, animation and
 * sounds, the following camera, the arrow, the hidden trajectory line, the hoop trigger with rims,
 * backboard and floor, and the scoreboard texts. Box and Clips are small helpers for collider
 * boxes and named clips.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code with the components and Inspector values the scripts need, as
/// Unity loads it from the scene file.
/// </summary>
public class Court
{
	public Ball ball;
	public GameObject cam; //Follows the ball and plays the music
	public GameObject arrow;
	public LineRenderer trajectory;
	public GameObject hoop; //Score trigger
	public ScoreManager scores;

	public static Court Build()
	{
		Court court = new Court();
		// LoadScene runs Load with loading set, so AddComponent holds back Awake until every field
		// below is filled in.
		Engine.LoadScene(() => court.Load());
		return court;
	}

	void Load()
	{
		GameControl control = new GameObject("GameControl").AddComponent<GameControl>();
		control.tries = 3;
		control.menu = new GameObject("Menu").AddComponent<CanvasGroup>(); //Showing, as the game starts paused

		GameObject ballObject = new GameObject("Ball");
		ballObject.tag = "Player";
		ballObject.transform.position = new Vector3(0, 0.5f, -16); //Start spot, behind the foul line
		// Kinematic, so Physics.Step leaves it still until a throw clears the flag.
		ballObject.AddComponent<Rigidbody>().isKinematic = true;
		ballObject.AddComponent<Collider>();
		// When Animation.Play starts "Ball_bounce", the message BounceAudio goes to every script
		// on the ball.
		ballObject.AddComponent<Animation>().events["Ball_bounce"] = "BounceAudio";
		ball = ballObject.AddComponent<Ball>();
		ball.throwForce = 5;
		// Two sources, one per field; GetComponent<AudioSource> would only find the first.
		ball.animAudio = ballObject.AddComponent<AudioSource>();
		ball.ballAudio = ballObject.AddComponent<AudioSource>();
		ball.animClips = Clips("bounce1", "bounce2");
		ball.ballClips = Clips("rim1", "rim2", "rim3", "rim4", "rim5", "floor1", "floor2", "backboard"); //Rim 0 to 4, floor 5 and 6, backboard 7

		cam = new GameObject("Camera");
		cam.transform.position = new Vector3(0, 5.72f, -21);
		cam.AddComponent<CameraFollow>().target = ballObject;
		ball.camAudio = cam.AddComponent<AudioSource>();
		ball.camAudio.clip = Clips("music")[0];

		arrow = new GameObject("Arrow");
		arrow.AddComponent<ArrowPosition>().ballPos = ballObject.transform;

		GameObject line = new GameObject("Trajectory");
		trajectory = line.AddComponent<LineRenderer>();
		trajectory.enabled = false;
		line.AddComponent<TargetTrajectory>();

		// Spans x -0.6 to 0.6 and y 2.7 to 3.3; Collider.Contains tests only the ball's centre.
		hoop = Box("Hoop trigger", "Untagged", new Vector3(0, 3, 3), new Vector3(1.2f, 0.6f, 1.2f));
		hoop.GetComponent<Collider>().isTrigger = true;
		hoop.AddComponent<ScoreTrigger>();
		// The rims start at x ±0.6, right at the trigger's edge, so a centred ball misses them.
		Box("Left rim", "Hoop", new Vector3(-0.75f, 3.3f, 3), new Vector3(0.3f, 0.2f, 1.2f));
		Box("Right rim", "Hoop", new Vector3(0.75f, 3.3f, 3), new Vector3(0.3f, 0.2f, 1.2f));
		Box("Backboard", "Wall", new Vector3(0, 3.8f, 4), new Vector3(3, 2, 0.2f));
		// Spans y -1 to 0 and z -35 to 25.
		Box("Floor", "Floor", new Vector3(0, -0.5f, -5), new Vector3(20, 1, 60)); //Top just under the ball

		GameObject board = new GameObject("Scoreboard");
		scores = board.AddComponent<ScoreManager>();
		scores.sScore = board.AddComponent<Text>();
		scores.hScore = board.AddComponent<Text>();
		scores.triesText = board.AddComponent<Text>();
	}

	/// <summary>
	/// Axis-aligned box; the tag is what FindGameObjectWithTag and collision receivers see.
	/// </summary>
	static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject(name);
		box.tag = tag;
		box.transform.position = position;
		box.AddComponent<Collider>().size = size;
		return box;
	}

	/// <summary>
	/// Clips carry only a name, which AudioSource.Play prints.
	/// </summary>
	static AudioClip[] Clips(params string[] names)
	{
		AudioClip[] clips = new AudioClip[names.Length];
		for(int i = 0; i < names.Length; i++)
		{
			clips[i] = new AudioClip();
			clips[i].name = names[i];
		}
		return clips;
	}
}
