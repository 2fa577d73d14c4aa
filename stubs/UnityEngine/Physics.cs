// Stand-in for the Unity engine (UnityEngine): rigid bodies, point colliders, contacts and casts.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1;
		public bool isKinematic;

		/// <summary>A body that is not kinematic moves by its velocity, and drag slows it.</summary>
		internal void Step(float dt)
		{
			if (isKinematic) return;
			transform.position = transform.position + velocity * dt;
			velocity = velocity * Math.Max(0, 1 - drag * dt);
		}
	}

	/// <summary>A point at its object's position.</summary>
	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest active collider that the sphere reaches along its sweep, leaving out those it
		/// overlaps where it starts.
		/// </summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float length = direction.magnitude;
			if (length == 0) return false;
			Vector3 dir = direction * (1 / length);
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Vector3 d = c.transform.position - origin;
				float along = Vector3.Dot(d, dir);
				float side = Vector3.Dot(d, d) - along * along;
				if (Vector3.Dot(d, d) <= radius * radius || side > radius * radius) continue;
				float reach = along - (float)Math.Sqrt(radius * radius - side);
				if (reach < 0 || reach > maxDistance) continue;
				if (hitInfo.collider == null || reach < hitInfo.distance)
				{
					hitInfo.collider = c;
					hitInfo.distance = reach;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return SphereCast(ray.origin, 0, ray.direction, out hitInfo, float.PositiveInfinity);
		}
	}
}
