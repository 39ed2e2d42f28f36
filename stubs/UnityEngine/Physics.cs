// Stand-in for the Unity engine: plain geometry in place of a physics solver. Every collider is a sphere and the floor is y = 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>
	/// Empty here, while Unity's ControllerColliderHit carries the hit's collider, point and
	/// normal.
	/// </summary>
	public class ControllerColliderHit
	{
	}

	public class Collider : Behaviour
	{
		public Vector3 center;
		public float radius = 0.5f;
		public bool isTrigger;

		internal Vector3 worldCenter { get { return transform.position + center; } }
		internal bool live { get { return !destroyed && Engine.Live(this); } }
	}

	public class CapsuleCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;

		/// <summary>
		/// Returns nothing here, unlike Unity's Move, which returns CollisionFlags; grounding comes
		/// only from the floor at y = 0.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0f;
			if (!isGrounded)
			{
				transform.position = p;
				return;
			}
			p.y = 0f;
			transform.position = p;
			Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit());
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public static class Physics
	{
		private static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Clear() { touching.Clear(); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			hitInfo.distance = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				if (c.isTrigger) continue;
				Vector3 toCenter = c.worldCenter - ray.origin;
				if (toCenter.magnitude <= c.radius) continue;
				float along = toCenter.x * ray.direction.x + toCenter.y * ray.direction.y + toCenter.z * ray.direction.z;
				float offSquared = toCenter.magnitude * toCenter.magnitude - along * along;
				float r2 = c.radius * c.radius;
				if (along < 0f || offSquared > r2) continue;
				float distance = along - (float)Math.Sqrt(r2 - offSquared);
				if (distance > maxDistance || distance >= hitInfo.distance) continue;
				hitInfo.collider = c;
				hitInfo.distance = distance;
				hitInfo.point = ray.origin + ray.direction * distance;
				hitInfo.normal = (hitInfo.point - c.worldCenter).normalized;
			}
			return hitInfo.collider != null;
		}

		private static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject g in Engine.objects.ToArray())
			{
				foreach (Component c in g.components) if (c is Collider && ((Collider)c).live) found.Add((Collider)c);
			}
			return found;
		}

		// Moves bodies and agents, then tells the scripts of colliders that have just begun to touch.
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body != null) Fall(body, dt);
				NavMeshAgent agent = g.GetComponent<NavMeshAgent>();
				if (agent != null && agent.enabled) agent.Step(dt);
			}
			List<Collider> colliders = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || Vector3.Distance(a.worldCenter, b.worldCenter) >= a.radius + b.radius) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					// Unity sends trigger messages only when one side has a Rigidbody; here any
					// overlapping pair with a trigger gets them.
					if (a.isTrigger || b.isTrigger)
					{
						Engine.Send(a.gameObject, "OnTriggerEnter", b);
						Engine.Send(b.gameObject, "OnTriggerEnter", a);
						continue;
					}
					// Unity hands OnCollisionEnter a Collision object; this stub passes the other
					// Collider, and Fall passes null.
					if (a.GetComponent<Rigidbody>() != null) Engine.Send(a.gameObject, "OnCollisionEnter", b);
					if (b.GetComponent<Rigidbody>() != null) Engine.Send(b.gameObject, "OnCollisionEnter", a);
				}
			}
			touching = now;
		}

		private static void Fall(Rigidbody body, float dt)
		{
			Vector3 p = body.transform.position;
			if (p.y <= 0f && body.velocity.y <= 0f) return;
			body.velocity.y -= 9.81f * dt;
			p = p + body.velocity * dt;
			if (p.y > 0f)
			{
				body.transform.position = p;
				return;
			}
			p.y = 0f;
			body.transform.position = p;
			body.velocity = Vector3.zero;
			Engine.Send(body.gameObject, "OnCollisionEnter", null);
		}
	}
}
