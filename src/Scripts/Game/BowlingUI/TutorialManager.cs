using System;
using UnityEngine;

//The first time user experience (FTUE): the tutorial match whose first over shows, step by step, the hints
//for bowling (bounce position, spin/swing, speed, side) and batting (strafe, radar, swipe, take a run)
public class TutorialManager : MonoBehaviour
{
	public static TutorialManager instance;
	public bool isFTUEActive;

	public static bool IsFTUEActive {
		get { return instance != null && instance.isFTUEActive; }
	}

	public GameObject popUp;
	public GameObject radarZoomInfo;
	public GameObject bouncePositionSelectionInfo;
	public GameObject spinSwingSelectionInfo;
	public CanvasGroup speedSelectionInfo;
	public GameObject sideSelectionInfo;
	public GameObject goodluckScreen;
	public GameObject showSpecialBallGO;
	public GameObject takeRunPanel;
	public GameObject batsmanStrafeInfo1;
	public GameObject batsmanStrafeInfo2;
	public GameObject battingRadarHUDInstructions1;
	public GameObject battingRadarHUDInstructions2;
	public GameObject play3Balls;
	public GameObject swipeToPlayShot;
	public GameObject pitchUIInstructions;

	private Action afterBouncePositionSelected;
	private bool popUpShown;

	void Awake ()
	{
		instance = this;
		isFTUEActive = Prefences.p.IsFTUE;
	}

	void show (GameObject go, bool value)
	{
		go.SetActive (value && isFTUEActive);
	}

	public void showPopUp ()
	{
		if (!popUpShown) {
			show (popUp, true);
			popUpShown = isFTUEActive;
		}
	}

	public void showRadarZoomInfo () { show (radarZoomInfo, true); }
	public void hideRadarZoomInfo () { show (radarZoomInfo, false); }

	//bowling: first the bounce position, then what is handed on (the spin/swing hint)
	public void showBouncePositionSelectionInfo (Action next)
	{
		show (bouncePositionSelectionInfo, true);
		afterBouncePositionSelected = next;
	}

	//the player has dragged the bounce marker and let go
	public void updateBouncePosition ()
	{
		if (bouncePositionSelectionInfo.activeSelf && Input.GetMouseButtonUp (0)) {
			show (bouncePositionSelectionInfo, false);
			if (afterBouncePositionSelected != null)
				afterBouncePositionSelected ();
			afterBouncePositionSelected = null;
		}
	}

	public void showSpinSwingSelectionInfo () { show (spinSwingSelectionInfo, true); }
	public void hideSpinSwingSelectionInfo () { show (spinSwingSelectionInfo, false); }

	public void showSpeedSelectionInfo ()
	{
		speedSelectionInfo.alpha = isFTUEActive ? 1 : 0;
	}

	//BowlingUser stops the time while the speed hint is up; the choice lets it run again
	public void hideSpeedSelectionInfo ()
	{
		speedSelectionInfo.alpha = 0;
		if (Time.timeScale == 0)
			Time.timeScale = 0.9f;
	}

	public void showSideSelection () { show (sideSelectionInfo, true); }
	public void hideSideSelection () { show (sideSelectionInfo, false); }

	public void showGoodluckScreen ()
	{
		show (goodluckScreen, true);
		Invoke ("hideGoodluckScreen", 2f);
	}

	void hideGoodluckScreen () { show (goodluckScreen, false); }

	public void hideSpecialBall () { show (showSpecialBallGO, false); }

	//batting
	public void strafeButtonPressed ()
	{
		hideBatsmanStrafeInfo1 ();
		hideBatsmanStrafeInfo2 ();
	}

	public void hideBatsmanStrafeInfo1 () { show (batsmanStrafeInfo1, false); }
	public void hideBatsmanStrafeInfo2 () { show (batsmanStrafeInfo2, false); }
	public void hideBattingRadarHUDInstructions1 () { show (battingRadarHUDInstructions1, false); }
	public void hideBattingRadarHUDInstructions2 () { show (battingRadarHUDInstructions2, false); }
	public void showPlay3Balls () { show (play3Balls, true); }
	public void hidePlay3Balls () { show (play3Balls, false); }

	//the ball is on its way in the tutorial's first over: ask for the swipe, until it is played
	public void ballTravellingOnPitch ()
	{
		if (isFTUEActive && Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && !swipeToPlayShot.activeSelf && !BallInformationHolder.ballInfo.ballchar.userSwipeAccepted) {
			show (swipeToPlayShot, true);
			show (pitchUIInstructions, true);
		}
	}

	//in the tutorial's first over a swipe counts once the hint asks for it
	public bool checkForCorrectSwipe (Over currentOver)
	{
		return !isFTUEActive || currentOver.overNo != 1 || swipeToPlayShot.activeSelf;
	}

	public void hideSwipeToPlayShot () { show (swipeToPlayShot, false); }
	public void hidePitchUIInstructions () { show (pitchUIInstructions, false); }
}
