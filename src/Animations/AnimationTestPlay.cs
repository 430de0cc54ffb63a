using UnityEngine;

public class AnimationTestPlay : MonoBehaviour {
	public Animator an;
	public AnimationTestPlay () {}
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame and needs a DriveShot on the same GameObject.
		GetComponent<DriveShot>().setAnimationParameter();
	}
}
