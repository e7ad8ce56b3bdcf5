/*
 * Drives the player ball: horizontal input spins it with torque, the jump keys set its vertical
 * speed, and input while airborne pushes it sideways. Two static flags are shared with other
 * scripts. reverseg flips gravity, the ground checks and the sign of jumps. impulse suspends
 * steering, jumping and the speed cap until the ball hits something other than a propulsor.
 * Trigger zones switch double jump and reversed gravity on and off, tagged walls throw the ball
 * away from them, and jump sounds are requested by message from the object tagged AudioManager.
 */
using System;
using UnityEngine;

[Serializable]
public class BallControl : MonoBehaviour
{
	private GameObject AudioManager;

	/// <summary>
	/// Half the collider's height, set in Start; the ground and wall raycasts reach 0.1 past it.
	/// </summary>
	private float sphereRadius;

	public int ballColor;

	public int rotationSpeed = 1000;

	public float maxSpeed = 4;

	public int maxAgunlarVelocity = 9;

	public int jumpHeight = 8;

	public int airForce = 4;

	/// <summary>
	/// True while inside a double-jump zone; a ground jump then arms candoublejump for one extra
	/// jump in the air.
	/// </summary>
	private bool doublejumppowerup;

	private bool candoublejump;

	[NonSerialized]
	public static bool reverseg;

	private Vector3 gravity = new Vector3(0, -9.81f, 0);

	private Vector3 minusgravity = new Vector3(0, 9.81f, 0);

	[NonSerialized]
	public static bool impulse;

	public virtual void Start()
	{
		AudioManager = GameObject.FindGameObjectWithTag("AudioManager");
		Physics.gravity = gravity;
		doublejumppowerup = false;
		candoublejump = false;
		impulse = false;
		reverseg = false;
		sphereRadius = collider.bounds.extents.y;
		rigidbody.maxAngularVelocity = maxAgunlarVelocity;
	}

	public virtual void Update()
	{
		if (!impulse)
		{
			if (!reverseg)
			{
				// Torque about the back axis, scaled by deltaTime; with axis 1 and speed 1000 at
				// 60 fps that is about 16.7 per frame. Under reversed gravity the ball rolls on a
				// ceiling, so the sign is flipped to keep the same key moving it the same way.
				var torque = CFInput.GetAxis("Horizontal") * rotationSpeed;
				torque *= Time.deltaTime;
				rigidbody.AddRelativeTorque(Vector3.back * torque);
			}
			else
			{
				var torque = -CFInput.GetAxis("Horizontal") * rotationSpeed;
				torque *= Time.deltaTime;
				rigidbody.AddRelativeTorque(Vector3.back * torque);
			}
		}
		if (!impulse)
		{
			if (IsGrounded())
			{
				// A jump replaces the vertical velocity rather than adding to it, so every jump
				// starts at exactly jumpHeight (8 by default), upward or, under reversed gravity,
				// downward.
				if (CFInput.GetKeyDown(KeyCode.W))
				{
					if (!reverseg)
					{
						Vector3 velocity = rigidbody.velocity;
						velocity.y = jumpHeight;
						rigidbody.velocity = velocity;
						AudioManager.SendMessage("PlaySound", 0);
					}
					else if (reverseg)
					{
						Vector3 velocity = rigidbody.velocity;
						velocity.y = -jumpHeight;
						rigidbody.velocity = velocity;
						AudioManager.SendMessage("PlaySound", 0);
					}
					if (doublejumppowerup)
					{
						candoublejump = true;
					}
				}
				else if (CFInput.GetKeyDown(KeyCode.UpArrow))
				{
					if (!reverseg)
					{
						Vector3 velocity = rigidbody.velocity;
						velocity.y = jumpHeight;
						rigidbody.velocity = velocity;
						AudioManager.SendMessage("PlaySound", 0);
					}
					else if (reverseg)
					{
						Vector3 velocity = rigidbody.velocity;
						velocity.y = -jumpHeight;
						rigidbody.velocity = velocity;
						AudioManager.SendMessage("PlaySound", 0);
					}
					if (doublejumppowerup)
					{
						candoublejump = true;
					}
				}
			}
			else if (!(CFInput.GetAxis("Horizontal") <= 0))
			{
				rigidbody.AddForce(airForce, 0, 0);
			}
			else if (!(CFInput.GetAxis("Horizontal") >= 0))
			{
				rigidbody.AddForce(-airForce, 0, 0);
			}
		}
		// The second jump needs candoublejump, which only a ground jump inside a double-jump zone
		// arms. It plays clip 1 instead of 0 and is used up after one use.
		if (!IsGrounded() && candoublejump)
		{
			if (CFInput.GetKeyDown(KeyCode.W))
			{
				if (!reverseg)
				{
					Vector3 velocity = rigidbody.velocity;
					velocity.y = jumpHeight;
					rigidbody.velocity = velocity;
					AudioManager.SendMessage("PlaySound", 1);
				}
				else
				{
					Vector3 velocity = rigidbody.velocity;
					velocity.y = -jumpHeight;
					rigidbody.velocity = velocity;
					AudioManager.SendMessage("PlaySound", 1);
				}
				candoublejump = false;
			}
			else if (CFInput.GetKeyDown(KeyCode.UpArrow))
			{
				if (!reverseg)
				{
					Vector3 velocity = rigidbody.velocity;
					velocity.y = jumpHeight;
					rigidbody.velocity = velocity;
					AudioManager.SendMessage("PlaySound", 1);
				}
				else
				{
					Vector3 velocity = rigidbody.velocity;
					velocity.y = -jumpHeight;
					rigidbody.velocity = velocity;
					AudioManager.SendMessage("PlaySound", 1);
				}
				candoublejump = false;
			}
		}
		// Global gravity is rewritten every frame from reverseg, so it follows zone entry and exit
		// within one frame and acts on every rigidbody in the scene.
		if (reverseg)
		{
			Physics.gravity = minusgravity;
		}
		else
		{
			Physics.gravity = gravity;
		}
		if (!impulse)
		{
			// Clamps only the horizontal speed to ±maxSpeed, so x = 5.3 becomes 4. The clamp is
			// skipped during impulse, which lets propulsor launches exceed it.
			if (!(rigidbody.velocity.x <= maxSpeed))
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.x = maxSpeed;
				rigidbody.velocity = velocity;
			}
			if (!(rigidbody.velocity.x >= -maxSpeed))
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.x = -maxSpeed;
				rigidbody.velocity = velocity;
			}
		}
	}

	/// <summary>
	/// Casts from the centre toward whichever side gravity pulls, and is true only when a collider
	/// lies within radius + 0.1.
	/// </summary>
	public virtual bool IsGrounded()
	{
		if (reverseg)
		{
			return Physics.Raycast(transform.position, Vector3.up, sphereRadius + 0.1f);
		}
		else
		{
			return Physics.Raycast(transform.position, -Vector3.up, sphereRadius + 0.1f);
		}
	}

	/// <summary>
	/// Stay keeps the flags set on every physics step while the ball is inside; leaving a
	/// double-jump zone also cancels an armed double jump.
	/// </summary>
	public virtual void OnTriggerStay(Collider zone)
	{
		if (zone.gameObject.tag == "DoubleJumpZone")
		{
			doublejumppowerup = true;
		}
		if (zone.gameObject.tag == "ReverseGravityZone")
		{
			reverseg = true;
		}
	}

	public virtual void OnTriggerExit(Collider zone)
	{
		if (zone.gameObject.tag == "DoubleJumpZone")
		{
			doublejumppowerup = false;
			candoublejump = false;
		}
		if (zone.gameObject.tag == "ReverseGravityZone")
		{
			reverseg = false;
		}
	}

	public virtual bool IsLeftWall()
	{
		return Physics.Raycast(transform.position, -Vector3.right, sphereRadius + 0.1f);
	}

	public virtual bool IsRightWall()
	{
		return Physics.Raycast(transform.position, Vector3.right, sphereRadius + 0.1f);
	}

	/// <summary>
	/// Wall jump: ballColor 1 bounces only off Jumpwallred and 0 only off Jumpwallblue. A wall on
	/// the right sends the ball left at 4 and up at 10; a wall on the left sends it right.
	/// </summary>
	public virtual void OnCollisionStay(Collision other)
	{
		if (other.gameObject.tag == "walljump")
		{
			if (ballColor == 1 && IsRightWall() && other.gameObject.name == "Jumpwallred")
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.x = -4;
				rigidbody.velocity = velocity;
				velocity = rigidbody.velocity;
				velocity.y = 10;
				rigidbody.velocity = velocity;
			}
			if (ballColor == 1 && IsLeftWall() && other.gameObject.name == "Jumpwallred")
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.x = 4;
				rigidbody.velocity = velocity;
				velocity = rigidbody.velocity;
				velocity.y = 10;
				rigidbody.velocity = velocity;
			}
			if (ballColor == 0 && IsRightWall() && other.gameObject.name == "Jumpwallblue")
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.x = -4;
				rigidbody.velocity = velocity;
				velocity = rigidbody.velocity;
				velocity.y = 10;
				rigidbody.velocity = velocity;
			}
			if (ballColor == 0 && IsLeftWall() && other.gameObject.name == "Jumpwallblue")
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.x = 4;
				rigidbody.velocity = velocity;
				velocity = rigidbody.velocity;
				velocity.y = 10;
				rigidbody.velocity = velocity;
			}
		}
	}

	/// <summary>
	/// Any collision except with objects named Propulsor or BasePropulsor ends the impulse and
	/// restores control.
	/// </summary>
	public virtual void OnCollisionEnter(Collision info)
	{
		if (impulse && info.collider.name != "Propulsor" && info.collider.name != "BasePropulsor")
		{
			impulse = false;
		}
	}
}
