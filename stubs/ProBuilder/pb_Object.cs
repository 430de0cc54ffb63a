// Stands in for ProBuilder's pb_Object: the mesh component that RebuildMeshOnWake checks; the stand-in draws no mesh, so there is nothing to rebuild.
using UnityEngine;

public class pb_Object : MonoBehaviour
{
	public void Verify() { }
}
