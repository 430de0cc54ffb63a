/*
 * A cutscene whose start and update do nothing; it only keeps the shared flags, marking itself
 * shown when ended and finished but unshown when reset.
 */
using UnityEngine;

public class HUDAnimations : CutScene {

	public static HUDAnimations instance;

	void Awake () {
		instance = this;
	}

	void Start(){
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
	}

	public override void UpdateCutScene () {
	}

	public override void EndCutScene () {
		hasShownCutScene = true;
	}

	public override void resetCutscene() {
		Debug.Log ("HUDAnimations: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
