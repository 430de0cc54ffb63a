// Part of the Unity engine stand-in: Physics.Raycast, Ray, RaycastHit, Collider, Collision (no physics engine: a ray meets each enabled collider's axis-aligned bounds, a unit box sized, turned and placed by its transform).
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get => dir; set => dir = value.normalized; }
		public Vector3 GetPoint(float distance) => origin + dir * distance;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider?.transform;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal void WorldBox(out Vector3 min, out Vector3 max)
		{
			var t = transform;
			var s = t.lossyScale * 0.5f;
			var c = t.position;
			Vector3 a = t.rotation * new Vector3(s.x, 0, 0), b = t.rotation * new Vector3(0, s.y, 0), d = t.rotation * new Vector3(0, 0, s.z);
			var h = new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(d.x), Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(d.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(d.z));
			min = c - h; max = c + h;
		}
	}
	public class Collision
	{
		public Collider collider { get; set; }
		public GameObject gameObject => collider?.gameObject;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default;
			foreach (var c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
				c.WorldBox(out var min, out var max);
				float near = 0f, far = maxDistance; int axis = -1;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (Mathf.Abs(d) < 1e-8f) { if (o < min[i] || o > max[i]) far = -1f; continue; }
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > near) { near = t1; axis = i; }
					if (t2 < far) far = t2;
				}
				if (axis < 0 || near > far || (hitInfo.collider != null && near >= hitInfo.distance)) continue;
				var n = Vector3.zero; n[axis] = -Mathf.Sign(ray.direction[axis]);
				hitInfo = new RaycastHit { point = ray.GetPoint(near), normal = n, distance = near, collider = c };
			}
			return hitInfo.collider != null;
		}
	}
}
