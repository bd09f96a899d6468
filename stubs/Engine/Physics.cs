// Stand-in for Unity's physics, cameras and animation, as plain as the scripts need: rigid bodies
// that fall, land on the top face of solid boxes, slide under their drag and sleep; axis-aligned
// box colliders and raycasts; a perspective camera's screen rays; animation clips that only have
// a length.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual bool Intersect(Ray ray, out float distance) { distance = 0; return false; }
	}

	/// <summary>Axis-aligned at its transform's position plus center; rotation and scale are not applied.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 Min { get { return transform.position + center - size / 2; } }
		internal Vector3 Max { get { return transform.position + center + size / 2; } }

		internal override bool Intersect(Ray ray, out float distance)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { Min.x, Min.y, Min.z }, hi = { Max.x, Max.y, Max.z };
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) near = t1;
				if (t2 < far) far = t2;
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float sleepVelocity = 0.14f;
		public float sleepAngularVelocity = 0.14f;
		public float maxAngularVelocity = 7;
		private Vector3 force;
		private Vector3 torque;
		private bool sleeping;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>Acts as a force over the next fixed step, and wakes the body.</summary>
		public void AddForce(Vector3 f) { force = force + f; sleeping = false; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForceAtPosition(Vector3 f, Vector3 point) { AddForce(f); }
		public void AddTorque(float x, float y, float z) { torque = torque + new Vector3(x, y, z); sleeping = false; }

		internal void Step(float dt)
		{
			if (sleeping) return;
			velocity = velocity + (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			angularVelocity = angularVelocity + torque / mass * dt;
			force = torque = Vector3.zero;
			velocity = velocity * Mathf.Clamp01(1 - drag * dt);
			angularVelocity = angularVelocity * Mathf.Clamp01(1 - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);

			BoxCollider own = collider as BoxCollider;
			float below = own != null ? own.size.y / 2 - own.center.y : 0;
			Vector3 p = position;
			float before = p.y - below;
			p = p + velocity * dt;
			// It comes to rest on the top face of a solid box that its bottom passes through.
			float landing = float.MinValue;
			foreach (BoxCollider box in Physics.Colliders<BoxCollider>(~0))
			{
				if (box.isTrigger || box == own || Physics.Ignored(box, own)) continue;
				Vector3 min = box.Min, max = box.Max;
				if (p.x < min.x || p.x > max.x || p.z < min.z || p.z > max.z) continue;
				if (before >= max.y - 1e-4f && p.y - below < max.y && max.y > landing) landing = max.y;
			}
			if (landing > float.MinValue)
			{
				p.y = landing + below;
				velocity.y = 0;
			}
			position = p;
			transform.localEulerAngles = transform.localEulerAngles + angularVelocity * (dt * Mathf.Rad2Deg);
			if (velocity.magnitude < sleepVelocity && angularVelocity.magnitude < sleepAngularVelocity)
			{
				velocity = angularVelocity = Vector3.zero;
				sleeping = true;
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		internal static IEnumerable<T> Colliders<T>(int layerMask) where T : Collider
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.active && (layerMask & 1 << go.layer) != 0)
					foreach (Component c in go.components)
						if (c is T) yield return (T)c;
		}

		internal static bool Ignored(Collider a, Collider b) { return ignored.Contains((a, b)) || ignored.Contains((b, a)); }

		internal static void Simulate(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.active && go.rigidbody != null) go.rigidbody.Step(dt);
		}

		/// <summary>That pair of colliders no longer touches.</summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2) { ignored.Add((collider1, collider2)); }

		// Layer 2 (Ignore Raycast) is left out, as in Unity.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, ~(1 << 2)); }

		/// <summary>The nearest active collider that the ray meets within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders<Collider>(layerMask))
			{
				float t;
				if (c.Intersect(ray, out t) && t <= distance && t < hitInfo.distance)
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.active && go.tag == "MainCamera" && go.camera != null) return go.camera;
				return null;
			}
		}

		/// <summary>From the camera's position, through the screen point, with its field of view and the screen's aspect.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height;
			float y = (2 * position.y / Screen.height - 1) * tan;
			return new Ray(transform.position, new Vector3(x, y, 1).Rotated(transform.eulerAngles));
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float length;
	}

	/// <summary>Clips by name with a length; there is no clip data, so a clip moves nothing.</summary>
	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private string first;

		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { length = clip.length };
			if (first == null) first = newName;
		}

		public bool Play() { return first != null && Play(first); }
		public bool Play(string animation) { return states.ContainsKey(animation); }
		public void Stop() { }
		public void Rewind() { }
	}
}
