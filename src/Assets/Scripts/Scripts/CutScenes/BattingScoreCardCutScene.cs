/*
 * Shows the batting scorecard for the current innings and passes itself as the owning cutscene. It
 * does no per-frame work. resetCutscene marks it ended and not yet shown so it can run again.
 */
using UnityEngine;

public class BattingScoreCardCutScene : CutScene {

	public static BattingScoreCardCutScene instance;

	public GameObject cam;

	void Awake(){
		instance = this;
	}

	void Start (){
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene(){
		cutSceneEnded = false;
		BattingScorecard.basc.show(Match.mmd.currentInnings, this, null);
	}

	public override void UpdateCutScene()
    {
	}

	public override void EndCutScene(){
		hasShownCutScene = true;
	}

	public override void resetCutscene()
	{
		Debug.Log("BattingScoreCardCutScene: resetCutscene()");

		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
