// Stand-in for the game engine's physics: plain rigid bodies that integrate their velocity, box
// colliders in world axes, push-out from solid colliders with collision messages, trigger entry
// messages, and rays against boxes. Not the engine's solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// angularDrag, centerOfMass and freezeRotation are only stored here: Step never turns a
		/// body, whereas in Unity they shape how it rotates.
		/// </summary>
		public float angularDrag;
		public Vector3 centerOfMass;
		public bool useGravity = true;
		public bool freezeRotation;

		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }

		public void Sleep() { velocity = Vector3.zero; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>A box of size around center, in world axes, scaled with its object.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// This box ignores the object's rotation, unlike Unity's BoxCollider, which turns with its
		/// object.
		/// </summary>
		internal Vector3 Min { get { return transform.position + center - Half; } }
		internal Vector3 Max { get { return transform.position + center + Half; } }
		Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
	}

	/// <summary>Collides as its bounding box: radius 0.5 and height 2 along y, centred.</summary>
	public class CapsuleCollider : BoxCollider
	{
		public CapsuleCollider() { size = new Vector3(1, 2, 1); }
	}

	public class Collision
	{
		public Transform transform;
		public Vector3 relativeVelocity;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		/// <summary>
		/// direction is kept as given, while Unity's Ray normalizes it; so Raycast here measures
		/// maxDistance and distance in lengths of direction, which are world units only for a unit
		/// direction.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>Pairs touching or overlapping at the last step.</summary>
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>(), triggers = new HashSet<(Collider, Collider)>();
		const float gravity = 9.81f, touch = 0.01f;

		internal static void Clear()
		{
			contacts.Clear();
			triggers.Clear();
		}

		static List<BoxCollider> Boxes() { return Engine.objects.Where(o => o.active).SelectMany(o => o.components.OfType<BoxCollider>()).ToList(); }

		/// <summary>FixedUpdate, then each body moves by its velocity and meets the boxes it
		/// reaches: triggers get OnTriggerEnter once per entry, solids push it out along the axis
		/// of least overlap with OnCollisionEnter, Stay and Exit.</summary>
		internal static void Step(float dt)
		{
			foreach (MonoBehaviour b in Engine.Live()) Engine.Call(b, "FixedUpdate", null);
			List<BoxCollider> boxes = Boxes();
			var nowContacts = new HashSet<(Collider, Collider)>();
			var nowTriggers = new HashSet<(Collider, Collider)>();
			List<Rigidbody> bodies = Engine.objects.Where(o => o.active).Select(o => o.rigidbody).Where(r => r != null).ToList();
			foreach (Rigidbody body in bodies)
			{
				if (body.useGravity) body.velocity.y -= gravity * dt;
				body.transform.position = body.transform.position + body.velocity * dt;
			}
			for (int i = 0; i < bodies.Count; i++)
			{
				BoxCollider own = bodies[i].gameObject.GetComponent<BoxCollider>();
				if (own == null) continue;
				foreach (BoxCollider other in boxes)
				{
					Rigidbody otherBody = other.gameObject.rigidbody;
					if (other.gameObject == own.gameObject || (otherBody != null && bodies.IndexOf(otherBody) < i)) continue;
					Vector3 depth = Overlap(own, other);
					if (Math.Min(depth.x, Math.Min(depth.y, depth.z)) < (own.isTrigger || other.isTrigger ? 0 : -touch)) continue;
					var pair = (own as Collider, other as Collider);
					if (own.isTrigger || other.isTrigger)
					{
						nowTriggers.Add(pair);
						if (!triggers.Contains(pair))
						{
							Engine.Send(own.gameObject, "OnTriggerEnter", other, false);
							Engine.Send(other.gameObject, "OnTriggerEnter", own, false);
						}
						continue;
					}
					Vector3 relative = bodies[i].velocity - (otherBody != null ? otherBody.velocity : Vector3.zero);
					PushOut(bodies[i], own, other, depth);
					nowContacts.Add(pair);
					string message = contacts.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter";
					Engine.Send(own.gameObject, message, new Collision { transform = other.transform, relativeVelocity = relative }, false);
					Engine.Send(other.gameObject, message, new Collision { transform = own.transform, relativeVelocity = -relative }, false);
				}
			}
			foreach (var pair in contacts.Where(p => !nowContacts.Contains(p)))
			{
				Engine.Send(pair.Item1.gameObject, "OnCollisionExit", new Collision { transform = pair.Item2.transform }, false);
				Engine.Send(pair.Item2.gameObject, "OnCollisionExit", new Collision { transform = pair.Item1.transform }, false);
			}
			contacts = nowContacts;
			triggers = nowTriggers;
		}

		/// <summary>How far the boxes overlap along each axis (negative: apart).</summary>
		static Vector3 Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
			return new Vector3(Math.Min(amax.x, bmax.x) - Math.Max(amin.x, bmin.x),
				Math.Min(amax.y, bmax.y) - Math.Max(amin.y, bmin.y),
				Math.Min(amax.z, bmax.z) - Math.Max(amin.z, bmin.z));
		}

		static void PushOut(Rigidbody body, BoxCollider own, BoxCollider other, Vector3 depth)
		{
			int axis = depth.x <= depth.y && depth.x <= depth.z ? 0 : depth.y <= depth.z ? 1 : 2;
			Vector3 ownCentre = (own.Min + own.Max) * 0.5f, otherCentre = (other.Min + other.Max) * 0.5f;
			float sign = Get(ownCentre, axis) >= Get(otherCentre, axis) ? 1 : -1;
			Vector3 move = Vector3.zero, v = body.velocity;
			if (Get(depth, axis) > 0) Set(ref move, axis, sign * Get(depth, axis));
			if (Get(v, axis) * sign < 0) Set(ref v, axis, 0);
			body.velocity = v;
			body.transform.position = body.transform.position + move;
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		static void Set(ref Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value;
			else if (axis == 1) v.y = value;
			else v.z = value;
		}

		/// <summary>The nearest solid box the ray meets within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (BoxCollider box in Boxes().Where(b => !b.isTrigger))
			{
				float near = 0, far = maxDistance;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(box.Min, axis), hi = Get(box.Max, axis);
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < lo || o > hi) far = -1;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, transform = box.transform };
			}
			return hitInfo.transform != null;
		}
	}
}
