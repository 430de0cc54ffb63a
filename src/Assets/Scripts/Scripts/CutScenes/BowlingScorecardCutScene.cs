/*
 * Shows the bowling scorecard for the current innings and passes itself as the owning cutscene. It
 * does no per-frame work. resetCutscene marks it ended and not yet shown so it can be queued
 * again.
 */
using UnityEngine;

public class BowlingScorecardCutScene : CutScene {

	public static BowlingScorecardCutScene instance;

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
		BowlingScoreCard.bosc.show(Match.mmd.currentInnings, this, null);
	}

	public override void UpdateCutScene()
    {
	}

	public override void EndCutScene(){
		hasShownCutScene = true;
	}

	public override void resetCutscene()
	{
		Debug.Log("BowlingScorecardCutScene: resetCutscene()");

		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
