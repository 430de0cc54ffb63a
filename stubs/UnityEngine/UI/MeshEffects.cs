// Part of the Unity engine stand-in: UI mesh effects (BaseMeshEffect, VertexHelper holding vertex and index lists, UIVertex).
using System.Collections.Generic;
using UnityEngine.EventSystems;
namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv0;
	}
}
namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
	public class VertexHelper
	{
		readonly List<UIVertex> verts = new List<UIVertex>();
		readonly List<int> indices = new List<int>();
		public void Clear() { verts.Clear(); indices.Clear(); }
		public void AddUIVertexStream(List<UIVertex> v, List<int> i) { verts.AddRange(v); indices.AddRange(i); }
		public void AddUIVertexTriangleStream(List<UIVertex> v)
		{
			for (int i = 0; i < v.Count; i++) indices.Add(verts.Count + i);
			verts.AddRange(v);
		}
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in indices) stream.Add(verts[i]);
		}
	}
}
