using UnityEngine;
using UnityEngine.UI;

//the target screen before a chase: the runs to get; ended by its button (LoadGameScenes.targetScreenGone)
public class TargetCutScene : CutScene {

	public static TargetCutScene instance;
	public GameObject targetScreen;
	public Text targetText;

	void Awake () {
		instance = this;
	}

	void Start () {
		targetScreen.SetActive (false);
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		cutSceneEnded = false;
		targetText.text = "TARGET " + Match.mmd.target;
		targetScreen.SetActive (true);
	}

	public override void UpdateCutScene () {
	}

	public override void EndCutScene () {
		targetScreen.SetActive (false);
		hasShownCutScene = true;
	}

	public override void resetCutscene () {
		Debug.Log ("TargetCutScene: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
