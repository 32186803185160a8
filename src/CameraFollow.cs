using UnityEngine;

/// <summary>
/// Follows the target with smoothing; target must be assigned before Start runs.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	//Variables for camera focus and speed of following focus
	public Transform player;
	public GameObject target;
	public float smoothTime = 0.3F;
	private Vector3 velocity = Vector3.zero;

	void Start()
	{
		player = target.transform;
	}
	
	// Makes the camera smoothly follow ball with damping
	void Update () 
	{
		// The offset is in the target's local space, so it turns along with the target's rotation.
		Vector3 targetPosition = player.TransformPoint(new Vector3(0, 5.22f, -5));//Positions the camera directly above and behind ball
		transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
	}
}
