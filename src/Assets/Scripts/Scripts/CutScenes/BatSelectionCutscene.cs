/*
 * Runs between deliveries when a new batter is needed. It first clears out players from their
 * roles. For a human batting side it then opens the batting squad selection screen. For an AI side
 * it fills the empty role at once and queues the walk-out and walk-in cutscenes. It may also show
 * an interstitial ad after a wicket. UpdateCutScene forwards frames to the selection loader while
 * a human picks, and EndCutScene releases the cutscene camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MovementEffects;

public class BatSelectionCutscene : CutScene
{

	public static BatSelectionCutscene instance;

	public Animator animatorBattingSquard;
	public GameObject cam;
	public Text instruction;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene()
	{

		// At the start of an innings nobody has batted, so the out checks are skipped. Otherwise
		// an out player's role is reset and its slot is nulled, so the AI branch below can refill
		// it.
		if (!Match.mmd.currentInnings.inningsJustStarted)
		{
			if (Match.mmd.currentInnings.battingTeam.currentBatsman.isOut)
			{
				Match.mmd.currentInnings.battingTeam.currentBatsman.playerRole = "unAssigned";
				Match.mmd.currentInnings.battingTeam.currentBatsman = null;
			}

			if (Match.mmd.currentInnings.battingTeam.runner.isOut)
			{
				Match.mmd.currentInnings.battingTeam.runner.playerRole = "unAssigned";
				Match.mmd.currentInnings.battingTeam.runner = null;
			}
		}



		if (!Match.mmd.currentInnings.isAIBatting)
		{
			cutSceneEnded = false;
			CamManager.cm.activateCutSceneCam(cam);
			animatorBattingSquard.gameObject.SetActive(true);

			LoadGameScenes.instance.loadBattingSquadSelection();
		}


		if (Match.mmd.currentInnings.isAIBatting)
		{
			// The AI side needs no screen, so this cutscene is marked ended and shown at once. The
			// striker slot is refilled first, and the runner slot only when the striker slot is
			// already filled.
			cutSceneEnded = true;
			hasShownCutScene = true;
			CutSceneManager.csm.addCutScene(WalkoutBatsmanCutScene.instance);
			CutSceneManager.csm.addCutScene(WalkinBatsmanCutScene.instance);

			var battingTeam = Match.mmd.currentInnings.battingTeam;
			if (battingTeam.currentBatsman == null)
			{
				battingTeam.assignBatsmanRole(battingTeam.getNextAvailableBatsman());
			}
			else if (battingTeam.runner == null)
			{
				battingTeam.assignRunnerRole(battingTeam.getNextAvailableBatsman());
			}
		}

		// Show Ad on each wicket
		if (!TutorialManager.IsFTUEActive && Application.internetReachability != NetworkReachability.NotReachable && NSDK.instance.getNumbers.isSuccess && !Match.mmd.currentInnings.isAIBatting)
		{
			// A new over means the current over has no balls yet and the previous over number is a
			// multiple of ad_after_over. With ad_after_wicket at 2, the second and fourth wickets
			// show an ad unless this new-over rule also matches.
			var isNewOver = Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0 && (
				Match.mmd.currentInnings.overManager.currentOver.previousOver.overNo %
				NSDK.instance.getNumbers.ad_after_over == 0);
			if ((Match.mmd.currentInnings.wicketsFallen %
					NSDK.instance.getNumbers.ad_after_wicket == 0 && !isNewOver))
			{
				BeltarixSDKML.instance.interstitialAdSpotLocation = "BatsmanOut";
				if (SydaTec.NAZARASDK.Mediation.isAdReady())
				{
					BeltarixSDKML.instance.TDAdsEvent("interstitial", "yes");
				}
				else
				{
					BeltarixSDKML.instance.TDAdsEvent("interstitial", "no");
				}
				BeltarixSDKML.instance.showInterstitial();
			}
		}
	}

	public override void UpdateCutScene()
	{

		if (!Match.mmd.currentInnings.isAIBatting)
		{
			LoadGameScenes.instance.Update2();
		}
	}

	public override void EndCutScene()
	{

		if (!Match.mmd.currentInnings.isAIBatting)
		{
			CamManager.cm.deactivateCutSceneCam(cam);
		}

		hasShownCutScene = true;

	}

	public override void resetCutscene()
	{
		Debug.Log("BatSelectionCutScene: resetCutscene()");

		cutSceneEnded = true;
		hasShownCutScene = false;
	}

	public void setPanelGoing()
	{
		animatorBattingSquard.gameObject.SetActive(false);
	}

	IEnumerator setInactiveAfter1sec()
	{
		yield return new WaitForSeconds(1.0f);
		animatorBattingSquard.gameObject.SetActive(false);
	}

	IEnumerator<float> _setInactiveAfter1sec()
	{
		yield return Timing.WaitForSeconds(1.0f);
		animatorBattingSquard.gameObject.SetActive(false);
	}
}
