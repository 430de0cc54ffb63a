/*
 * Runs the in-match pause screen for a cricket game. pauseBtn freezes time and chooses which
 * simulation, autoplay and declare buttons to show from the mode and innings state. It also fills
 * the flags, the mini scorecards and a status line, and may show an interstitial ad. hide,
 * resumeBtn and restartBtn close the panel and set time back to 0.9. Leaving goes either straight
 * to the main menu, by tearing down match singletons, or, in multiplayer, through a quit or
 * forfeit dialog backed by RPCs with shared retry counters. OnApplicationPause reopens the panel
 * when the app is backgrounded, unless another overlay is already showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Nakama;
using SydaTec;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
	public GameObject pausePanel;

	/// <summary>
	/// Static handle assigned in Awake; OnApplicationPause reads its pausePanel through it.
	/// </summary>
	public static PauseMenu pm;

	public CanvasGroup canvasGroup;

	public GameObject splashImage;

	public GameObject autoPlayButtonGO;

	public GameObject declareButtonGO;

	public Image[] flags;

	public Image[] mpFlagsBG;

	public Text yourCountry;

	public Text status;

	public GameObject simulationBtnGrp;

	public Table4x2InPause[] miniScoreCards;

	public Text exitButtonText;

	/// <summary>
	/// Set when OnApplicationPause opened the panel, so pauseBtn skips the ad; resumeBtn,
	/// autoPlayBtn and the declare confirmation clear it.
	/// </summary>
	private bool isPausedInternally;

	private string action;

	/// <summary>
	/// Set when pauseBtn shows an interstitial. The next app-pause with no active cutscene then
	/// does not reopen the panel, and the flag is cleared at the end of that OnApplicationPause
	/// call.
	/// </summary>
	private bool isAdshown;

	public bool gameIsExitingToMenu;

	/// <summary>
	/// When true, pauseBtn logs an ad event of "no" instead of showing an ad; resumeBtn resets it.
	/// </summary>
	public bool backFromAutoPlayScreen;

	private Ai mpAiData;

	private User mpUserData;

	/// <summary>
	/// Drives the offline retry loop in updateReusltOnServer; messages print it as "Attempt n of
	/// 3".
	/// </summary>
	private int retryInternet = 2;

	/// <summary>
	/// Shared by both RPC error handlers in postOnServer, limiting immediate resends on a
	/// storage_failed error to two.
	/// </summary>
	private int retryLeaderBoard = 2;

	/// <summary>
	/// Shared by both RPC error handlers; while above zero a failure offers a RETRY alert, and
	/// after that an EXIT alert.
	/// </summary>
	private int retryErrorRPC_FinishTournament = 2;

	private int RPC_PostToLeaderboard = 2;

	private void Awake()
	{
		pm = this;
		// The panel starts hidden, and canvasGroup is replaced by the CanvasGroup on this object,
		// whatever was assigned in the inspector.
		pausePanel.SetActive(value: false);
		canvasGroup = GetComponent<CanvasGroup>();
		splashImage.SetActive(value: false);
	}

	public void pauseBtn()
	{
		Debug.Log("PauseMenu : pauseBtn() ");
		action = "Pause_loaded";
		// The analytics event fires before the early returns below, so it is sent even when no
		// panel opens.
		if (!Prefences.p.IsFTUE)
		{
			Adscalls.instance.PauseEvent(action);
		}
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		// No pausing during replay playback or while the field view is zoomed.
		if (RecordManager.Instance != null && RecordManager.Instance.isPlaying)
		{
			return;
		}
		if (FieldView.instance.isZoomed)
		{
			return;
		}
		if (Match.mmd.isMultiplayerMatch)
		{
			// The challenge sender sees EXIT, anyone else FORFEIT & EXIT, which matches the two
			// messages in quitChallenge.
			if (Match.mmd.mimemexChallengeData.c_sender.user_id == NkSessionMgr.mgr.userId)
			{
				exitButtonText.text = "EXIT";
			}
			else
			{
				exitButtonText.text = "FORFEIT & EXIT";
			}
		}
		pausePanel.SetActive(value: true);
		// Autoplay is hidden once the day has no overs left and the current over already has 5
		// countable deliveries. Declare is shown only while the AI bowls. It is then hidden in the
		// fourth innings (index 3), in the third innings when the opponent leads on total runs,
		// and before the first over has more than one ball.
		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			simulationBtnGrp.SetActive(value: true);
			autoPlayButtonGO.SetActive(value: true);
			if (DaySystem.oversRemainingInDay() <= 0 && Match.mmd.currentInnings.overManager.currentOver.getCountableDeliveries() == 5)
			{
				simulationBtnGrp.SetActive(value: true);
				autoPlayButtonGO.SetActive(value: false);
			}
			if (Match.mmd.currentInnings.isAIBowling)
			{
				simulationBtnGrp.SetActive(value: true);
				declareButtonGO.SetActive(value: true);
				if (Match.mmd.currentInnings.inningIndex == 3)
				{
					Debug.Log("PauseMenu: pauseBtn() , declare button hidden as this is the last inning");
					simulationBtnGrp.SetActive(value: true);
					declareButtonGO.SetActive(value: false);
				}
				if (Match.mmd.currentInnings.inningIndex == 2 && Match.mmd.opponentTeam.getTotalRunsScoredInAllInnings() > Match.mmd.yourTeam.getTotalRunsScoredInAllInnings())
				{
					Debug.Log("PauseMenu: pauseBtn() , declare button hidden this is second last inning and decalring now will make you forfeit because of less runs");
					simulationBtnGrp.SetActive(value: true);
					declareButtonGO.SetActive(value: false);
				}
				Debug.Log(" PAUSE TO SHOW DECLARE::: " + Match.mmd.currentInnings.overManager.overs.Count + " " + Match.mmd.currentInnings.overManager.currentOver.balls.Count);
				if (Match.mmd.currentInnings.overManager.overs.Count < 1 || (Match.mmd.currentInnings.overManager.overs.Count == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count <= 1))
				{
					simulationBtnGrp.SetActive(value: true);
					declareButtonGO.SetActive(value: false);
				}
			}
			else
			{
				simulationBtnGrp.SetActive(value: true);
				declareButtonGO.SetActive(value: false);
			}
		}
		else
		{
			autoPlayButtonGO.SetActive(value: false);
			declareButtonGO.SetActive(value: false);
			simulationBtnGrp.SetActive(value: false);
		}
		// Freezes scaled time; every way out of the panel restores 0.9, not 1.
		Time.timeScale = 0f;
		updateMiniScorecards();
		flags[0].sprite = Match.mmd.yourTeam.flag;
		flags[1].sprite = Match.mmd.opponentTeam.flag;
		if (Match.mmd.isMultiplayerMatch)
		{
			// Backgrounds alternate: even indices take your team colour and odd ones the
			// opponent's, so the array is laid out in pairs.
			for (int i = 0; i < mpFlagsBG.Length; i++)
			{
				mpFlagsBG[i].enabled = true;
				if (i % 2 == 0)
				{
					mpFlagsBG[i].color = LoadGameScenes.instance.mpYourTeamBgColor;
				}
				else
				{
					mpFlagsBG[i].color = LoadGameScenes.instance.mpOppoTeamBgColor;
				}
			}
		}
		else
		{
			for (int j = 0; j < mpFlagsBG.Length; j++)
			{
				mpFlagsBG[j].color = Color.white;
				mpFlagsBG[j].enabled = false;
			}
		}
		yourCountry.text = "CURRENT INNING - " + Match.mmd.currentInnings.battingTeam.fullName.ToUpper();
		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			// Shows 1 when the current innings is the batting team's first innings, otherwise 2.
			int num = ((Match.mmd.currentInnings.battingTeam.battingInnings1 == Match.mmd.currentInnings) ? 1 : 2);
			status.text = "INNINGS " + num + " - DAY " + DaySystem.getDayInt() + " / SESSION " + DaySystem.getSessionInt();
		}
		else if (Match.mmd.gameMode.mode == Mode.SINGLEINNING)
		{
			try
			{
				OverManagement overManager = Match.mmd.currentInnings.overManager;
				// Example: target 150, totalRuns 120, 2 countable deliveries, noOfOvers 20, 15
				// overs gives 30 runs, num3 = 4 and num4 = 5, so the text reads "30 Runs in 5.4
				// Overs". With num3 = 6 it would read "6.0"; with num4 = 1 it reads 1*6+4 = "10
				// Balls".
				int num2 = Match.mmd.target - overManager.totalRuns;
				int num3 = 6 - overManager.currentOver.getCountableDeliveries();
				int num4 = Match.mmd.noOfOvers - overManager.overs.Count;
				string text = Match.mmd.currentInnings.battingTeam.fullName + " Needs ";
				// Any need of 1 or less, including zero or negative, uses the singular "Run".
				text = text + num2 + ((num2 > 1) ? " Runs in " : " Run in ");
				if (num4 >= 2)
				{
					if (num3 == 6)
					{
						text = text + (num4 + 1) + "." + 0 + " Overs";
					}
					else
					{
						text = text + num4 + "." + num3 + " Overs";
					}
				}
				else
				{
					text = text + (num4 * 6 + num3) + " Balls";
				}
				status.text = text.ToUpper();
			}
			catch
			{
				status.text = Match.mmd.currentInnings.battingTeam.fullName.ToUpper() + " vs " + Match.mmd.currentInnings.bowlingTeam.fullName.ToUpper();
			}
		}
		else if (Match.mmd.currentInnings.inningIndex > 0)
		{
			try
			{
				OverManagement overManager2 = Match.mmd.currentInnings.overManager;
				int num5 = 6 - overManager2.currentOver.getCountableDeliveries();
				int num6 = Match.mmd.noOfOvers - overManager2.overs.Count;
				if (Match.mmd.currentInnings.isAIBatting)
				{
					int num7 = Match.mmd.target - overManager2.totalRuns - 1;
					string text2 = Match.mmd.yourTeam.fullName + " Need to defend ";
					text2 = text2 + num7 + ((num7 > 1) ? " Runs " : " Run ");
					status.text = text2.ToUpper();
				}
				else
				{
					int num8 = Match.mmd.target - overManager2.totalRuns;
					string text3 = Match.mmd.currentInnings.battingTeam.fullName + " Needs ";
					text3 = text3 + num8 + ((num8 > 1) ? " Runs in " : " Run in ");
					if (num6 >= 2)
					{
						if (num5 == 6)
						{
							text3 = text3 + (num6 + 1) + "." + 0 + " Overs";
						}
						else
						{
							text3 = text3 + num6 + "." + num5 + " Overs";
						}
					}
					else
					{
						text3 = text3 + (num6 * 6 + num5) + " Balls";
					}
					status.text = text3.ToUpper();
				}
			}
			catch
			{
				status.text = Match.mmd.currentInnings.battingTeam.fullName.ToUpper() + " vs " + Match.mmd.currentInnings.bowlingTeam.fullName.ToUpper();
			}
		}
		else
		{
			status.text = Match.mmd.currentInnings.battingTeam.fullName.ToUpper() + " vs " + Match.mmd.currentInnings.bowlingTeam.fullName.ToUpper();
		}
		// A stored "removeads" value of "true" skips every ad below.
		if (PlayerPrefs.GetString("removeads") == "true")
		{
			return;
		}
		// The ad is shown only for a manual pause outside the tutorial, not on return from the
		// autoplay screen, and only if mediation reports it ready.
		if (!TutorialManager.IsFTUEActive && !isPausedInternally)
		{
			if (!backFromAutoPlayScreen)
			{
				if (SydaTec.NAZARASDK.Mediation.isAdReady())
				{
					BeltarixSDKML.instance.interstitialAdSpotLocation = "Pause";
					BeltarixSDKML.instance.TDAdsEvent("interstitial", "yes");
					BeltarixSDKML.instance.showInterstitial();
					isAdshown = true;
					BeltarixSDKML.instance.isPauseAdLoaded = true;
				}
			}
			else
			{
				BeltarixSDKML.instance.TDAdsEvent("interstitial", "no");
				Debug.Log("PauseMenu::: pauseBtn()  back from autoplay screen:::    value is  " + backFromAutoPlayScreen);
			}
		}
	}

	public void hide()
	{
		Debug.Log("PauseMenu : hide() ");
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		pausePanel.SetActive(value: false);
		// 0.9 is the running time scale used throughout this class.
		Time.timeScale = 0.9f;
	}

	public void resumeBtn()
	{
		Debug.Log("PauseMenu : resumeBtn()");
		backFromAutoPlayScreen = false;
		hide();
		if (SwitchKill.IsNcAdsAvailable && !isPausedInternally)
		{
		}
		// Cleared so the next manual pause is again eligible for an ad.
		isPausedInternally = false;
	}

	/// <summary>
	/// Closes the panel and restores time like hide, but leaves isPausedInternally and
	/// backFromAutoPlayScreen unchanged.
	/// </summary>
	public void restartBtn()
	{
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		pausePanel.SetActive(value: false);
		Time.timeScale = 0.9f;
	}

	public void toggleCameraBtn()
	{
	}

	public void saveAndQuitBtn()
	{
		mainMenuBtn();
	}

	/// <summary>
	/// Single-player exit tears down the match and loads MainMenu; redirectToMainMenu repeats these
	/// steps, so edit both together. Multiplayer goes through the quit-challenge dialog instead.
	/// </summary>
	public void mainMenuBtn()
	{
		if (!Match.mmd.isMultiplayerMatch)
		{
			SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
			LiveSeriesData.instance.isUserPlayingLiveEventMode = false;
			SplLiveSeriesData.instance.isUserPlayingSplLiveMode = false;
			PlayerGOholder.pp.StoptheCoroutines();
			// Each static holder is set to null after its object is destroyed, so later code sees
			// null rather than a destroyed instance.
			UnityEngine.Object.DestroyImmediate(GameManager.gm.gameObject);
			GameManager.gm = null;
			UnityEngine.Object.Destroy(BallInformationHolder.ballInfo.gameObject);
			UnityEngine.Object.DestroyImmediate(BallInformationHolder.ballInfo.gameObject);
			BallInformationHolder.ballInfo = null;
			RecordManager.Instance.isRecording = false;
			RecordManager.Instance.isPlaying = false;
			Time.timeScale = 0.9f;
			// Lets the tournament flow know the menu was reached through this button.
			if (TournamentManager.instance && TournamentManager.instance.isTournamentModeActive)
			{
				TournamentManager.instance.isMenuBtnClickedGS = true;
			}
			ScreenManager.sm.LoadGameScene("MainMenu");
			gameIsExitingToMenu = true;
			LoadingScreenMessage.calledFromGamescene = true;
			action = "HomescreenLoaded";
			if (!Prefences.p.IsFTUE)
			{
				Adscalls.instance.PauseEvent(action);
			}
		}
		else
		{
			quitChallenge();
		}
	}

	/// <summary>
	/// hide restores time before the autoplay screen opens, and the internal-pause flag is cleared
	/// so a later manual pause may show an ad.
	/// </summary>
	public void autoPlayBtn()
	{
		Debug.Log("PauseMenu : autoPlayBtn()");
		hide();
		isPausedInternally = false;
		AutoPlayScreen.instance.show();
	}

	public void declareBtn()
	{
		Debug.Log("PauseMenu : declareBtn()");
		// YES marks the current innings declared and complete and then closes the panel; NO does
		// nothing, so the pause panel stays open.
		ModalPanel.Instance().Choice("Do you want to declare innings?", delegate
		{
			Match.mmd.currentInnings.declaredInnings = true;
			Match.mmd.currentInnings.isComplete = true;
			hide();
			isPausedInternally = false;
			action = "Declare";
			if (!Prefences.p.IsFTUE)
			{
				Adscalls.instance.PauseEvent(action);
			}
		}, delegate
		{
		}, "YES", "NO");
	}

	public void showBowlingScoreCardBtn()
	{
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		// Skips the request while a scorecard cutscene is active. Otherwise the panel is faded and
		// made non-interactive through its CanvasGroup rather than deactivated, and this menu is
		// passed along; returnFromSubScreen restores the group.
		if (!(CutSceneManager.csm.activeCutScene == BattingScoreCardCutScene.instance) && !(CutSceneManager.csm.activeCutScene == BowlingScorecardCutScene.instance))
		{
			canvasGroup.alpha = 0f;
			canvasGroup.blocksRaycasts = false;
			canvasGroup.interactable = false;
			BowlingScoreCard.bosc.show(Match.mmd.currentInnings, null, this);
		}
	}

	public void showBattingScreCardBtn()
	{
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		if (!(CutSceneManager.csm.activeCutScene == BattingScoreCardCutScene.instance) && !(CutSceneManager.csm.activeCutScene == BowlingScorecardCutScene.instance))
		{
			canvasGroup.alpha = 0f;
			canvasGroup.blocksRaycasts = false;
			canvasGroup.interactable = false;
			BattingScorecard.basc.show(Match.mmd.currentInnings, null, this);
		}
	}

	public void returnFromSubScreen()
	{
		canvasGroup.alpha = 1f;
		canvasGroup.blocksRaycasts = true;
		canvasGroup.interactable = true;
	}

	/// <summary>
	/// Fills the two cards per mode: single innings shows the current innings twice, with the flag
	/// false then true. A full game shows innings one and two; a test shows the first or second
	/// pair by inningIndex. Any other mode leaves the cards unchanged.
	/// </summary>
	public void updateMiniScorecards()
	{
		switch (Match.mmd.gameMode.mode)
		{
		case Mode.SINGLEINNING:
			miniScoreCards[0].update(Match.mmd.currentInnings, false);
			miniScoreCards[1].update(Match.mmd.currentInnings, true);
			break;
		case Mode.FULLGAME:
			miniScoreCards[0].update(Match.mmd.firstInnings, true);
			miniScoreCards[1].update(Match.mmd.secondInnings, true);
			break;
		case Mode.TEST:
			if (Match.mmd.currentInnings.inningIndex < 2)
			{
				miniScoreCards[0].update(Match.mmd.firstInnings, true);
				miniScoreCards[1].update(Match.mmd.secondInnings, true);
			}
			else
			{
				miniScoreCards[0].update(Match.mmd.thirdInnings, true);
				miniScoreCards[1].update(Match.mmd.fourthInnings, true);
			}
			break;
		}
	}

	private void OnApplicationPause(bool appJustPaused)
	{
		Debug.Log("PauseMenu : OnApplicationPause(" + appJustPaused + ") ");
		// Only going to the background matters; on return nothing but the isAdshown reset below
		// runs.
		if (!appJustPaused)
		{
			return;
		}
		// No auto-pause while any scorecard, modal, summary, replay, tutorial-complete or autoplay
		// panel is visible, or while the pause panel is already open.
		if (!BattingScorecard.basc.isVisible && !BowlingScoreCard.bosc.isVisible && !ModalPanel.Instance().modalPanelObject.activeSelf && !pm.pausePanel.activeSelf && !MatchSummary.ms.screenPanel.activeSelf && !InningSummary.instance.screenPanel.activeSelf && !InningSummary.dayStatusInstance.screenPanel.activeSelf && !RecordManager.Instance.isPlaying && !MatchSummary.ms.tutorialComplete.activeSelf && !AutoPlayScreen.instance.parentPanel.activeSelf)
		{
			if (CutSceneManager.csm.activeCutScene != null)
			{
				// The listed cutscenes never trigger an auto-pause.
				if (CutSceneManager.csm.activeCutScene != StadiumCutScene.instance && CutSceneManager.csm.activeCutScene != BatSelectionCutscene.instance && CutSceneManager.csm.activeCutScene != BowlerSelectionCutScene.instance && CutSceneManager.csm.activeCutScene != TossCutScene.instance && CutSceneManager.csm.activeCutScene != TargetCutScene.instance && CutSceneManager.csm.activeCutScene != HawkEyeCutScene.instance)
				{
					isPausedInternally = true;
					// During the tutorial the pause screen is opened through LoadGameScenes
					// instead of pauseBtn.
					if (Prefences.p.IsFTUE)
					{
						Debug.Log("PauseMenu : OnApplicationPause() to call pauseBtn >> 0 ");
						LoadGameScenes.instance.loadpauseScreen();
					}
					else
					{
						Debug.Log("PauseMenu : OnApplicationPause() to call pauseBtn >> 1 ");
						pauseBtn();
					}
				}
			}
			else
			{
				isPausedInternally = true;
				if (!isAdshown)
				{
					if (Prefences.p.IsFTUE)
					{
						Debug.Log("PauseMenu : OnApplicationPause() to call pauseBtn >> 2 ");
						LoadGameScenes.instance.loadpauseScreen();
					}
					else
					{
						Debug.Log("PauseMenu : OnApplicationPause() to call pauseBtn >> 3 ");
						pauseBtn();
					}
				}
			}
		}
		if (isAdshown)
		{
			isAdshown = false;
		}
	}

	private void redirectToMainMenu()
	{
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		LiveSeriesData.instance.isUserPlayingLiveEventMode = false;
		SplLiveSeriesData.instance.isUserPlayingSplLiveMode = false;
		PlayerGOholder.pp.StoptheCoroutines();
		UnityEngine.Object.DestroyImmediate(GameManager.gm.gameObject);
		GameManager.gm = null;
		UnityEngine.Object.Destroy(BallInformationHolder.ballInfo.gameObject);
		UnityEngine.Object.DestroyImmediate(BallInformationHolder.ballInfo.gameObject);
		BallInformationHolder.ballInfo = null;
		RecordManager.Instance.isRecording = false;
		RecordManager.Instance.isPlaying = false;
		Time.timeScale = 0.9f;
		if (TournamentManager.instance && TournamentManager.instance.isTournamentModeActive)
		{
			TournamentManager.instance.isMenuBtnClickedGS = true;
		}
		ScreenManager.sm.LoadGameScene("MainMenu");
		gameIsExitingToMenu = true;
		LoadingScreenMessage.calledFromGamescene = true;
		action = "HomescreenLoaded";
		if (!Prefences.p.IsFTUE)
		{
			Adscalls.instance.PauseEvent(action);
		}
	}

	/// <summary>
	/// WaitForSeconds runs on scaled time, so while timeScale is 0 this wait does not progress.
	/// </summary>
	private IEnumerator WaitAndThenTakeToMainMenu()
	{
		yield return new WaitForSeconds(15f);
		redirectToMainMenu();
	}

	private void updateReusltOnServer()
	{
		forfeitPopUp("Quitting the match will forfeit current game in favor of your opponent.", "Do you want to Quit Match?");
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			forfeitPopUp("Quitting the match will forfeit current game in favor of your opponent.", "Do you want to Quit Match?");
		}
		else if (retryInternet > 0)
		{
			ModalPanel.Instance().Alert(ifShowCloseButton: false, "Internet Connection Error", "Unable to find internet connection. Check your connection and retry." + " Attempt: " + retryInternet + " of " + 3, delegate
			{
				updateReusltOnServer();
				retryInternet--;
			}, "RETRY");
		}
		else
		{
			errorPopUp("Network Error", "Sorry, we are unable to communicate with server. Exit to continue.", "EXIT");
		}
	}

	private void forfeitPopUp(string msg, string title)
	{
		// QUIT posts the forfeit through postOnServer; CANCEL only closes the modal.
		ModalPanel.Instance().Choice(msg, title, delegate
		{
			postOnServer();
		}, delegate
		{
			ModalPanel.Instance().ClosePanel();
		}, "QUIT", "CANCEL");
	}

	/// <summary>
	/// Alert whose only button calls postOnServer again.
	/// </summary>
	private void retry(string title, string msg, string buttonName)
	{
		ModalPanel.Instance().Alert(ifShowCloseButton: false, title, msg + " Attempt: " + retryInternet + " of " + 3, delegate
		{
			postOnServer();
		}, buttonName);
	}

	/// <summary>
	/// Alert whose only button takes the player to the main menu.
	/// </summary>
	private void errorPopUp(string title, string msg, string buttonName)
	{
		ModalPanel.Instance().Alert(ifShowCloseButton: false, title, msg + retryInternet, delegate
		{
			redirectToMainMenu();
		}, buttonName);
	}

	private void finishedTournamentPopUp(string title, string msg, string buttonName)
	{
		ModalPanel.Instance().Alert(ifShowCloseButton: false, title, msg + retryInternet, delegate
		{
			redirectToMainMenu();
		}, buttonName);
	}

	private void postOnServer()
	{
		if (Match.mmd.isMultiplayerMatch)
		{
			// ends_at is scaled by 1000 before it is compared with the client's ServerTime; at
			// zero or below, the tournament is finished instead of a forfeit being posted.
			if (Match.mmd.mpTournament.ends_at * 1000L - NkSessionMgr.mgr._client.ServerTime <= 0)
			{
				GameRPCs.instance.RPC_FinishTournament(NkSessionMgr.mgr._client, Match.mmd.mpTournament.tournament_id, delegate(MpTournament mptournament)
				{
					ReturningFromGameScene.instance.mpTournamentConfig = mptournament;
					finishedTournamentPopUp("Update", "Your challenge has ended. Current match score will not be considered in leaderboard.", "EXIT");
				}, delegate(Nakama.INError err)
				{
					Debug.Log("RPC_FinishTournament postOnServer() : RPC_FinishTournament : error" + err.Message);
					// A storage_failed error is resent at once while retryLeaderBoard lasts.
					// Offline goes straight to the menu. Other errors offer RETRY while the
					// counter is above zero and EXIT after that, and the counter is decremented
					// either way.
					if (err.Message == "storage_failed" && retryLeaderBoard > 0)
					{
						retryLeaderBoard--;
						postOnServer();
						Debug.Log("RPC_FinishTournament postOnServer() : RPC_FinishTournament : error : retry");
					}
					else if (Application.internetReachability == NetworkReachability.NotReachable)
					{
						redirectToMainMenu();
					}
					else
					{
						if (retryErrorRPC_FinishTournament > 0)
						{
							retry("Network Error", "Sorry! there is a problem with posting your data to the server.", "RETRY");
						}
						else
						{
							errorPopUp("Network Error", "Sorry, we are unable to communicate with server. Exit to continue.", "EXIT");
						}
						retryErrorRPC_FinishTournament--;
						Debug.Log("RPC_FinishTournament postOnServer() : RPC_FinishTournament : error : maxRetryExhausted");
					}
				});
			}
			else
			{
				// Drops the stored in-progress match and tournament ids before posting the result.
				PlayerPrefs.DeleteKey("MultiplayerMatchStarted.matchId");
				PlayerPrefs.DeleteKey("MultiplayerMatchStarted.tournamentId");
				// mpUserData and mpAiData are set only by calculateMultiplayerData, which must run
				// first for them to hold values.
				PostToLeaderboard data = new PostToLeaderboard(mpUserData, mpAiData, "LOST (MATCH FORFEITED)", Match.mmd.mpTournament.tournament_id, Match.mmd.mpMatch.match_id);
				GameRPCs.instance.RPC_PostToLeaderboard(NkSessionMgr.mgr._client, data, delegate(MpTournament mptournament)
				{
					ReturningFromGameScene.instance.mpTournamentConfig = mptournament;
					redirectToMainMenu();
				}, delegate(Nakama.INError err)
				{
					Debug.Log("RPC_PostToLeaderboard postOnServer() : RPC_PostToLeaderboard : error " + err.Message);
					if (err.Message == "storage_failed" && retryLeaderBoard > 0)
					{
						retryLeaderBoard--;
						postOnServer();
						Debug.Log("RPC_PostToLeaderboard postOnServer() : RPC_PostToLeaderboard : error : retry");
					}
					else if (Application.internetReachability == NetworkReachability.NotReachable)
					{
						redirectToMainMenu();
					}
					else
					{
						if (retryErrorRPC_FinishTournament > 0)
						{
							retry("Network Error", "Sorry! there is a problem with posting your data to the server.", "RETRY");
						}
						else
						{
							errorPopUp("Network Error", "Sorry, we are unable to communicate with server. Exit to continue.", "EXIT");
						}
						retryErrorRPC_FinishTournament--;
						Debug.Log("RPC_PostToLeaderboard postOnServer() : RPC_PostToLeaderboard : error : maxRetryExhausted");
					}
				});
			}
		}
		// Set on every call, whether multiplayer or not.
		ReturningFromGameScene.instance.mpIsReturningFromGameScene = true;
	}

	private void calculateMultiplayerData()
	{
		// Both sides start from zeroed instances keyed by the ids in the current match.
		mpUserData = User.getNewZeroedInstance(Match.mmd.mpMatch.user_id);
		mpAiData = Ai.getNewZeroedInstance(Match.mmd.mpMatch.ai_id);
	}

	private void quitChallenge()
	{
		string title = "Do you want to Quit Match?";
		string msg = "Quitting the match will forfeit current game in favor of your opponent.";
		// The challenge sender is warned about losing the bet instead of forfeiting.
		if (Match.mmd.mimemexChallengeData.c_sender.user_id == NkSessionMgr.mgr.userId)
		{
			title = "Do you want to Quit Match?";
			msg = "Quitting the match will make you lose your bet amount.";
		}
		ModalPanel.Instance().Choice(msg, title, delegate
		{
			PlayerPrefs.DeleteKey("MultiplayerChallenge_Draft.challengeId");
			// The redirect below runs right after the request is issued rather than from its
			// success callback; that callback stores the returned challenge and drops the
			// received-challenge key.
			GameRPCs.instance.RPC_QuitChallenge(NkSessionMgr.mgr._client, Match.mmd.mimemexChallengeData.challenge_id, delegate(MpChallenge responseData)
			{
				Match.mmd.mimemexChallengeData = responseData;
				PlayerPrefs.DeleteKey("MultiplayerChallenge_Received.challengeId");
			}, delegate
			{
			});
			ReturningFromGameScene.instance.mpIsReturningFromGameScene = true;
			redirectToMainMenu();
		}, delegate
		{
		}, "YES", "NO");
	}
}
