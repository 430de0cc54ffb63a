using UnityEngine;

//the coin toss before the match: shows the toss screens (Toss_Controller) until the user has chosen to bat or bowl
public class TossCutScene : CutScene {

	public static TossCutScene instance;
	public GameObject cam;

	void Awake () {
		instance = this;
	}

	void Start () {
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		cutSceneEnded = false;
		CamManager.cm.activateCutSceneCam (cam);
		Toss_Controller.instance.gameObject.SetActive (true);
		Toss_Controller.instance.prepareToShow ();
	}

	//ended by Toss_Controller (cutSceneEnded) when the user picks
	public override void UpdateCutScene () {
	}

	public override void EndCutScene () {
		Toss_Controller.instance.interactiveScreens.SetActive (false);
		Toss_Controller.instance.gameObject.SetActive (false);
		CamManager.cm.deactivateCutSceneCam (cam);
		hasShownCutScene = true;
	}

	public override void resetCutscene () {
		Debug.Log ("TossCutScene: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
