/*
 * Placeholder scene that marks itself ended in Awake, so the manager ends it on its first update,
 * which shows the tutorial pop-up before any queued scene starts.
 */
using UnityEngine;

public class EmptyCutScene : CutScene {

	public static EmptyCutScene instance;

	public void Awake () {
		instance = this;
		cutSceneEnded = true;
	}

	public override void StartCutScene () {
	}

	public override void UpdateCutScene () {
	}

	public override void EndCutScene () {
		TutorialManager.instance.showPopUp ();
	}

	public override void resetCutscene () {
		Debug.Log ("EmptyCutScene: resetCutscene()");
		this.cutSceneEnded = true;
	}
}
