using System;
using UnityEngine;
using UnityEngine.UI;
using simulation;

//runs the match scene: opens a new match with the coin toss (a chase with its made-up first innings instead), starts the match once it is over, then each frame plays the queued cut scenes or, when none is queued, the match
public class GameManager : MonoBehaviour {
	public static GameManager gm;
	public string currentState;
	public DateTime matchTime;
	//set by the first call of the throw-event and ball-lob coroutines (AnimationEventReciever, BallInformationHolder), which only warm up
	public bool runOnlyOnce_completedThrow;
	public bool runOnlyOnce_move;

	void Awake () {
		if (gm == null) {
			gm = this;
			DontDestroyOnLoad (gameObject);
		} else if (gm != this) {
			DestroyImmediate (gameObject);
		}
	}

	void Start () {
		matchTime = DateTime.Now;
		PlayerGOholder.pp.generatePlayers ();
		//a resumed match goes on as it was saved
		if (SaveMode.instance.isUserPlayingSaveMode)
			return;
		Match m = Match.mmd;
		//no toss: a chase is batted against a made-up first innings, and a challenge's sender bats first (that innings is his challenge)
		if (m.gameMode.mode == Mode.CHASETARGET) {
			m.target = (int)(SimulationTargets.runRateBattingWRTDayOvers.getValue (m.noOfOvers) * m.noOfOvers);
			m.wicketsLost = (int)(SimulationTargets.fowRateWRTDayOvers.getValue (m.noOfOvers) * m.noOfOvers);
			m.fakeData = new FakeData ();
			m.fakeData.generateFakeData (m.target, m.noOfOvers, m.wicketsLost);
			m.userBatsFirst = true;
		} else if (m.isMultiplayerMatch && m.rcbChallengeData.state == "draft") {
			m.userBatsFirst = true;
		} else {
			CutSceneManager.csm.addCutScene (TossCutScene.instance);
		}
	}

	void Update () {
		if (CutSceneManager.csm.scenesAvailableToShow) {
			CutSceneManager.csm.CutSceneManagerUpdate ();
		} else if (currentState != GameStates.MatchRunning1) {
			Match.mmd.startMatch ();
			currentState = GameStates.MatchRunning1;
		} else {
			Match.mmd.UpdateMatch ();
		}
	}

	public void set_Transparency_Raycasttarget (Image image, int alpha) {
		set_Transparency_Raycasttarget (image, alpha, alpha > 0);
	}

	//shows (alpha 255) or hides (alpha 0) a button image, and lets it take touches or not
	public void set_Transparency_Raycasttarget (Image image, int alpha, bool raycastTarget) {
		Color c = image.color;
		c.a = alpha / 255f;
		image.color = c;
		image.raycastTarget = raycastTarget;
	}
}
