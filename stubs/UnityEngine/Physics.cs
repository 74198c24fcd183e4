// Stand-in for the Unity engine (written from the game's calls, not Unity's code): plain box physics,
// no gravity and no collision response: triggers, raycasts and bodies moving by their velocity.
using System;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	// The axis-aligned box around the turned box, at the transformed center.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Each turned axis of size adds its absolute extent to the box around it.
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Quaternion q = transform.rotation;
			Vector3 c = transform.position + q * center;
			Vector3 x = q * new Vector3(size.x / 2, 0, 0), y = q * new Vector3(0, size.y / 2, 0), z = q * new Vector3(0, 0, size.z / 2);
			var e = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
			min = c - e;
			max = c + e;
		}

		internal bool Overlaps(BoxCollider o)
		{
			Vector3 a, b, c, d;
			Bounds(out a, out b);
			o.Bounds(out c, out d);
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}

		// Distance along the ray to the box, or -1 when missed or when the ray starts inside.
		internal float Hit(Ray ray)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			Vector3 min, max;
			Bounds(out min, out max);
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
					{
						return -1;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near > 0 && near <= far ? near : -1;
		}
	}

	public enum ForceMode
	{
		Force,
		Impulse
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		internal bool stepped;
		internal Vector3 last;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic)
			{
				velocity += force * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
			}
		}

		// Spin is not simulated.
		public void AddTorque(Vector3 torque)
		{
		}

		// A kinematic body's velocity is how far it was moved since the last step.
		internal void Step(float dt)
		{
			if (isKinematic)
			{
				velocity = stepped ? (transform.position - last) / dt : Vector3.zero;
			}
			else
			{
				transform.position += velocity * dt;
			}
			last = transform.position;
			stepped = true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity);
		}

		// The nearest enabled box the ray meets within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				float t = box.enabled ? box.Hit(ray) : -1;
				if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
				{
					hitInfo = new RaycastHit { distance = t, point = ray.origin + ray.direction * t, collider = box };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
