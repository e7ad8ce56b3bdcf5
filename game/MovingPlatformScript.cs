/*
 * Moves a rigidbody platform back and forth between two marker transforms at constant speed and
 * draws both end positions as wire cubes in the editor.
 */
using UnityEngine;

public class MovingPlatformScript : MonoBehaviour
{

	public Transform platform;
	public Transform startMovement;
	public Transform endMovement;
	public float moveSpeed;
	
	private Vector3 direction;
	private Transform destination;
	
	void Start()
	{
		SetDestination( startMovement );
	}
	
	void FixedUpdate()
	{
		// Each step is moveSpeed × fixedDeltaTime, e.g. 2 × 0.02 = 0.04 units. The target flips
		// once it is closer than one step, so a speed of 0 never flips it.
		platform.rigidbody.MovePosition(platform.position + direction * moveSpeed * Time.fixedDeltaTime);
		
		if (Vector3.Distance(platform.position, destination.position) < moveSpeed * Time.fixedDeltaTime)
		{
			SetDestination(destination == startMovement ? endMovement : startMovement);
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(startMovement.position, platform.localScale);
		
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(endMovement.position, platform.localScale);
	}
	
	
	private void SetDestination(Transform dest)
	{
		destination = dest;
		direction = (destination.position - platform.position).normalized;
	}
	
}
