using UnityEngine;

/// <summary>
/// Keeps the aiming arrow on the ball each frame; ballPos must be assigned or Update throws.
/// </summary>
public class ArrowPosition : MonoBehaviour
{
    public Transform ballPos;
	
	// Update is called once per frame
	void Update () {
		transform.position = ballPos.position;
	}
}
