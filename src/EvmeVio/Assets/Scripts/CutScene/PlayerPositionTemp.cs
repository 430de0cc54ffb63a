using UnityEngine;

/// <summary>
/// Has no runtime effect beyond existing as a component.
/// </summary>
public class  PlayerPositionTemp : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	
 	}

}
