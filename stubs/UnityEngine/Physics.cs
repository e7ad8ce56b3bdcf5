// Stand-in for Unity's physics: bodies keep their velocities, colliders are boxes for ray casts, nothing is simulated.
namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			float[] o = { origin.x, origin.y, origin.z };
			Vector3 n = direction.normalized;
			float[] d = { n.x, n.y, n.z };
			foreach (GameObject obj in EngineLoop.objects)
			{
				Collider c = obj.GetComponent<Collider>();
				if (!obj.active || c == null || !c.enabled)
				{
					continue;
				}
				Bounds b = c.bounds;
				float[] lo = { b.min.x, b.min.y, b.min.z };
				float[] hi = { b.max.x, b.max.y, b.max.z };
				bool inside = true;
				float near = 0;
				float far = distance;
				for (int i = 0; i < 3; i++)
				{
					inside &= o[i] >= lo[i] && o[i] <= hi[i];
					if (d[i] == 0)
					{
						if (o[i] < lo[i] || o[i] > hi[i])
						{
							far = -1;
						}
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i];
					float t2 = (hi[i] - o[i]) / d[i];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (!inside && near <= far)
				{
					return true;
				}
			}
			return false;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 min
		{
			get { return center - extents; }
		}

		public Vector3 max
		{
			get { return center + extents; }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public Bounds bounds
		{
			// Every collider is a box of size localScale at the position, unlike Unity, where its
			// shape, size and centre set the bounds.
			get { return new Bounds(transform.position, transform.localScale); }
		}
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public Collider collider
		{
			get { return gameObject.GetComponent<Collider>(); }
		}

		public Rigidbody rigidbody
		{
			get { return gameObject.rigidbody; }
		}
	}

	public enum ForceMode
	{
		Force,
		Impulse
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float maxAngularVelocity = 7;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(float x, float y, float z)
		{
			AddForce(new Vector3(x, y, z));
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}

		public void AddRelativeTorque(Vector3 torque)
		{
			// Torque acts in world axes, divided by mass, unlike Unity, which applies it in the
			// body's local axes through its inertia tensor.
			angularVelocity += torque / mass * Time.fixedDeltaTime;
			if (angularVelocity.magnitude > maxAngularVelocity)
			{
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			}
		}

		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}
	}
}
