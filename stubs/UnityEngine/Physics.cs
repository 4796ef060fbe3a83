// Stand-in for the Unity engine's physics: box colliders, a point character controller and
// rigidbodies that move by their velocity. Nothing else is simulated.
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}

	/// <summary>
	/// An axis-aligned box centred on its transform's position, sized by its localScale.
	/// </summary>
	public class Collider : Component
	{
		public Rigidbody attachedRigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		internal bool Inside(float x, float z)
		{
			Vector3 p = transform.position;
			Vector3 s = transform.localScale;
			return x > p.x - s.x / 2f && x < p.x + s.x / 2f && z > p.z - s.z / 2f && z < p.z + s.z / 2f;
		}

		internal bool Inside(Vector3 point)
		{
			Vector3 p = transform.position;
			float halfY = transform.localScale.y / 2f;
			return Inside(point.x, point.z) && point.y > p.y - halfY && point.y < p.y + halfY;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 moveDirection;
	}

	/// <summary>
	/// A point that moves sideways first, then up or down, against the active colliders.
	/// </summary>
	public class CharacterController : Component
	{
		public bool isGrounded;
		public bool enabled = true;

		public void Move(Vector3 motion)
		{
			Collider[] colliders = Host.components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToArray();
			Vector3 p = transform.position;
			if (motion.x != 0f || motion.z != 0f)
			{
				Vector3 side = new Vector3(p.x + motion.x, p.y, p.z + motion.z);
				Collider[] hits = colliders.Where(c => c.Inside(side)).ToArray();
				if (!hits.Any(c => c.attachedRigidbody == null))
				{
					p = side;
					foreach (Collider hit in hits)
					{
						ControllerColliderHit report = new ControllerColliderHit { collider = hit, moveDirection = Vector3.Normalize(new Vector3(motion.x, 0f, motion.z)) };
						foreach (MonoBehaviour behaviour in Host.components.OfType<MonoBehaviour>().Where(b => b.gameObject == gameObject))
						{
							behaviour.Call("OnControllerColliderHit", report);
						}
					}
				}
			}
			float y = p.y + motion.y;
			isGrounded = false;
			foreach (Collider c in colliders)
			{
				// Landing on the highest top face that the downward move crosses.
				float top = c.transform.position.y + c.transform.localScale.y / 2f;
				if (c.attachedRigidbody == null && p.y >= top && y < top && c.Inside(p.x, p.z))
				{
					y = top;
					isGrounded = true;
				}
			}
			p.y = y;
			transform.position = p;
		}
	}
}
