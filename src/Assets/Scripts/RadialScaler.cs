/*
 * Once at Start, moves every child mesh vertex that lies beyond a horizontal radius around the
 * world origin along its radial direction, scaling only its distance past that radius.
 */
using UnityEngine;

public class RadialScaler : MonoBehaviour
{
	private MeshFilter[] meshFilters;

	public float deformationBeginRadius;
	public float scale;

	Vector2 magTemp = new Vector2(0f, 0f);

	void Start ()
	{
		meshFilters = GetComponentsInChildren<MeshFilter>();
		deform();
	}
	
	void Update ()
	{

	}

	public void deform()
	{
		foreach (MeshFilter f in meshFilters)
		{
			// Reading f.mesh gives this filter its own mesh instance, so shared mesh assets are
			// left as they are; a second deform call would scale the already moved vertices again.
			Vector3[] vertices = f.mesh.vertices;
			Transform localTransform = f.transform;

			for (int i = 0; i < vertices.Length; i++)
			{
				Vector3 v = vertices[i];
				Vector3 v2 = localTransform.TransformPoint(v);

				if (magnitudeXZ(v2) > deformationBeginRadius)
				{
					float y = v2.y;
					v2.y = 0;
					// Only the part beyond the radius is scaled: with radius 10 and scale 0.5, a
					// vertex 14 units out ends up at 12, and its height is kept.
					v2 = scale * (v2 - v2.normalized * deformationBeginRadius) + v2.normalized * deformationBeginRadius;
					v2.y = y;
					v2 = localTransform.InverseTransformPoint(v2);
					v.x = v2.x;
					v.y = v2.y;
					v.z = v2.z;
				}

				vertices[i] = v;
			}

			f.mesh.vertices = vertices;
		}
	}

	public float magnitudeXZ(Vector3 v)
	{
		magTemp.x = v.x;
		magTemp.y = v.z;

		return magTemp.magnitude;
	}
}
