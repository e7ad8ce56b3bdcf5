/*
 * Supports the ball. Each physics step it brakes with drag 2 when there is no horizontal input,
 * the ball is on the ground and no impulse is active, and removes drag otherwise. Setting
 * UnfreezeConst relaxes the rigidbody constraints on the next frame, and the B-prefixed methods
 * forward clip indices to the AudioManager object.
 */
using System;
using UnityEngine;

[Serializable]
public class BallModifier : MonoBehaviour
{
	private float sphereRadius;
	private GameObject AudioManager;
	public bool UnfreezeConst;

	public virtual void Start()
	{
		AudioManager = GameObject.FindGameObjectWithTag("AudioManager");
		sphereRadius = collider.bounds.extents.y;
	}

	public virtual void FixedUpdate()
	{
		if (CFInput.GetAxis("Horizontal") == 0 && TouchingGround() && !BallControl.impulse)
		{
			rigidbody.drag = 2;
		}
		else
		{
			rigidbody.drag = 0;
		}
	}

	public virtual bool TouchingGround()
	{
		if (BallControl.reverseg)
		{
			return Physics.Raycast(transform.position, Vector3.up, sphereRadius + 0.1f);
		}
		else
		{
			return Physics.Raycast(transform.position, -Vector3.up, sphereRadius + 0.1f);
		}
	}

	public virtual void Update()
	{
		if (UnfreezeConst)
		{
			UnFreeze();
		}
	}

	public virtual void UnFreeze()
	{
		// Only Z position and X/Y rotation stay frozen, so the ball can move in X and Y and spin
		// about Z.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		Debug.Log("Unfreezed Constraints");
		UnfreezeConst = false;
	}

	public virtual void BPlayEffect(int ClipValue)
	{
		AudioManager.SendMessage("PlayEffect", ClipValue);
	}

	public virtual void BPlaySound(int ClipValue)
	{
		AudioManager.SendMessage("PlaySound", ClipValue);
	}

	public virtual void BPlayBall(int ClipValue)
	{
		AudioManager.SendMessage("PlayBall", ClipValue);
	}
}
