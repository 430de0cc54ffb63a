/*
 * Shows runner stats through LoadGameScenes under this scene's own camera, which is activated in
 * StartCutScene and released in EndCutScene. UpdateCutScene is empty, and no method here ends the
 * scene during play.
 */
using UnityEngine;

public class CurrentRunnerStatsCutScene : CutScene {

	public static CurrentRunnerStatsCutScene instance;

	public GameObject cam;

	void Awake () {
		instance = this;
	}

	void Start(){
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		cutSceneEnded = false;
		CamManager.cm.activateCutSceneCam (cam);
		LoadGameScenes.instance.loadRunnerstats ();
	}

	public override void UpdateCutScene () {
	}

	public override void EndCutScene () {
		CamManager.cm.deactivateCutSceneCam (cam);
		hasShownCutScene = true;
	}

	public override void resetCutscene() {
		Debug.Log ("CurrentRunnerStatsCutScene: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
