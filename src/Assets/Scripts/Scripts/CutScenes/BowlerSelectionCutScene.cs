/*
 * Opens the bowler selection card for the current innings and passes itself as the owning
 * cutscene. It does nothing per frame. resetCutscene marks it ended and not yet shown so a later
 * over can run it again.
 */
using UnityEngine;

public class BowlerSelectionCutScene : CutScene {


	public static BowlerSelectionCutScene instance;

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
		BowlerSelectionCard.bosc.show(Match.mmd.currentInnings, this);
	}

	public override void UpdateCutScene()
    {
	}

	public override void EndCutScene(){
		hasShownCutScene = true;
	}

	public override void resetCutscene()
	{
		Debug.Log("BowlerSelectionCutScene: resetCutscene()");

		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
