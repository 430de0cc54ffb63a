using UnityEngine;

/// <summary>
/// Start is empty, so this component adds no behaviour when attached.
/// </summary>
public class A : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
}
