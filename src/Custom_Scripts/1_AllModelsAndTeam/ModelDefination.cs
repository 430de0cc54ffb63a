using UnityEngine;

//the look of one player model (a prefab under Resources/PlayerDefinations): materials, meshes and face blend shapes that PlayerRenderer applies
public class ModelDefination : MonoBehaviour
{
	public Material FaceMaterial, UpperBodyMaterial, LowerBodyMaterial, RightArmMaterial, LeftArmMaterial, ShoeMaterial, LegPadMaterial, BatMaterial, HelmetMaterial, HairMaterial;
	public Material LowEndDevices_Material;
	public Mesh FaceMesh, UpperBodyMesh, LowerBodyMesh, RightArm, LeftArm, LegPadMesh, BatMesh, Hair;
	public BlendShape[] blendshapes;

	[System.Serializable]
	public class BlendShape
	{
		public float value;
	}
}
