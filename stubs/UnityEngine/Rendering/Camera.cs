// Part of the Unity engine stand-in: Camera (no rendering; projects points plainly from its transform and field of view).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;
		float halfHeight => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float h = halfHeight * p.z;
			return transform.position + transform.rotation * new Vector3((2f * p.x - 1f) * h * aspect, (2f * p.y - 1f) * h, p.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float h = halfHeight * l.z;
			return h == 0f ? new Vector3(0.5f, 0.5f, l.z) : new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
	}
}
