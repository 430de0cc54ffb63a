// Part of the Unity engine stand-in: Material, Texture, Texture2D, Sprite, Mesh, MeshFilter (values only, no pixels drawn).
namespace UnityEngine
{
	public class Material : Object
	{
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name };
	}
	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) => triangles = indices;
		public void MarkDynamic() { }
		public void RecalculateBounds() { }
	}
	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
		public Mesh sharedMesh { get => m; set => m = value; }
	}
}
