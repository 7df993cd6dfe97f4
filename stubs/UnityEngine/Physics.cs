// Stand-in for Unity's physics queries: Ray, RaycastHit, colliders as boxes turned with their transform
// (BoxCollider: center/size by the transform's position, rotation and lossy scale; other kinds: a unit box),
// Physics.Raycast over the enabled colliders of active objects. Rigidbody keeps its values only.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 Size { get { return transform.lossyScale; } }

		// Slab test of the ray against the box, in the box's own frame (turned with its transform).
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 lo0 = inv * (ray.origin - Center), ld = inv * ray.direction;
			float[] c = { 0f, 0f, 0f }, h = { Size.x / 2f, Size.y / 2f, Size.z / 2f };
			float[] ro = { lo0.x, lo0.y, lo0.z }, rd = { ld.x, ld.y, ld.z };
			float near = 0f, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float o = ro[i], d = rd[i], lo = c[i] - Math.Abs(h[i]), hi = c[i] + Math.Abs(h[i]);
				if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
				if (near > far) return false;
			}
			hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScale); } }
		internal override Vector3 Size { get { return Vector3.Scale(size, transform.lossyScale); } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
			{
				RaycastHit h;
				if (c.Raycast(ray, out h, maxDistance) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
			}
			return any;
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		// No physics is simulated: the pieces stay where they are.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) { }
	}
}
