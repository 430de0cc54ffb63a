/*
 * Drives one panel of the cricket match flow, shown at each innings end and, in test mode, at
 * lunch, tea and close of play. showInningSummary fills the team header, flags and target message,
 * then hands off to one of the show* methods according to screenToShow and the mode. The
 * per-innings figures are gathered into fields by calculateForEvents and then reported through
 * Adscalls by the event methods, with PlayerPrefs flags so that first-time events fire once. In a
 * draft multiplayer challenge, showInningOver hides the next button and sends the user's
 * first-innings result over a Nakama session, and the callbacks of that request show the button
 * again. nextButton closes the panel, ends any running cut scene and saves the remaining break
 * minutes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SydaTec;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Networking;
using Google.Protobuf;
using Nakama;

/// <summary>
/// The same component sits on two GameObjects, and Awake sorts them into the two static slots by
/// name, so most methods branch on which slot "this" occupies.
/// </summary>
public class InningSummary : MonoBehaviour {
	/// <summary>
	/// Set by the object named "InningSummary"; used for innings-over screens and to pick
	/// InningOverCutScene when closing.
	/// </summary>
	public static InningSummary instance;
	/// <summary>
	/// Set by the object named "daySummary"; pairs with InningDayCutScene and with the
	/// timeout-related test-match event labels.
	/// </summary>
	public static InningSummary dayStatusInstance;
	public GameObject screenPanel;
	public Sprite notWonBgBar;
	public Color notWonColor;
	public Text matchSummary;
	public Text upperMessage;

	public Image[] flags;
	public Image[] mpFlagsBG;
	public Table4x2InInningSummary[] miniScoreCards;

	public GameObject breakPanelGO;
	public GameObject timerPanel;
	public GameObject nextButtonGO;
	public GameObject homeBtnGO;

	public Text[] hoursText;
	public Text[] minutesText;
	public Text[] secondsText;

	/// <summary>
	/// Copied from the current innings in nextButton; no shown method reads it back.
	/// </summary>
	int inningIndex;

	/// <summary>
	/// Counts challenge-send retries from the failure dialogs; showInningOver resets it to 0 before
	/// each new send, and once it reaches 3 a Retry tap only re-enables the next button.
	/// </summary>
	public int sendChallenge_retryCount = 0;
	/// <summary>
	/// Decremented on each dialog retry; the session-restore failure callback in
	/// rcbtrySendChallenge ends its wait loop once this reaches 0.
	/// </summary>
	int retryInternet = 2;
	int balls;
	int remOvers;
	int ballsToComplete;
	int totalOvers;

	/// <summary>
	/// The hit counts below are totals over both of the user's batting innings, filled by
	/// calculateForEvents and sent with the tutorial events.
	/// </summary>
	int noOfSix;
	int noOfFour;
	int noOfThree;
	int noOfTwo;
	int noOfOne;

	/// <summary>
	/// The strings and the innings/day numbers below are cached by calculateForEvents so the event
	/// calls in other methods can send them without recomputing.
	/// </summary>
	string ballerWhoDismissed;
	string dismissalMode;
	string totalRuns;
	string difficulty;
	string playerTeam;
	string aiTeam;
	int whichInning;
	int whichDay;

	public Text breakTypeText;
	public Text subText;
	public Text bottomSummaryText;

	/// <summary>
	/// Remaining break time copied from CustomTimer in refreshBreakTimeUI; its whole minutes are
	/// what nextButton and homeBtn store under "myTimeSpan".
	/// </summary>
	System.TimeSpan timeSpan;
	System.TimeSpan mltCountdown;
	/// <summary>
	/// When a caller sets this to false, showInningOver skips exactly one inning-end video ad and
	/// then sets it back to true.
	/// </summary>
	public bool showVideoAdOnInningEnd = true;

	/// <summary>
	/// Chooses between the "TimeOut_With_Video_Ad" and "Waited_For_Timeout" labels in
	/// testMatchEvents; showInningSummary sets it back to false on every showing.
	/// </summary>
	public bool isWaitedFOrTimeOut;

	/// <summary>
	/// Any object with another name fills neither slot, and its showInningSummary would then skip
	/// every screen branch. The panel starts hidden whichever slot is taken.
	/// </summary>
	public void Awake () {
		if (this.name == "InningSummary") {
			InningSummary.instance = this;
		} else if (this.name == "daySummary") {
			InningSummary.dayStatusInstance = this;
		}
		this.screenPanel.SetActive (false);
	}

	/// <summary>
	/// For a target of 150 runs, a user batting second sees "YOU NEED 151 RUNS TO WIN", while a
	/// user who batted first is told to defend 150. Multiplayer uses the receiver's team name
	/// instead. Test mode clears the message because a first-innings total there is not a target.
	/// </summary>
	public void showInningSummary(Innings innings, int screenToShow) {
		Debug.Log ("screenToShow" + screenToShow + " inning index: " + innings.inningIndex);

		this.screenPanel.SetActive (true); //show panel

		int neededRuns = innings.overManager.totalRuns;
		bool userBatsFirst = Match.mmd.userBatsFirst;

		string message;//messgeage 
		if(Match.mmd.isMultiplayerMatch) {
			message = Match.mmd.rcbChallengeData.c_receiver.team_name.ToUpper () + " NEEDS TO DEFEND A TOTAL OF " + innings.overManager.totalRuns + " RUNS TO WIN ";
		}else {
			if (userBatsFirst) {
			message = "YOU NEED TO DEFEND A TOTAL OF " + innings.overManager.totalRuns + " RUNS TO WIN ";
			} else {
			message = " YOU NEED " + (innings.overManager.totalRuns + 1) + " RUNS TO WIN ";
			}
		}

		if (Match.mmd.gameMode.mode == Mode.TEST) {
			message = string.Empty;
		}
		Debug.LogError (" MESSAGSE " + message);

		// In the tutorial the summary is not waited on: events are computed and sent, then
		// nextButton closes the panel right away, although the rest of this method still runs and
		// fills the widgets.
		if (Prefences.p.IsFTUE) {
			calculateForEvents (innings);
			FadeOutOnAwake.instance.Run ();
			tutorialCompleteEvent ();
			nextButton ();
		}

		Player[] topThreeBats = innings.battingTeam.getFirstNSortedBatsman (3);
		Player[] topThreeBowlers = innings.bowlingTeam.getFirstNSortedBowler (3);

		matchSummary.text = message;

		upperMessage.text = Match.mmd.yourTeam.fullName.ToUpper () + " VS " + Match.mmd.opponentTeam.fullName.ToUpper ();
		bottomSummaryText.text = " ";
		flags [0].sprite = Match.mmd.yourTeam.flag;
		flags [1].sprite = Match.mmd.opponentTeam.flag;

		// The coloured flag backgrounds exist only in multiplayer; in single player they are
		// whitened and disabled so a colour left over from an earlier match does not show.
		if (Match.mmd.isMultiplayerMatch) {
			mpFlagsBG [0].enabled = true;
			mpFlagsBG [1].enabled = true;
			mpFlagsBG [0].color = LoadGameScenes.instance.mpYourTeamBgColor;
			mpFlagsBG [1].color = LoadGameScenes.instance.mpOppoTeamBgColor;
		} else {
			mpFlagsBG [0].color = Color.white;
			mpFlagsBG [1].color = Color.white;
			mpFlagsBG [0].enabled = false;
			mpFlagsBG [1].enabled = false;
		}

		// Values 1, 2 and 3 choose lunch, tea and stumps only in test mode; any other value, and 1
		// to 3 outside test mode, falls through to the innings-over screen. Both slots use the
		// same mapping.
		if (this == InningSummary.instance) {
			if (screenToShow == 1 && Match.mmd.gameMode.mode == Mode.TEST) { //if break
				showLunchBreak (innings);
			} else if (screenToShow == 2 && Match.mmd.gameMode.mode == Mode.TEST) { //if break
				showTeaBreak (innings);
			} else if (screenToShow == 3 && Match.mmd.gameMode.mode == Mode.TEST) { //if break
				showDayOver (innings);
			} else if (screenToShow == 4) { //if batting ended
				showInningOver (innings);
			} else {
				showInningOver (innings);
			}
		} else if (this == InningSummary.dayStatusInstance) {
			if (screenToShow == 1 && Match.mmd.gameMode.mode == Mode.TEST) { //if break
				showLunchBreak (innings);
			} else if (screenToShow == 2 && Match.mmd.gameMode.mode == Mode.TEST) { //if break
				showTeaBreak (innings);
			} else if (screenToShow == 3 && Match.mmd.gameMode.mode == Mode.TEST) { //if break
				showDayOver (innings);
			} else if (screenToShow == 4) { //if batting ended
				showInningOver (innings);
			} else {
				showInningOver (innings);
			}
		}

		isWaitedFOrTimeOut = false;

		// isInningShown makes the test-match events fire once per showing; nextButton sets it back
		// to false so the next summary can report again.
		if (RSManager.ContainsKey ("TestMatch") && !SessionStartEndCallScript.instance.isInningShown) {
			calculateForEvents (innings);
			testMatchEvents ();
			SessionStartEndCallScript.instance.isInningShown = true;
		}
	}

	/// <summary>
	/// In multiplayer the panel stays visible here, and the draft-challenge branch of nextButton
	/// handles the return instead.
	/// </summary>
	public void hideInningSummary(){
		if(!Match.mmd.isMultiplayerMatch) {
		this.screenPanel.SetActive (false); //disable the panel
		}

		//add walkin cut scene only if the scorecard is not in first innings and if ftue is disabled
		if (!Innings.instance.isFirstInnings && !TutorialManager.IsFTUEActive && !SaveMode.instance.isUserPlayingSaveMode
			&& !CutSceneManager.csm.containsInQueue (TeamWalkinCutScene.instance)) {
			CutSceneManager.csm.addCutScene (TeamWalkinCutScene.instance);
		}
	}

	/// <summary>
	/// Bound to the next button, and also called straight from showInningSummary during the
	/// tutorial.
	/// </summary>
	public void nextButton(){
		SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
		this.hideInningSummary ();

		// In save mode the matching cut scene is ended unconditionally; the test-mode block below
		// ends it only if it has not already ended, so in save mode during a test match both calls
		// can run.
		if (SaveMode.instance.isUserPlayingSaveMode) {
			if (this == InningSummary.instance) {
				InningOverCutScene.instance.EndCutSceneFromOutside ();
			} else if (this == InningSummary.dayStatusInstance) {
				InningDayCutScene.instance.EndCutSceneFromOutside ();
			}
		}

		if (this == InningSummary.instance) {
			if (Match.mmd.gameMode.mode == Mode.TEST && !InningOverCutScene.instance.cutSceneEnded)
				InningOverCutScene.instance.EndCutSceneFromOutside ();
		} else if (this == InningSummary.dayStatusInstance) {
			if (Match.mmd.gameMode.mode == Mode.TEST && !InningDayCutScene.instance.cutSceneEnded)
				InningDayCutScene.instance.EndCutSceneFromOutside ();
		}

		// Reported before isInningShown is cleared, using whatever calculateForEvents last cached.
		testMatchEvents ();
		inningIndex = Match.mmd.currentInnings.inningIndex;


		SessionStartEndCallScript.instance.isInningShown = false;

		// Whole minutes left on the break are kept so the countdown can be resumed: 1 h 30 min
		// stored as 90.
		PlayerPrefs.SetInt ("myTimeSpan", (int)timeSpan.TotalMinutes);

		// A finished draft challenge returns to the menu flow instead of continuing in the game
		// scene.
		if(Match.mmd.isMultiplayerMatch && Match.mmd.rcbChallengeData.state == "draft"){
			MatchSummary.ms.hideMatchSummary();
			ReturningFromGameScene.instance.mpIsReturningFromGameScene = true;
		}
	}

	/// <summary>
	/// Shows a video ad every mpSender_Ad_Fq-th call, counting in PlayerPrefs starting from 1. With
	/// a frequency of 3 the counter goes 1→2, 2→3, and then 3 matches, so the ad is shown and the
	/// counter goes back to 1. The reset is saved before the remove-ads and tutorial checks, so a
	/// skipped ad still restarts the count.
	/// </summary>
	void showAd() {
		Debug.Log ("showAd 1 MP_SENT_CHALLENGE_ADS_COUNT:: " + PlayerPrefs.GetInt ("MP_SENT_CHALLENGE_ADS_COUNT"));

		int count = PlayerPrefs.GetInt ("MP_SENT_CHALLENGE_ADS_COUNT", 1);

		Debug.Log ("showAd 2  MP_SENT_CHALLENGE_ADS_COUNT :: " + PlayerPrefs.GetInt ("MP_SENT_CHALLENGE_ADS_COUNT"));
		Debug.Log("showAd1 :: " + count);
		if (count % MlAppConfig.config.mpSender_Ad_Fq == 0) {
			count = 1;
			PlayerPrefs.SetInt ("MP_SENT_CHALLENGE_ADS_COUNT", count);

			//If Remove ADS is active - Don't Show Ads 
			String CheckRemoveAdsStatus = PlayerPrefs.GetString ("removeads");
			if(CheckRemoveAdsStatus== "true")
				return;
			
			if (!TutorialManager.IsFTUEActive) {
				BeltarixSDKML.instance.vidoePlace = "normal";
				BeltarixSDKML.instance.adLocation = "inningSummary";
				BeltarixSDKML.instance.adType = "video";
				BeltarixSDKML.instance.ShowVideoAds ();
			}
		} else {
			Debug.Log("showAd2 :: " + count);
			count++;
			Debug.Log("showAd3 :: " + count);
			PlayerPrefs.SetInt ("MP_SENT_CHALLENGE_ADS_COUNT", count);
			Debug.Log ("showAd 3 MP_SENT_CHALLENGE_ADS_COUNT:: " + PlayerPrefs.GetInt ("MP_SENT_CHALLENGE_ADS_COUNT"));
		}
	}


	/// <summary>
	/// Sends the challenge, first trying to restore the Nakama session when online and no session
	/// exists. When offline or already connected it sends straight away and leaves failure handling
	/// to sendChallenge. The payload always comes from the user's first batting innings, whatever
	/// inning is passed in.
	/// </summary>
	void rcbtrySendChallenge(Innings inning) {

		bool flag = false;

		if(Application.internetReachability != NetworkReachability.NotReachable) {
			if (NkSessionMgr.mgr._session == null) {
				Debug.Log("RestorSessionAndConnectElseLoginOrRegister()  =====Match summary ");


				NkSessionMgr.mgr._session = null;

				

				// The flag makes RestoreSessionAndConnect start only once inside the loop; the
				// success callback sets counter to 7 to end the loop, and the failure callback
				// does so when retryInternet is 0.
				float counter = 0;
				while(NkSessionMgr.mgr._session == null  &&  counter < 7){

					counter += Time.deltaTime;
					if (!flag) {
						NkSessionMgr.mgr.RestoreSessionAndConnect ( 
							() => { 
								// On success the reconnect counter is cleared before sending, so a
								// later drop starts counting from zero.
								NkSessionMgr.mgr._reconnectCount = 0;
								sendChallenge (Match.mmd.yourTeam.battingInnings1);
								counter = 7;
							}, () => {
								if (retryInternet == 0) {
									counter = 7;
								}
								Debug.Log ("Reconnect() :: _session == null ");
								// After a failed restore the next button comes back, so the user
								// is not left with no way forward.
								this.nextButtonGO.SetActive(true);
							}
						);
						flag = true;
					}
				}
				
			} else {
				sendChallenge (Match.mmd.yourTeam.battingInnings1);
			}

		} else {
			sendChallenge (Match.mmd.yourTeam.battingInnings1);
		}
	}
	/// <summary>
	/// The request is built from the user's first batting innings plus a fresh OverManagement, and
	/// from the pending challenge's ids. Wickets and fifty/hundred counts come from the passed
	/// inning instead.
	/// </summary>
	void sendChallenge(Innings inning) {
		Debug.Log("sendChallenge()");
		OverManagement yourOverManager1 = Match.mmd.yourTeam.battingInnings1.overManager;
		OverManagement yourOverManager2 = new OverManagement();
		
		int runScored = yourOverManager1.totalRuns + yourOverManager2.totalRuns;
		int ballsFaced = yourOverManager1.TotalBallsBowled + yourOverManager2.TotalBallsBowled;
		string user_id = Match.mmd.rcbChallengeData.c_sender.user_id;
		int fourCaptured = yourOverManager1.Fours + yourOverManager2.Fours;
		int sixCaptured = yourOverManager1.Sixes + yourOverManager2.Sixes;
		int noOf50s = inning.battingTeam.getNoOf50s();
		int noOf100s = inning.battingTeam.getNoOf100s();
		int total_wicket_lost = inning.wicketsFallen;
		string status = "played";
		string challenge_id = Match.mmd.rcbChallengeData.challenge_id;
		string match_id = Match.mmd.rcbChallengeData.c_sender.challenge_match.match_id;

		SendChallengeRequest challenge = new SendChallengeRequest(runScored, ballsFaced, user_id, fourCaptured, sixCaptured, noOf50s, noOf100s, total_wicket_lost, status, challenge_id, match_id);
		// On success the next button is shown again, the saved draft id is dropped so the draft is
		// not resent, sender-end events go to Adscalls, and showAd may play a video.
		System.Action<MpChallenge> sendChallengeRequestHandler = (MpChallenge mpchallengeData) => {

			this.nextButtonGO.SetActive(true);

			PlayerPrefs.DeleteKey("MultiplayerChallenge_Draft.challengeId");
			Adscalls.instance.TDMultiplayer_Sender_End(Match.mmd.matchMakingType, Match.mmd.rcbChallengeData.c_config.no_of_overs.ToString(), Match.mmd.yourTeam, Match.mmd.rcbChallengeData.c_config.challenge_fee);			
			Adscalls.instance.TDFirst_Multiplayer_Sender_End(Match.mmd.matchMakingType, Match.mmd.rcbChallengeData.c_config.no_of_overs.ToString(), Match.mmd.yourTeam, Match.mmd.rcbChallengeData.c_config.challenge_fee);
			
			showAd();
		};

		// Retry sends the challenge again through rcbtrySendChallenge, so a lost session is
		// restored first. After three retries it only brings the next button back; Cancel brings
		// it back at once.
		System.Action<Nakama.INError> sendChallengeRequestFailedHandler = (Nakama.INError error) => {

			ModalPanel.Instance().Choice("Unable to send challenge. \n Check internet connection and try again", "Network error", () => {
				
				
				if (sendChallenge_retryCount<3) {
				sendChallenge_retryCount++;
				rcbtrySendChallenge (inning);
				retryInternet--;
				} else {
					this.nextButtonGO.SetActive(true);
				}
						
			}, () => {
		
				this.nextButtonGO.SetActive(true);
			}, "Retry", "Cancel");


		};

		// The last argument is a third callback that shows the same retry dialog with the same
		// retry limit as the failure handler.
		GameRPCs.instance.RPC_SendChallenge(NkSessionMgr.mgr._client, challenge, sendChallengeRequestHandler, sendChallengeRequestFailedHandler, () => {
			ModalPanel.Instance().Choice("Unable to send challenge. \n Check internet connection and try again", "Network error", () => {
				
				
					if (sendChallenge_retryCount<3) {
					sendChallenge_retryCount++;
					rcbtrySendChallenge (inning);
					retryInternet--;
					} else {
						this.nextButtonGO.SetActive(true);
					}
							
				}, () => {
			
					this.nextButtonGO.SetActive(true);
				}, "Retry", "Cancel");
		});
	}

	/// <summary>
	/// Fills the cached fields that the event methods report. Hit counts and balls come from the
	/// user's first batting innings plus, in test mode, the second one (otherwise from a fresh
	/// OverManagement). In test mode totalRuns is then replaced by the given inning's runs alone,
	/// so it describes that innings rather than the match.
	/// </summary>
	void calculateForEvents(Innings inning) {
		OverManagement yourOverManager = Match.mmd.yourTeam.battingInnings1.overManager;
		OverManagement yourOverManager2;
		
		if (Match.mmd.gameMode.mode == Mode.TEST)
			yourOverManager2 = Match.mmd.yourTeam.battingInnings2.overManager;
		else
			yourOverManager2 = new OverManagement ();

		totalOvers = Match.mmd.noOfOvers;
		// If the current over has 4 countable deliveries, balls is 6 − 4 = 2.
		balls = 6 - yourOverManager.currentOver.getCountableDeliveries ();
		remOvers = Match.mmd.noOfOvers - yourOverManager.overs.Count;
		ballsToComplete = (yourOverManager.TotalBallsBowled + yourOverManager2.TotalBallsBowled);

		noOfSix = yourOverManager.Sixes + yourOverManager2.Sixes;
		noOfFour = yourOverManager.Fours + yourOverManager2.Fours;
		noOfThree = yourOverManager.Triples + yourOverManager2.Triples;
		noOfTwo = yourOverManager.Doubles + yourOverManager2.Doubles;
		noOfOne = yourOverManager.Singles + yourOverManager2.Singles;

		// The dismissal comes from the latest ball's out type, so it describes the last delivery,
		// not the whole innings.
		dismissalMode = BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.NOT_OUT ? "NOT_OUT" : BallInformationHolder.ballInfo.ballchar.outType.ToString();
		totalRuns = (yourOverManager.totalRuns + yourOverManager2.totalRuns).ToString ();
		difficulty = Match.mmd.gameMode.difficulty;

		if (Match.mmd.gameMode.mode == Mode.TEST) {
			totalRuns = inning.overManager.totalRuns.ToString ();
		}

		playerTeam = Match.mmd.yourTeam.fullName.ToUpper ();
		aiTeam = Match.mmd.opponentTeam.fullName.ToUpper ();

		whichInning = Match.mmd.currentInnings.inningIndex;
		whichDay = DaySystem.getDayInt ();
	}

	/// <summary>
	/// The PlayerPrefs flags default to 1 ("not sent yet") and are set to 0 after sending, so the
	/// batting and bowling tutorial events go out once per install. "Tutorial_End" is sent every
	/// time the second-innings branch is reached.
	/// </summary>
	void tutorialCompleteEvent() {
		// The first-innings check comes first, so once it is complete the bowling branch is never
		// reached in this call.
		if (Match.mmd.firstInnings.isComplete) {
			if (PlayerPrefs.GetInt ("FirstLaunchCheckFor_Batting_Tutorial_Comp", 1) == 1) {
				Adscalls.instance.TDFirst_Tutorial ("Batting_Tutorial_Complete", ballsToComplete.ToString (), noOfSix.ToString (), noOfFour.ToString (), noOfThree.ToString (), noOfTwo.ToString (), noOfOne.ToString ());
				PlayerPrefs.SetInt ("FirstLaunchCheckFor_Batting_Tutorial_Comp", 0);
			}
		} else if (Match.mmd.secondInnings != null && Match.mmd.secondInnings.isComplete) {
			if (PlayerPrefs.GetInt ("FirstLaunchCheckFor_Bowl_Tutorial_End", 1) == 1) {
				Adscalls.instance.TDFirst_Tutorial ("Bowl_Tutorial_End", ballsToComplete.ToString (), noOfSix.ToString (), noOfFour.ToString (), noOfThree.ToString (), noOfTwo.ToString (), noOfOne.ToString ());
				PlayerPrefs.SetInt ("FirstLaunchCheckFor_Bowl_Tutorial_End", 0);
			}
			Adscalls.instance.TDFirst_Tutorial ("Tutorial_End", ballsToComplete.ToString (), noOfSix.ToString (), noOfFour.ToString (), noOfThree.ToString (), noOfTwo.ToString (), noOfOne.ToString ());
		}
	}

	/// <summary>
	/// Only test matches report. The daySummary panel labels the event by isWaitedFOrTimeOut, and
	/// the other panel uses "N/A". Each of innings 0, 1 and 2 also gets a one-time FIRST_ event,
	/// guarded by its own PlayerPrefs flag.
	/// </summary>
	void testMatchEvents() {
		if (Match.mmd.gameMode.mode == Mode.TEST) {
			if (this == InningSummary.dayStatusInstance) {
				if (isWaitedFOrTimeOut) {
					Adscalls.instance.Test_Match_Inning ("TimeOut_With_Video_Ad", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
					if (PlayerPrefs.GetInt ("first_Test_Match_Inning1", 1) == 1 && Match.mmd.currentInnings.inningIndex == 0) {
						Adscalls.instance.FIRST_Test_Match_Inning ("TimeOut_With_Video_Ad", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
						PlayerPrefs.SetInt ("first_Test_Match_Inning1", 0);
					}
					if (PlayerPrefs.GetInt ("first_Test_Match_Inning2", 1) == 1 && Match.mmd.currentInnings.inningIndex == 1) {
						Adscalls.instance.FIRST_Test_Match_Inning ("TimeOut_With_Video_Ad", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
						PlayerPrefs.SetInt ("first_Test_Match_Inning2", 0);
					}
					if (PlayerPrefs.GetInt ("first_Test_Match_Inning3", 1) == 1 && Match.mmd.currentInnings.inningIndex == 2) {
						Adscalls.instance.FIRST_Test_Match_Inning ("TimeOut_With_Video_Ad", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
						PlayerPrefs.SetInt ("first_Test_Match_Inning3", 0);
					}
				} else {
					Adscalls.instance.Test_Match_Inning ("Waited_For_Timeout", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
					if (PlayerPrefs.GetInt ("first_Test_Match_Inning1", 1) == 1 && Match.mmd.currentInnings.inningIndex == 0) {
						Adscalls.instance.FIRST_Test_Match_Inning ("Waited_For_Timeout", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
						PlayerPrefs.SetInt ("first_Test_Match_Inning1", 0);
					}
					if (PlayerPrefs.GetInt ("first_Test_Match_Inning2", 1) == 1 && Match.mmd.currentInnings.inningIndex == 1) {
						Adscalls.instance.FIRST_Test_Match_Inning ("Waited_For_Timeout", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
						PlayerPrefs.SetInt ("first_Test_Match_Inning2", 0);
					}
					if (PlayerPrefs.GetInt ("first_Test_Match_Inning3", 1) == 1 && Match.mmd.currentInnings.inningIndex == 2) {
						Adscalls.instance.FIRST_Test_Match_Inning ("Waited_For_Timeout", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
						PlayerPrefs.SetInt ("first_Test_Match_Inning3", 0);
					}
				}
			} else {
				Adscalls.instance.Test_Match_Inning ("N/A", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
				if (PlayerPrefs.GetInt ("first_Test_Match_Inning1", 1) == 1 && Match.mmd.currentInnings.inningIndex == 0) {
						Adscalls.instance.FIRST_Test_Match_Inning ("N/A", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
						PlayerPrefs.SetInt ("first_Test_Match_Inning1", 0);
					}
					if (PlayerPrefs.GetInt ("first_Test_Match_Inning2", 1) == 1 && Match.mmd.currentInnings.inningIndex == 1) {
						Adscalls.instance.FIRST_Test_Match_Inning ("N/A", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
						PlayerPrefs.SetInt ("first_Test_Match_Inning2", 0);
					}
					if (PlayerPrefs.GetInt ("first_Test_Match_Inning3", 1) == 1 && Match.mmd.currentInnings.inningIndex == 2) {
						Adscalls.instance.FIRST_Test_Match_Inning ("N/A", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
						PlayerPrefs.SetInt ("first_Test_Match_Inning3", 0);
					}
			}
		}
	}

	void showLunchBreak(Innings innings) {
		this.breakTypeText.text = "LUNCH BREAK"; 
		// 1 when this is the batting team's first innings object, otherwise 2.
		int currentInningsIndex = (innings.battingTeam.battingInnings1 == innings) ? 1 : 2;
		this.subText.text = innings.battingTeam.fullName.ToUpper () + " INNINGS " + currentInningsIndex + " - DAY " + DaySystem.getDayInt () + " / SESSION 1 "; 
		this.bottomSummaryText.text = "TEAMS ARE READY TO PLAY NEXT SESSION"; 
		// The lunch card is tagged as session 1 with no day (-1), and the second card is hidden
		// because only the innings in progress is shown.
		this.miniScoreCards [0].update (innings, true, 1, -1);
		this.miniScoreCards [1].gameObject.SetActive (false);
	}

	void showTeaBreak(Innings innings) {
		this.breakTypeText.text = "TEA BREAK"; 
		int currentInningsIndex = (innings.battingTeam.battingInnings1 == innings) ? 1 : 2;
		this.subText.text = innings.battingTeam.fullName.ToUpper () + " INNINGS " + currentInningsIndex + " - DAY " + DaySystem.getDayInt () + " / SESSION 2 "; 
		this.bottomSummaryText.text = "TEAMS ARE READY TO PLAY NEXT SESSION"; 
		this.miniScoreCards [0].update (innings, true, 2, -1);
		this.miniScoreCards [1].gameObject.SetActive (false);
	}

	/// <summary>
	/// The day number shown is one less than DaySystem reports: if getDayInt returns 3, the header
	/// reads "STUMPS DAY 2".
	/// </summary>
	void showDayOver(Innings innings) {
		this.breakTypeText.text = "STUMPS DAY " + (DaySystem.getDayInt () -1); 
		int currentInningsIndex = (innings.battingTeam.battingInnings1 == innings) ? 1 : 2;
		this.subText.text = innings.battingTeam.fullName.ToUpper () + " INNINGS " + currentInningsIndex + " - DAY " + (DaySystem.getDayInt () - 1) + " / SESSION 3 "; 
		this.bottomSummaryText.text = "TEAMS ARE READY TO PLAY NEXT SESSION"; 
		this.miniScoreCards [0].update (innings, true, 3, DaySystem.getDayInt () - 1); 
		this.miniScoreCards [1].gameObject.SetActive (false);
	}


	/// <summary>
	/// The challenge send is started before the scorecards are filled, and the next button stays
	/// hidden until a send callback shows it again.
	/// </summary>
	void showInningOver(Innings innings) {

		if (Match.mmd.isMultiplayerMatch && Match.mmd.rcbChallengeData.state == "draft") {
			this.sendChallenge_retryCount = 0;
			this.nextButtonGO.SetActive(false);
			rcbtrySendChallenge(Match.mmd.yourTeam.battingInnings1);
		}

		//show your scorecard
		Mode gameMode = Match.mmd.gameMode.mode;
		// Turbo shows the current innings on both cards, with different values for the second
		// update argument; full game shows first and second innings side by side.
		if(gameMode == Mode.TURBO) {
		this.miniScoreCards [0].update (Match.mmd.currentInnings, false, -1, -1);
		this.miniScoreCards [1].update (Match.mmd.currentInnings, true, -1, -1);
		this.breakPanelGO.SetActive (false);
		}
		else if(gameMode == Mode.FULLGAME) {
		this.miniScoreCards [0].update (Match.mmd.firstInnings, true, -1, -1);
		this.miniScoreCards [1].update (Match.mmd.secondInnings, true, -1, -1);
		this.breakPanelGO.SetActive (false);
		}
		else if(gameMode == Mode.TEST) {
		this.miniScoreCards [1].gameObject.SetActive (true);
		this.breakPanelGO.SetActive (false);
		// In test mode, after the opening innings the cards show the first and second innings.
		// Later, they show the previous innings next to this one, e.g. index 2 pairs allInnings[1]
		// with the third innings.
		if(innings.inningIndex == 0) {
		this.miniScoreCards [0].update (Match.mmd.firstInnings, true, DaySystem.getSessionInt (), DaySystem.getDayInt ()); 
		this.miniScoreCards [1].update (Match.mmd.secondInnings, true, DaySystem.getSessionInt (), DaySystem.getDayInt ()); 
		}
		else {
		this.miniScoreCards [0].update (Match.mmd.allInnings [innings.inningIndex - 1], true, DaySystem.getSessionInt (), DaySystem.getDayInt ()); 
		this.miniScoreCards [1].update (innings, true, DaySystem.getSessionInt (), DaySystem.getDayInt ()); 
		}
		}

	//if remove ads is active - don't  show ads 
		String removeAdsStatus = PlayerPrefs.GetString("removeads");
		if(removeAdsStatus== "true")
			return;

		// Inning-end video ads are for single-player matches outside the tutorial, and are skipped
		// when the previous innings was declared.
		if (!TutorialManager.IsFTUEActive && !Match.mmd.isMultiplayerMatch) {

			if (!Match.mmd.allInnings [Match.mmd.currentInnings.inningIndex - 1].declaredInnings) {

				if (showVideoAdOnInningEnd) {
					BeltarixSDKML.instance.vidoePlace = "normal";
					BeltarixSDKML.instance.adLocation = "inningSummary";
					BeltarixSDKML.instance.adType = "video";
					BeltarixSDKML.instance.ShowVideoAds ();
					// Fields are recomputed just before the event so it carries this innings'
					// figures.
					calculateForEvents (innings);
					Adscalls.instance.FIRST_Test_Match_Inning ("N/A", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
				}
				showVideoAdOnInningEnd = true;
			} else {
				Debug.Log ("InningSummary ::  showInningOver(Innings innings)  inning declare  value is " + Match.mmd.allInnings [Match.mmd.currentInnings.inningIndex - 1].declaredInnings);
			}
		}
	}

	/// <summary>
	/// Copies both timers from CustomTimer, splits them into two-digit strings and writes each
	/// digit to its own Text. For 1 h 25 min with mltCountdown at 10 s, the hours show "0","1", the
	/// minutes "2","4" (one minute is subtracted), and the seconds "1","0". The seconds digits come
	/// from mltCountdown, not from timeSpan.
	/// </summary>
	public void refreshBreakTimeUI() {
		mltCountdown = CustomTimer.instance.mltCountdown;
		timeSpan = CustomTimer.instance.timeSpanForUI;

		int hrs = timeSpan.Hours;     int min = timeSpan.Minutes -1;   int days = timeSpan.Days; int mlts = mltCountdown.Seconds;

		string day = days.ToString("D2");
		string em =  min.ToString("D2");
		string hr =  hrs.ToString("D2");
		string ms =  mlts.ToString("D2");
		 
		 
		hoursText[0].text = hr[0].ToString();
		hoursText[1].text = hr[1].ToString();
		minutesText[0].text = em[0].ToString();
		minutesText[1].text = em[1].ToString();
		secondsText[0].text = ms[0].ToString();
		secondsText[1].text = ms[1].ToString();

		// Once no time is left, the timer and home button are hidden and the next button is shown.
		// While time remains, the reverse holds, so the user can only wait, watch an ad, or save
		// and quit.
		if (timeSpan.Seconds <= 0 && timeSpan.Minutes <= 0 && timeSpan.Hours <= 0) {
			this.homeBtnGO.SetActive(false);
			this.timerPanel.SetActive(false);
			this.nextButtonGO.SetActive(true);
			this.bottomSummaryText.text = "TEAMS ARE READY TO PLAY NEXT SESSION";
		} else {
			this.homeBtnGO.SetActive(true);
			this.timerPanel.SetActive(true);
			this.nextButtonGO.SetActive(false);
		}
			
	}


	/// <summary>
	/// Offline taps only show a notice. Online, a rewarded video plays if one is ready.
	/// CustomTimer.videoReward then runs on every tap, whichever branch was taken, followed by
	/// "Tap_Video_Resume" events with the same once-per-innings flags as testMatchEvents.
	/// </summary>
	public void resmueNowBtn() {
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			NotificationMessage.nm.ComeAndShow("You don't have internet connection.");
			SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
		}
		else {
			if (NAZARASDK.Mediation.isVideoAvailable ()) {
				Debug.Log ("InningSummary : resmueNowBtn() ad called");
				BeltarixSDKML.instance.vidoePlace = "resumeNowBtnTestMode";
				BeltarixSDKML.instance.ShowRewardedVideoAds ();
			} else {
				Debug.Log ("InningSummary : resmueNowBtn() ad not available");
				NotificationMessage.nm.ComeAndShow ("Sorry! ads not available right now, please try again");
			}

			Debug.Log ("InningSummary : resmueNowBtn() in end condition ");
		}

		CustomTimer.instance.videoReward ();

		Adscalls.instance.Test_Match_Inning("Tap_Video_Resume",whichInning.ToString(),whichDay.ToString(), totalRuns.ToString(), totalOvers.ToString(), difficulty,playerTeam,aiTeam );
		if (PlayerPrefs.GetInt ("first_Test_Match_Inning1", 1) == 1 && Match.mmd.currentInnings.inningIndex == 0) {
			Adscalls.instance.FIRST_Test_Match_Inning ("Tap_Video_Resume", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
			PlayerPrefs.SetInt ("first_Test_Match_Inning1", 0);
		}
		if (PlayerPrefs.GetInt ("first_Test_Match_Inning2", 1) == 1 && Match.mmd.currentInnings.inningIndex == 1) {
			Adscalls.instance.FIRST_Test_Match_Inning ("Tap_Video_Resume", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
			PlayerPrefs.SetInt ("first_Test_Match_Inning2", 0);
		}
		if (PlayerPrefs.GetInt ("first_Test_Match_Inning3", 1) == 1 && Match.mmd.currentInnings.inningIndex == 2) {
			Adscalls.instance.FIRST_Test_Match_Inning ("Tap_Video_Resume", whichInning.ToString (), whichDay.ToString (), totalRuns.ToString (), totalOvers.ToString (), difficulty, playerTeam, aiTeam);
			PlayerPrefs.SetInt ("first_Test_Match_Inning3", 0);
		}
	}

	/// <summary>
	/// YES saves the remaining break minutes under the same key nextButton uses before
	/// save-and-quit, so a resumed game can restore the countdown; NO just closes the dialog.
	/// </summary>
	public void homeBtn() {
		ModalPanel.Instance ().Choice ("Do you want to save and quit?", () => { 
			PlayerPrefs.SetInt ("myTimeSpan", (int)timeSpan.TotalMinutes); 
			PauseMenu.pm.saveAndQuitBtn (); 
		}, () => {
			return;
		}, "YES", "NO");
	}

	public void testReset(){

	}

	/// <summary>
	/// Builds the same figures as sendChallenge but wraps them in a CompleteChallengeRequest. Its
	/// success and failure handlers are empty and the third callback is null, so nothing on screen
	/// changes after the call.
	/// </summary>
	void completeChallenge(Innings inning) {
		OverManagement yourOverManager1 = Match.mmd.yourTeam.battingInnings1.overManager;
		OverManagement yourOverManager2 = new OverManagement();
		
		int runScored = yourOverManager1.totalRuns + yourOverManager2.totalRuns;
		int ballsFaced = yourOverManager1.TotalBallsBowled + yourOverManager2.TotalBallsBowled;
		string user_id =  Match.mmd.rcbChallengeData.c_sender.user_id;
		int fourCaptured = yourOverManager1.Fours + yourOverManager2.Fours;
		int sixCaptured = yourOverManager1.Sixes + yourOverManager2.Sixes;
		int noOf50s = inning.battingTeam.getNoOf50s();
		int noOf100s = inning.battingTeam.getNoOf100s();
		int total_wicket_lost = inning.wicketsFallen;
		string status = "played";
		string challenge_id = Match.mmd.rcbChallengeData.challenge_id;
		string match_id = Match.mmd.rcbChallengeData.c_sender.challenge_match.match_id;

		CompleteChallengeRequest challenge = new CompleteChallengeRequest(runScored, ballsFaced, user_id, fourCaptured, sixCaptured, noOf50s, noOf100s, total_wicket_lost, status, challenge_id, match_id);
		GameRPCs.instance.RPC_CompleteChallenge(NkSessionMgr.mgr._client, challenge, (MpChallenge mpchallengeData) => {
			
		}, (Nakama.INError error) => {
		

		}, null);
		
	}

}
