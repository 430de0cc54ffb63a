/*
 * Shows the session summary for the current innings through InningSummary.dayStatusInstance,
 * passing screenToShow. It does no per-frame work; EndCutSceneFromOutside lets other code end the
 * scene.
 */
using UnityEngine;

public class InningDayCutScene : CutScene {

	public static InningDayCutScene instance;

	public const int session1Screen = 1;
	public const int session2Screen = 2;
	public const int session3Screen = 3;
	public const int inningOverScreen = 4;
	public bool isRunning = false;
	/// <summary>
	/// Stays -1 unless a caller sets one of the screen constants before the scene starts.
	/// </summary>
	public int screenToShow = -1;

	void Awake () {
		instance = this;
	}

	void Start(){
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		cutSceneEnded = false;
		InningSummary.dayStatusInstance.showInningSummary (Match.mmd.allInnings[Match.mmd.currentInnings.inningIndex], screenToShow);
	}

	public override void UpdateCutScene () {
	}

	public override void EndCutScene () {
		hasShownCutScene = true;
	}

	public override void resetCutscene() {
		cutSceneEnded = true;
		hasShownCutScene = false;
	}

	public void EndCutSceneFromOutside() {
		cutSceneEnded = true;
	}
}
