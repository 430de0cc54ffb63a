using UnityEngine;

/// <summary>
/// Empty Start and Update; the component has no behaviour.
/// </summary>
public class CamRegion : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{

	}
}
