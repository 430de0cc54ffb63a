// Part of the Unity engine stand-in: Rigidbody (no physics engine; it holds its values, forces change its velocity).
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void MovePosition(Vector3 position) => transform.position = position;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			velocity += mode switch { ForceMode.Force => force * (dt / mass), ForceMode.Acceleration => force * dt, ForceMode.Impulse => force / mass, _ => force };
		}
	}
}
