/*
 * Cut scene that only waits: StartCutScene zeroes the timer, each update adds frame time, and the
 * scene flags itself ended once more than holdTime seconds have passed. A reset marks it ended and
 * not yet shown.
 */
using UnityEngine;

public class HoldTimeCutScene : CutScene {

	public static HoldTimeCutScene instance;

	//params
	public float holdTime = 4f; //4 secs by default
	public float t;

	public void Awake () {
		instance = this;
	}

	public void Start () {
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		t = 0;
	}

	//Update
	public override void UpdateCutScene () {
		t += Time.deltaTime;
		// The test is strictly greater, so with the default 4 the scene ends on the first frame
		// after 4 seconds.
		if (t > holdTime) {
			cutSceneEnded = true;
		}
	}

	public override void EndCutScene () {
		hasShownCutScene = true;
	}

	public override void resetCutscene () {
		Debug.Log ("HoldTimeCutScene: resetCutscene()");
		this.cutSceneEnded = true;
		this.hasShownCutScene = false;
		t = 0;
	}
}
