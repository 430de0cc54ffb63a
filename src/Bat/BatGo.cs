using UnityEngine;

public class BatGo : MonoBehaviour {
	public static BatGo     batGo;
	public     BatGo () {}

	// Use this for initialization
	public void                     Awake(){
		batGo = this;
	}
	
	// Update is called once per frame
	public void                     Update(){
		// Reapplies a fixed pose every frame except during playback. RecordManager.Instance must
		// exist or this throws.
		if(!RecordManager.Instance.isPlaying)
			transform.localRotation = Quaternion.Euler(new Vector3 (-110.012f,-9.061f , -144.938f));
	}
}
