// Part of the Unity engine stand-in: Renderer and its kinds (no rendering; they hold the values set on them).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;
		public bool enabled { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public Material material { get => shared ??= new Material(); set => shared = value; }
		public Material sharedMaterial { get => shared; set => shared = value; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public void SetBlendShapeWeight(int index, float value) { }
	}
	public class TrailRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		readonly List<Vector3> points = new List<Vector3>();
		public bool useWorldSpace { get; set; } = true;
		public int positionCount
		{
			get => points.Count;
			set { while (points.Count > value) points.RemoveAt(points.Count - 1); while (points.Count < value) points.Add(Vector3.zero); }
		}
		public void SetVertexCount(int count) => positionCount = count;
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points[index];
	}
	public class ParticleEmitter : Component
	{
		public int particleCount { get; private set; }
		public void Emit(int count) => particleCount += count;
	}
	public class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public static class Graphics { }
}
