/*
 * Plays the opponent team's celebration. It activates its own GameObject, switches to its camera,
 * sets the Animator speed to 1 and plays the legacy Animation on the same object. EndCutScene
 * releases the camera, but nothing here deactivates the GameObject.
 */
using UnityEngine;

public class OpponentTeamCebration : CutScene {

	public static OpponentTeamCebration instance;

	public GameObject cam;

	void Awake () {
		instance = this;
	}

	void Start(){
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	/// <summary>
	/// Both components are fetched with GetComponent on each call, so they must sit on this
	/// GameObject.
	/// </summary>
	void playPalInCamera () {
		GetComponent<Animator> ().speed = 1f;
		GetComponent<Animation> ().Play ();
	}

	public override void StartCutScene () {
		cutSceneEnded = false;
		gameObject.SetActive (true);
		CamManager.cm.activateCutSceneCam (cam);
		playPalInCamera ();
	}

	public override void UpdateCutScene () {
	}

	public override void EndCutScene () {
		CamManager.cm.deactivateCutSceneCam (cam);
		hasShownCutScene = true;
	}

	public override void resetCutscene() {
		Debug.Log ("OpponentTeamCebrationd: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
