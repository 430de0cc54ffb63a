/*
 * Hands the partnership stats screen over to LoadGameScenes. StartCutScene raises its
 * partnershipScreen flag and loads the stats, and UpdateCutScene forwards every frame to Update2.
 * No method here sets cutSceneEnded except resetCutscene.
 */
using UnityEngine;

public class CurrentPartnerShipStatsCutscene : CutScene {

	public static CurrentPartnerShipStatsCutscene instance;

	public GameObject cam;

	void Awake () {
		instance = this;
	}

	void Start(){
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		LoadGameScenes.instance.partnershipScreen = true;
		LoadGameScenes.instance.loadPartnershipStats();
	}

	public override void UpdateCutScene () {
		LoadGameScenes.instance.Update2 ();
	}

	public override void EndCutScene () {
		hasShownCutScene = true;
	}

	public override void resetCutscene () {
		Debug.Log ("CurrentPartnerShipStatsCutscene: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
