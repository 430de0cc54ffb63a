/*
 * Builds and shows the end-of-match screen for a cricket match, and reports the result to
 * analytics, leaderboards and, for multiplayer games, the server. checkGameOverAnShow decides when
 * an innings ends the match and calls showMatchSummary. That method works out the result from the
 * shared Match.mmd data, picks the man of the match and, in tournament mode, saves progress and
 * may first run a coroutine that shows a win or lose overlay. Every path ends in
 * showMatchSummary2, which writes the result text, posts multiplayer results with retry prompts,
 * fills the score cards and sends analytics events. calculateForEvents fills the stat fields those
 * events read, so it must run before hideMatchSummary destroys the GameManager and ball objects it
 * uses; nextButton then leaves for the main menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Nakama;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scene component that holds the summary UI references and the per-match result state shared by
/// the methods below.
/// </summary>
public class MatchSummary : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the instance that woke most recently, so other code can reach the summary
	/// screen through it.
	/// </summary>
	public static MatchSummary ms;

	public GameObject screenPanel;

	public GameObject tutorialComplete;

	/// <summary>
	/// Index 0 shows the user's team flag and index 1 the opponent's, as set in showMatchSummary2.
	/// </summary>
	public Image[] flags;

	/// <summary>
	/// Backgrounds behind the two flags: team colours in multiplayer matches, white otherwise.
	/// </summary>
	public Image[] mpFlagsBG;

	public Sprite wonBgBar;

	public Sprite notWonBgBar;

	public Color wonColor;

	public Color notWonColor;

	public Text matchSummary;

	public Text upperMessage;

	public Text manOfTheMatch;

	public bool isAdImpact;

	public GameObject tournamentWinScreen;

	public GameObject tournamentLoseScreen;

	/// <summary>
	/// Two cards filled by showMatchOver; index 0 takes the earlier innings of the pair and index 1
	/// the later one, depending on the mode.
	/// </summary>
	public Table4x2InMatchSummary[] miniScoreCards;

	private string playerName;

	/// <summary>
	/// Team whose player is named man of the match; this is the user's team on a win or a tie.
	/// </summary>
	private Team winingTeam;

	public MpResultScreenUI mpResultScreen;

	/// <summary>
	/// isTie and isWin are never both true, because isWin is only computed when the scores are not
	/// tied.
	/// </summary>
	private bool isWin;

	private bool isTie;

	private int yourScore;

	private int oppScore;

	private bool userBatedFirst;

	public string currentScreen = "In-GameScreen";

	/// <summary>
	/// Set when the tournament was already won before this match's progress was saved; nothing in
	/// this class sets it back to false.
	/// </summary>
	private bool tournamentWonAlready;

	/// <summary>
	/// Analytics status for the tournament: "No" by default, "Lose" after a loss, or "Win" once the
	/// tournament is won.
	/// </summary>
	private string tWinLoseStatus;

	public GameObject liveModeRewardPanel;

	public Text liveModeRewardAmountText;

	public UserHudScreen userHud;

	/// <summary>
	/// Holds the win or lose overlay instantiated by tournamentResults; after two seconds it is
	/// hidden, not destroyed.
	/// </summary>
	private GameObject gO;

	public GameObject loadingIcon;

	public GameObject nextButtonGO;

	public GameObject homeButtonGO;

	public Text loadingText;

	/// <summary>
	/// mpAiData, mpUserData and mpStatus are built by calculateMultiplayerData and sent to the
	/// leaderboard by postOnServer.
	/// </summary>
	private Ai mpAiData;

	private User mpUserData;

	private string mpStatus;

	/// <summary>
	/// Counts user-confirmed retries of the challenge post; showMatchSummary2 resets it to 0, and
	/// retries stop once it reaches 3.
	/// </summary>
	public int completeChallenge_retryCount;

	/// <summary>
	/// The retry counters start at 2 and are decremented on failure paths; once a counter reaches
	/// 0, the matching retry is no longer offered.
	/// </summary>
	private int retryInternet = 2;

	private int retryLeaderBoard = 2;

	/// <summary>
	/// Shared by the error paths of both the FinishTournament and the PostToLeaderboard calls in
	/// postOnServer.
	/// </summary>
	private int retryErrorRPC_FinishTournament = 2;

	private int RPC_PostToLeaderboard = 2;

	public float waitTimeBeforePrompt = -1f;

	/// <summary>
	/// The stat fields from here to matchTime are filled by calculateForEvents and read by the
	/// analytics calls; they keep their last values until it runs again.
	/// </summary>
	private int balls;

	private int remOvers;

	private int ballsToComplete;

	private int totalOvers;

	private int noOfSix;

	private int noOfFour;

	private int noOfThree;

	private int noOfTwo;

	private int noOfOne;

	private int nobStraffingWasUsed;

	private int nobUsedForPowerBar;

	private int countForLoftedShot;

	private int countForGroundShot;

	private int countForDefensiveShot;

	private string ballerWhoDismissed;

	private string dismissalMode;

	private string totalRuns;

	private string difficulty;

	private string playerTeam;

	private string aiTeam;

	private string seriesLiveEvent;

	private string matchLiveEvent;

	private string matchTime;

	/// <summary>
	/// Registers the static handle and hides the panel, so nothing shows until showMatchSummary2
	/// turns it on.
	/// </summary>
	public void Awake()
	{
		ms = this;
		screenPanel.SetActive(false);
	}

	/// <summary>
	/// Entry point when the match ends. It settles the result and the winning team, then routes to
	/// showMatchSummary2, either directly or, in tournament mode, after saving progress and
	/// possibly going through the tournamentResults coroutine.
	/// </summary>
	public void showMatchSummary()
	{
		// Outside the tutorial, clears the saved state stored under the current match key,
		// together with its two companion PlayerPrefs keys.
		if (SaveMode.currentMatchKey != null && RSManager.ContainsKey(SaveMode.currentMatchKey) && !TutorialManager.IsFTUEActive)
		{
			RSManager.Remove(SaveMode.currentMatchKey);
			string text = SaveMode.currentMatchKey + "_versionnumber";
			PlayerPrefs.DeleteKey(text);
			string text2 = SaveMode.currentMatchKey + "_info";
			PlayerPrefs.DeleteKey(text2);
		}
		currentScreen = "Match_Summery_Screen";
		// Fills the stat fields first, because tutorialCompleteEvent just below reports them.
		calculateForEvents();
		if (Prefences.p.IsFTUE)
		{
			tutorialCompleteEvent();
		}
		// Runs after the tutorial event above, because that check reads IsFTUE before this block
		// clears it.
		if (Prefences.p.IsFTUE)
		{
			Prefences.p.IsFTUE = false;
			Prefences.p.FTUEStartedFromSettings = false;
		}
		yourScore = Match.mmd.yourTeam.getTotalRunsScoredInAllInnings();
		// In FIRST_10 the opponent's score is taken as the target minus one. With a target of 51,
		// a score of 50 ties and 51 wins.
		if (Match.mmd.gameMode.mode == Mode.FIRST_10)
		{
			oppScore = Match.mmd.target - 1;
		}
		else
		{
			oppScore = Match.mmd.opponentTeam.getTotalRunsScoredInAllInnings();
		}
		userBatedFirst = Match.mmd.userBatsFirst;
		isWin = false;
		isTie = yourScore == oppScore;
		// A test match whose fifth day is over counts as a tie even when the runs differ;
		// showMatchSummary2 then words it as a draw.
		if (Match.mmd.gameMode.mode == Mode.TEST && DaySystem.isDayOver(5))
		{
			isTie = true;
		}
		if (!isTie)
		{
			isWin = yourScore > oppScore;
		}
		// A tie credits the user's team, so decideManOfTheMatch picks from that team.
		if (isWin || isTie)
		{
			winingTeam = Match.mmd.yourTeam;
		}
		else
		{
			winingTeam = Match.mmd.opponentTeam;
		}
		decideManOfTheMatch();
		// keepItEasyForFirstMatch steps from 0 to 1 to 2 over the first two wins and then stays at
		// 2.
		if (isWin && !TutorialManager.IsFTUEActive)
		{
			if (PlayerPrefs.GetInt("keepItEasyForFirstMatch", 0) == 0)
			{
				PlayerPrefs.SetInt("keepItEasyForFirstMatch", 1);
			}
			else if (PlayerPrefs.GetInt("keepItEasyForFirstMatch", 0) == 1)
			{
				PlayerPrefs.SetInt("keepItEasyForFirstMatch", 2);
			}
		}
		if (TournamentManager.instance.isTournamentModeActive)
		{
			CurrentTournamentConfig currentTournamentConfig = TournamentManager.instance.currentTournamentConfig;
			string matchNumber = (currentTournamentConfig.currentMatchIndex + 1).ToString();
			string oversInMatch = currentTournamentConfig.oversInMatch.ToString();
			string userTeamName = currentTournamentConfig.userTeam.fullName.ToUpper();
			string opponentTeamName = currentTournamentConfig.tournamentTeams[currentTournamentConfig.currentMatchIndex].fullName.ToUpper();
			string tournamentDifficulty = currentTournamentConfig.difficulty;
			tWinLoseStatus = "No";
			// Read before updateSaveTournamentProgress, so it reflects whether the tournament was
			// won before this match.
			if (currentTournamentConfig.isTournamentWon)
			{
				tournamentWonAlready = true;
			}
			// For a match already marked completed, the summary is shown before the progress
			// update. Otherwise progress is saved first, so tournamentResults and
			// showMatchSummary2 see the updated isTournamentWon.
			if (currentTournamentConfig.getCurrentMatch().isMatchCompleted)
			{
				showMatchSummary2();
				currentTournamentConfig.updateSaveTournamentProgress(isTie, isWin);
			}
			else
			{
				currentTournamentConfig.updateSaveTournamentProgress(isTie, isWin);
				// If the tournament had already been won, the overlay coroutine is skipped.
				if (tournamentWonAlready)
				{
					showMatchSummary2();
				}
				else
				{
					StartCoroutine(tournamentResults());
				}
			}
			if (!isTie && !isWin)
			{
				tWinLoseStatus = "Lose";
			}
			// Checked after the progress update and assigned last, so a won tournament reports
			// "Win" even if "Lose" was set just above.
			if (currentTournamentConfig.isTournamentWon)
			{
				tWinLoseStatus = "Win";
			}
			Adscalls.instance.Tournament_Match_End(matchNumber, yourScore.ToString(), oversInMatch, userTeamName, opponentTeamName, tournamentDifficulty, tWinLoseStatus);
			// The first_ key defaults to 1, so the first-time event goes out once and the key is
			// then cleared to 0; other first-time events below use the same pattern.
			if (PlayerPrefs.GetInt("first_Tournament_Match_End", 1) == 1)
			{
				Adscalls.instance.FIRST_Tournament_Match_End(matchNumber, yourScore.ToString(), oversInMatch, userTeamName, opponentTeamName, tournamentDifficulty, tWinLoseStatus);
				PlayerPrefs.SetInt("first_Tournament_Match_End", 0);
			}
		}
		else
		{
			showMatchSummary2();
		}
	}

	/// <summary>
	/// Fills the two mini score cards with the pair of innings that matters in each mode. Modes
	/// other than FIRST_10, FULLGAME and TEST leave the cards unchanged. Only the TEST branch reads
	/// the innings argument and passes the session and the day number minus one.
	/// </summary>
	private void showMatchOver(Innings innings)
	{
		Mode mode = Match.mmd.gameMode.mode;
		if (mode == Mode.FIRST_10)
		{
			// FIRST_10 has a single innings here, so both cards show the first innings and differ
			// only in the boolean flag.
			this.miniScoreCards[0].update(Match.mmd.firstInnings, false, -1, -1);
			this.miniScoreCards[1].update(Match.mmd.firstInnings, true, -1, -1);
			return;
		}
		if (mode == Mode.FULLGAME)
		{
			this.miniScoreCards[0].update(Match.mmd.firstInnings, true, -1, -1);
			this.miniScoreCards[1].update(Match.mmd.secondInnings, true, -1, -1);
			return;
		}
		if (mode != Mode.TEST)
		{
			return;
		}
		Debug.Log("Inning Index -- > " + innings.inningIndex);
		// In TEST, innings 0 pairs the first and second innings; any later innings is paired with
		// the one before it. For example, index 3 shows allInnings[2] and the given innings.
		if (innings.inningIndex == 0)
		{
			this.miniScoreCards[0].update(Match.mmd.firstInnings, true, DaySystem.getSessionInt(), DaySystem.getDayInt() - 1);
			this.miniScoreCards[1].update(Match.mmd.secondInnings, true, DaySystem.getSessionInt(), DaySystem.getDayInt() - 1);
			return;
		}
		this.miniScoreCards[0].update(Match.mmd.allInnings[innings.inningIndex - 1], true, DaySystem.getSessionInt(), DaySystem.getDayInt() - 1);
		this.miniScoreCards[1].update(innings, true, DaySystem.getSessionInt(), DaySystem.getDayInt() - 1);
	}

	/// <summary>
	/// After a win that clinched the tournament, shows a win overlay for two seconds; after a loss,
	/// a lose overlay for two seconds. It then calls showMatchSummary2 in every case, and a tie or
	/// ordinary win goes straight to it.
	/// </summary>
	private IEnumerator tournamentResults()
	{
		// The short wait lets showMatchSummary finish, including its analytics calls, before any
		// overlay appears.
		yield return new WaitForSeconds(0.01f);
		if (isWin)
		{
			if (TournamentManager.instance.currentTournamentConfig.isTournamentWon)
			{
				this.gO = UnityEngine.Object.Instantiate<GameObject>(this.tournamentWinScreen, base.transform.parent, false);
				yield return new WaitForSeconds(2f);
				this.gO.SetActive(false);
				this.showMatchSummary2();
			}
			else
			{
				this.showMatchSummary2();
			}
		}
		else if (this.isTie)
		{
			this.showMatchSummary2();
		}
		else
		{
			this.gO = UnityEngine.Object.Instantiate<GameObject>(this.tournamentLoseScreen, base.transform.parent, false);
			yield return new WaitForSeconds(2f);
			this.gO.SetActive(false);
			this.showMatchSummary2();
		}
		yield break;
	}

	/// <summary>
	/// Starts from the winning team's own pick, then in tournament mode replaces it with the
	/// tournament manager's series or match pick. It needs winingTeam to be set, so it runs after
	/// the result is decided.
	/// </summary>
	private void decideManOfTheMatch()
	{
		playerName = string.Empty;
		playerName = winingTeam.getMoM().info.fullName.ToUpper();
		if (TournamentManager.instance.isTournamentModeActive)
		{
			if (TournamentManager.instance.currentTournamentConfig.isTournamentWon)
			{
				playerName = TournamentManager.instance.getManOfTheTournament();
				manOfTheMatch.text = "Man of the Series is " + playerName;
			}
			else
			{
				playerName = TournamentManager.instance.getMomName(winingTeam);
				manOfTheMatch.text = "Man of the Match is " + playerName;
			}
		}
		else if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			manOfTheMatch.text = "Man of the Match is " + playerName;
		}
		else
		{
			manOfTheMatch.text = "Man of the Match is " + playerName;
		}
	}

	/// <summary>
	/// Builds the result text for the mode, posts any multiplayer result, updates flags, colours
	/// and audio, shows the panel, and sends end-of-match analytics and the lifetime score. It is
	/// reached directly from showMatchSummary or later from tournamentResults.
	/// </summary>
	public void showMatchSummary2()
	{
		// An accepted challenge posts through the challenge path; otherwise a multiplayer
		// tournament match posts to the leaderboard. Single-player matches skip both.
		if (Match.mmd.isMultiplayerMatch && Match.mmd.mimemexChallengeData.state == "accepted")
		{
			// Reset so the challenge post again gets up to three user retries.
			this.completeChallenge_retryCount = 0;
			mimemexUpdateResultOnServer(Match.mmd.yourTeam.battingInnings1);
		}
		else if (Match.mmd.isMultiplayerMatch && Match.mmd.mpTournament != null)
		{
			this.calculateMultiplayerData(Match.mmd.yourTeam, Match.mmd.opponentTeam);
			this.updateReusltOnServer();
		}
		// text goes to the matchSummary label; message is saved as the live-event result.
		string text;
		string text2;
		string message = " ";
		// In FULLGAME, when the user batted first, a win margin is in runs and a loss is in the
		// chasing opponent's wickets in hand; when the user chased, it is the reverse. For
		// example, 180 against 150 batting first gives "BY 30 RUNS", and a chase with 3 wickets
		// down gives "BY 7 WICKETS".
		if (Match.mmd.gameMode.mode == Mode.FULLGAME)
		{
			if (this.isTie)
			{
				text = "THE MATCH WAS A TIE ";
				text2 = "Tied";
				message = "Last Match was a Tie";
				if (TournamentManager.instance.isTournamentModeActive)
				{
					text = "THE MATCH " + (TournamentManager.instance.currentTournamentConfig.currentMatchIndex + 1) + " WAS A TIE. YOU WILL NEED TO PLAY THE MATCH AGAIN";
				}
			}
			else if (this.isWin)
			{
				int num = this.yourScore - this.oppScore;
				if (this.userBatedFirst)
				{
					// Uses the singular "RUN" only when the margin is exactly 1.
					text = "YOU HAVE WON THE MATCH BY " + num + ((num == 1) ? " RUN" : " RUNS");
					text2 = "Won by " + num + " Runs";
					message = string.Concat(new object[]
					{
						Match.mmd.yourTeam.teamName.ToUpper(),
						" Won by ",
						num,
						(num == 1) ? " Run" : " Runs"
					});
					if (TournamentManager.instance.isTournamentModeActive)
					{
						text = string.Concat(new object[]
						{
							"YOU HAVE WON THE MATCH ",
							TournamentManager.instance.currentTournamentConfig.currentMatchIndex + 1,
							" BY ",
							num,
							(num == 1) ? " RUN" : " RUNS"
						});
					}
				}
				else
				{
					text = "YOU HAVE WON THE MATCH BY " + (10 - Match.mmd.yourTeam.battingInnings1.wicketsFallen) + " WICKETS";
					text2 = "Won by " + (10 - Match.mmd.yourTeam.battingInnings1.wicketsFallen) + " wickets";
					message = Match.mmd.yourTeam.teamName.ToUpper() + " Won by " + (10 - Match.mmd.yourTeam.battingInnings1.wicketsFallen) + " Wickets";
					if (TournamentManager.instance.isTournamentModeActive)
					{
						text = string.Concat(new object[]
						{
							"YOU HAVE WON THE MATCH ",
							TournamentManager.instance.currentTournamentConfig.currentMatchIndex + 1,
							" BY ",
							10 - Match.mmd.yourTeam.battingInnings1.wicketsFallen,
							" WICKETS"
						});
					}
				}
			}
			else
			{
				int num2 = this.oppScore - this.yourScore;
				if (this.userBatedFirst)
				{
					text = "YOU HAVE LOST THE MATCH BY " + (10 - Match.mmd.opponentTeam.battingInnings1.wicketsFallen) + " WICKETS";
					text2 = "Lost by " + (10 - Match.mmd.opponentTeam.battingInnings1.wicketsFallen) + " wickets";
					message = Match.mmd.yourTeam.teamName.ToUpper() + " Lost by " + (10 - Match.mmd.opponentTeam.battingInnings1.wicketsFallen) + " Wickets";
					if (TournamentManager.instance.isTournamentModeActive)
					{
						text = string.Concat(new object[]
						{
							"YOU HAVE LOST THE MATCH ",
							TournamentManager.instance.currentTournamentConfig.currentMatchIndex + 1,
							" BY ",
							10 - Match.mmd.opponentTeam.battingInnings1.wicketsFallen,
							" WICKETS"
						});
					}
				}
				else
				{
					text = "LOST THE MATCH BY " + num2 + ((num2 == 1) ? " RUN" : " RUNS");
					text2 = "Lost by " + num2 + " runs";
					message = Match.mmd.yourTeam.teamName.ToUpper() + " Lost by " + num2 + ((num2 == 1) ? " Run" : " Runs");
					if (TournamentManager.instance.isTournamentModeActive)
					{
						text = string.Concat(new object[]
						{
							"YOU HAVE LOST THE MATCH ",
							TournamentManager.instance.currentTournamentConfig.currentMatchIndex + 1,
							" BY ",
							num2,
							(num2 == 1) ? " RUN" : " RUNS"
						});
					}
				}
			}
		}
		else if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			// In TEST, currentInnings decides the wording. If the AI was batting, a win is counted
			// in runs and a loss in the AI's wickets in hand; otherwise it is the reverse, with
			// the wickets taken from currentInnings.
			if (this.isTie)
			{
				// isTie was forced to true when day five ended, so that case is shown as a draw.
				if (DaySystem.isDayOver(5))
				{
					text = "THE MATCH WAS A DRAW ";
					text2 = "Draw";
					message = "Last Match was a Draw";
				}
				else
				{
					text = "THE MATCH WAS A TIE ";
					text2 = "Tied";
					message = "Last Match was a Tie";
				}
			}
			else if (this.isWin)
			{
				int num3 = this.yourScore - this.oppScore;
				if (Match.mmd.currentInnings.isAIBatting)
				{
					text = "YOU HAVE WON THE MATCH BY " + num3 + ((num3 == 1) ? " RUN" : " RUNS");
					text2 = "Won by " + num3 + " Runs";
					message = string.Concat(new object[]
					{
						Match.mmd.yourTeam.teamName.ToUpper(),
						" Won by ",
						num3,
						(num3 == 1) ? " Run" : " Runs"
					});
				}
				else
				{
					text = "YOU HAVE WON THE MATCH BY " + (10 - Match.mmd.currentInnings.wicketsFallen) + " WICKETS";
					text2 = "Won by " + (10 - Match.mmd.currentInnings.wicketsFallen) + " wickets";
					message = Match.mmd.yourTeam.teamName.ToUpper() + " Won by " + (10 - Match.mmd.currentInnings.wicketsFallen) + " Wickets";
				}
			}
			else
			{
				int num4 = this.oppScore - this.yourScore;
				if (Match.mmd.currentInnings.isAIBatting)
				{
					text = "YOU HAVE LOST THE MATCH BY " + (10 - Match.mmd.currentInnings.wicketsFallen) + " WICKETS";
					text2 = "Lost by " + (10 - Match.mmd.currentInnings.wicketsFallen) + " wickets";
					message = Match.mmd.yourTeam.teamName.ToUpper() + " Lost by " + (10 - Match.mmd.currentInnings.wicketsFallen) + " Wickets";
				}
				else
				{
					text = "LOST THE MATCH BY " + num4 + ((num4 == 1) ? " RUN" : " RUNS");
					text2 = "Lost by " + num4 + " runs";
					message = Match.mmd.yourTeam.teamName.ToUpper() + " Lost by " + num4 + ((num4 == 1) ? " Run" : " Runs");
				}
			}
		}
		else if (Match.mmd.gameMode.mode == Mode.FIRST_10)
		{
			if (this.isTie)
			{
				text = "THE MATCH WAS A TIE ";
				text2 = "Tied";
				message = "Last Match was a Tie";
			}
			else if (this.isWin)
			{
				text = "YOU HAVE WON THE MATCH BY " + (10 - Match.mmd.yourTeam.battingInnings1.wicketsFallen) + " WICKETS";
				text2 = "Won by " + (10 - Match.mmd.yourTeam.battingInnings1.wicketsFallen) + " wickets";
				message = Match.mmd.yourTeam.teamName.ToUpper() + " Won by " + (10 - Match.mmd.yourTeam.battingInnings1.wicketsFallen) + " Wickets";
			}
			else
			{
				int num5 = this.oppScore - this.yourScore;
				text = "LOST THE MATCH BY " + num5 + ((num5 == 1) ? " RUN" : " RUNS");
				text2 = "Lost by " + num5 + " runs";
				message = Match.mmd.yourTeam.teamName.ToUpper() + " Lost by " + num5 + ((num5 == 1) ? " Run" : " Runs");
			}
		}
		else
		{
			text = "YOU SCORED " + Match.mmd.firstInnings.overManager.totalRuns + " RUNS";
			text2 = "Completed";
			message = string.Empty;
		}
		// Both live modes store the short message under the selected series and match names.
		if (LiveSeriesData.instance.isUserPlayingLiveEventMode)
		{
			LiveSeriesData.instance.saveLiveGameResult(LiveSeriesData.instance.selectedSeriesName, LiveSeriesData.instance.selectedMatchName, message);
		}
		if (SplLiveSeriesData.instance.isUserPlayingSplLiveMode)
		{
			SplLiveSeriesData.instance.saveLiveGameResult(SplLiveSeriesData.instance.selectedSeriesName, SplLiveSeriesData.instance.selectedMatchName, message);
		}
		// Only a win in the last match that newly clinched the tournament, not already won
		// earlier, replaces the text with the congratulation line.
		if (isWin && TournamentManager.instance.currentTournamentConfig.currentMatchIndex == TournamentManager.instance.currentTournamentConfig.tournamentMatches.Count - 1 && !tournamentWonAlready && TournamentManager.instance.currentTournamentConfig.isTournamentWon)
		{
			text = "CONGRATULATIONS! YOU HAVE WON THE " + TournamentManager.instance.currentTournamentConfig.name;
		}
		Color color;
		color = new Color();
		Color color2;
		color2 = new Color();
		this.flags[0].sprite = Match.mmd.yourTeam.flag;
		this.flags[1].sprite = Match.mmd.opponentTeam.flag;
		// Multiplayer matches use the team background colours from LoadGameScenes; other matches
		// reset them to white.
		if (Match.mmd.isMultiplayerMatch)
		{
			this.mpFlagsBG[0].color = LoadGameScenes.instance.mpYourTeamBgColor;
			this.mpFlagsBG[1].color = LoadGameScenes.instance.mpOppoTeamBgColor;
		}
		else
		{
			this.mpFlagsBG[0].color = Color.white;
			this.mpFlagsBG[1].color = Color.white;
		}
		// Colours are chosen per outcome, and the upper label and commentary clip follow the same
		// three-way result.
		if (this.isTie)
		{
			color = this.notWonColor;
			color2 = this.notWonColor;
			this.upperMessage.text = "MATCH TIE";
			CommentryAudio.ca.MatchOverTie();
		}
		else if (this.isWin)
		{
			color = this.wonColor;
			color2 = this.notWonColor;
			this.upperMessage.text = "YOU WON";
			CommentryAudio.ca.MatchOverWon();
		}
		else
		{
			color = this.notWonColor;
			color2 = this.wonColor;
			this.upperMessage.text = "YOU LOST";
			CommentryAudio.ca.MatchOverLoss();
		}
		// The panel is shown here; the score cards and summary text are filled in right after.
		this.screenPanel.SetActive(true);
		Player[] array = Match.mmd.yourTeam.getFirstNSortedBatsman(3);
		Player[] array2 = (Match.mmd.gameMode.mode == Mode.FULLGAME) ? Match.mmd.yourTeam.getFirstNSortedBowler(3) : Match.mmd.yourTeam.bowlers;
		array = ((Match.mmd.gameMode.mode == Mode.FULLGAME) ? Match.mmd.opponentTeam.getFirstNSortedBatsman(3) : Match.mmd.opponentTeam.rosterPlayers);
		array2 = Match.mmd.opponentTeam.getFirstNSortedBowler(3);
		showMatchOver(Match.mmd.currentInnings);
		this.matchSummary.text = text;
		// Reading with a default of 200 and writing it back stores 200 when the key is absent and
		// leaves an existing value as it is.
		int num6 = PlayerPrefs.GetInt("totalCoins", 200);
		PlayerPrefs.SetInt("totalCoins", num6);
		// Starts the ad coroutine, which first waits for any replay to finish.
		StartCoroutine(sendDelayedCalls());
		BeltarixSDKML.instance.setScoreTillYet(Match.mmd.yourTeam.battingInnings1.overManager.totalRuns);
		// Refreshes the stat fields, because showMatchSummary2 can run later than the first call
		// in showMatchSummary, for example after a tournament overlay.
		calculateForEvents();
		// Live-event matches tag analytics as "Live Event". The live result event with a reward
		// amount is sent from showLiveModeReward on a win, so here it is sent with a "0" amount
		// only for ties and losses.
		if (LiveSeriesData.instance.isUserPlayingLiveEventMode)
		{
			if (this.isWin)
			{
				StartCoroutine(showLiveModeReward());
			}
			string matchResult = this.isTie ? "Tie" : (this.isWin ? "Win" : "Lose");
			if (Match.mmd.gameMode.mode == Mode.TEST)
			{
				Adscalls.instance.Test_Match_End(matchResult, this.totalRuns, this.totalOvers.ToString(), this.ballsToComplete.ToString(), this.difficulty, this.playerTeam, this.aiTeam);
			}
			// The PlayerPrefs keys are used exactly as written; renaming one would make existing
			// installs send that first-time event again.
			if (PlayerPrefs.GetInt("First_Mathc_End", 1) == 1)
			{
				Adscalls.instance.TDFirst_Match_End(matchResult, "Live Event", this.totalRuns, this.difficulty, this.ballerWhoDismissed, this.ballsToComplete.ToString(), this.noOfFour.ToString(), this.noOfSix.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString(), this.dismissalMode, this.playerTeam, this.aiTeam, this.totalOvers.ToString(), Prefences.p.hasAdvanceBattingControls(), this.nobStraffingWasUsed, this.nobUsedForPowerBar, this.countForLoftedShot, this.countForGroundShot, this.countForDefensiveShot);
				PlayerPrefs.SetInt("First_Mathc_End", 0);
			}
			Adscalls.instance.TDMatch_End(matchResult, "Live Event", this.totalRuns, this.difficulty, this.ballerWhoDismissed, this.ballsToComplete.ToString(), this.noOfFour.ToString(), this.noOfSix.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString(), this.dismissalMode, this.playerTeam, this.aiTeam, this.totalOvers.ToString(), Prefences.p.hasAdvanceBattingControls(), this.nobStraffingWasUsed, this.nobUsedForPowerBar, this.countForLoftedShot, this.countForGroundShot, this.countForDefensiveShot);
			if (matchResult != "Win")
			{
				Adscalls.instance.TDLive_Event_Match_End(matchResult, "0", this.totalRuns, this.difficulty, this.ballsToComplete.ToString(), this.noOfFour.ToString(), this.noOfSix.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString(), this.playerTeam, this.aiTeam, this.totalOvers.ToString(), this.seriesLiveEvent, this.matchLiveEvent, this.matchTime, Prefences.p.hasAdvanceBattingControls(), this.nobStraffingWasUsed, this.nobUsedForPowerBar, this.countForLoftedShot, this.countForGroundShot, this.countForDefensiveShot, Match.mmd.gameMode.mode.ToString());
				if (PlayerPrefs.GetInt("first_Live_Event_Match_End", 1) == 1)
				{
					Adscalls.instance.FIRST_Live_Event_Match_End(matchResult, "0", this.totalRuns, this.difficulty, this.ballsToComplete.ToString(), this.noOfFour.ToString(), this.noOfSix.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString(), this.playerTeam, this.aiTeam, this.totalOvers.ToString(), this.seriesLiveEvent, this.matchLiveEvent, this.matchTime, Prefences.p.hasAdvanceBattingControls(), this.nobStraffingWasUsed, this.nobUsedForPowerBar, this.countForLoftedShot, this.countForGroundShot, this.countForDefensiveShot, Match.mmd.gameMode.mode.ToString());
					PlayerPrefs.SetInt("first_Live_Event_Match_End", 0);
				}
			}
			if (this.isWin)
			{
				PlayServicesScript.instance.unlockAchievement("ACHIEVEMENT_ID_LIVE_EVENT_WIN");
			}
		}
		else
		{
			// Outside live events, the mode tag is "Multiplayer", "Tournament" or empty.
			string matchResult = this.isTie ? "Tie" : (this.isWin ? "Win" : "Lose");
			if (Match.mmd.gameMode.mode == Mode.TEST)
			{
				Adscalls.instance.Test_Match_End(matchResult, this.totalRuns, this.totalOvers.ToString(), this.ballsToComplete.ToString(), this.difficulty, this.playerTeam, this.aiTeam);
			}
			if (PlayerPrefs.GetInt("First_Mathc_End", 1) == 1)
			{
				Adscalls.instance.TDFirst_Match_End(matchResult, Match.mmd.isMultiplayerMatch ? "Multiplayer" : (TournamentManager.instance.currentTournamentConfig.isTournamentActive ? "Tournament" : string.Empty), this.totalRuns, this.difficulty, this.ballerWhoDismissed, this.ballsToComplete.ToString(), this.noOfFour.ToString(), this.noOfSix.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString(), this.dismissalMode, this.playerTeam, this.aiTeam, this.totalOvers.ToString(), Prefences.p.hasAdvanceBattingControls(), this.nobStraffingWasUsed, this.nobUsedForPowerBar, this.countForLoftedShot, this.countForGroundShot, this.countForDefensiveShot);
				PlayerPrefs.SetInt("First_Mathc_End", 0);
			}
			Adscalls.instance.TDMatch_End(matchResult, Match.mmd.isMultiplayerMatch ? "Multiplayer" : (TournamentManager.instance.currentTournamentConfig.isTournamentActive ? "Tournament" : string.Empty), this.totalRuns, this.difficulty, this.ballerWhoDismissed, this.ballsToComplete.ToString(), this.noOfFour.ToString(), this.noOfSix.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString(), this.dismissalMode, this.playerTeam, this.aiTeam, this.totalOvers.ToString(), Prefences.p.hasAdvanceBattingControls(), this.nobStraffingWasUsed, this.nobUsedForPowerBar, this.countForLoftedShot, this.countForGroundShot, this.countForDefensiveShot);
			if (Match.mmd.gameMode.mode == Mode.TEST)
			{
				if (PlayerPrefs.GetInt("Test_First_Match_End", 1) == 1)
				{
					if (this.isTie)
					{
						Adscalls.instance.FIRST_Test_Match_End("Tie", this.totalRuns, this.totalOvers.ToString(), this.ballsToComplete.ToString(), this.difficulty, this.playerTeam, this.aiTeam);
					}
					else if (this.isWin)
					{
						Adscalls.instance.FIRST_Test_Match_End("Win", this.totalRuns, this.totalOvers.ToString(), this.ballsToComplete.ToString(), this.difficulty, this.playerTeam, this.aiTeam);
					}
					else
					{
						Adscalls.instance.FIRST_Test_Match_End("Lose", this.totalRuns, this.totalOvers.ToString(), this.ballsToComplete.ToString(), this.difficulty, this.playerTeam, this.aiTeam);
					}
					PlayerPrefs.SetInt("Test_First_Match_End", 0);
				}
				// Clears the first test-match-start flag after any test match ends.
				PlayerPrefs.SetInt("first_Test_Match_Start", 0);
			}
			if (this.isWin)
			{
				// A ten-over win unlocks a separate achievement instead of the general match-win
				// one.
				if (Match.mmd.noOfOvers == 10)
				{
					PlayServicesScript.instance.unlockAchievement("ACHIEVEMENT_ID_TEN_OVER_WIN");
				}
				else
				{
					PlayServicesScript.instance.unlockAchievement("ACHIEVEMENT_ID_MATCH_WIN");
				}
			}
		}
		// Adds this match's first batting innings runs to the stored lifetime total, reports the
		// new total, then saves it. For example, 1200 stored plus 45 reports 1245.
		int num7 = PlayerPrefs.GetInt("USER_LIFETIME_SCORE", 0);
		num7 += Match.mmd.yourTeam.battingInnings1.overManager.totalRuns;
		PlayServicesScript.instance.reportScoreToLeaderoard(num7);
		PlayerPrefs.SetInt("USER_LIFETIME_SCORE", num7);
	}

	/// <summary>
	/// Fallback started by every updateReusltOnServer call. After 14 seconds it hides the loading
	/// icon and sets the returning tournament config to the match's own tournament object, whether
	/// or not a server reply has arrived.
	/// </summary>
	public IEnumerator WaitAndThenTakeToMainMenu()
	{
		yield return new WaitForRealSeconds(14f);
		this.hideLoadingIcon();
		ReturningFromGameScene.instance.mpTournamentConfig = Match.mmd.mpTournament;
	}

	/// <summary>
	/// Posts the multiplayer tournament result when online with a session. Otherwise it offers
	/// RETRY while retryInternet is above 0, then falls back to an exit prompt; starting from 2,
	/// the user gets two retries before the exit prompt.
	/// </summary>
	private void updateReusltOnServer()
	{
		// A visible next button means no save has started yet, so the loading state is shown only
		// on the first call.
		if (this.nextButtonGO.activeSelf)
		{
			this.showLoading("SAVING GAME DATA...");
		}
		base.StartCoroutine(this.WaitAndThenTakeToMainMenu());
		if (Application.internetReachability != NetworkReachability.NotReachable && NkSessionMgr.mgr._session != null)
		{
			this.postOnServer();
			return;
		}
		Debug.Log("retryInternet count in match summary =====" + this.retryInternet);
		if (this.retryInternet > 0)
		{
			ModalPanel.Instance().Alert(false, "Internet Connection Error", "Unable to find internet connection.", delegate
			{
				this.updateReusltOnServer();
				// The counter drops only after the retried call has run.
				this.retryInternet--;
			}, "RETRY");
			return;
		}
		this.errorPopUp("Network Error", "Sorry, we are unable to communicate with server. Exit to continue.", "EXIT");
		this.hideLoadingIcon();
	}

	/// <summary>
	/// Offers a retry that calls updateReusltOnServer again; the attempt text shows retryInternet
	/// against a fixed 3.
	/// </summary>
	private void retry(string title, string msg, string buttonName)
	{
		ModalPanel.Instance().Alert(false, title, msg + " Attempt: " + this.retryInternet + " of " + 3, delegate
		{
			this.updateReusltOnServer();
		}, buttonName);
	}

	/// <summary>
	/// Alert whose button runs nextButton, leaving for the main menu; the current retryInternet
	/// value is appended to the message.
	/// </summary>
	private void errorPopUp(string title, string msg, string buttonName)
	{
		ModalPanel.Instance().Alert(false, title, msg + this.retryInternet, delegate
		{
			this.nextButton();
		}, buttonName);
	}

	/// <summary>
	/// Behaves like errorPopUp and is used when the tournament has already ended.
	/// </summary>
	private void finishedTournamentPopUp(string title, string msg, string buttonName)
	{
		ModalPanel.Instance().Alert(false, title, msg + this.retryInternet, delegate
		{
			this.nextButton();
		}, buttonName);
	}

	/// <summary>
	/// Swaps the next button for the loading icon, so the next button is unavailable while saving;
	/// hideLoadingIcon reverses both.
	/// </summary>
	private void showLoading(string msg)
	{
		this.nextButtonGO.SetActive(false);
		this.loadingIcon.SetActive(true);
		this.loadingText.text = msg;
	}

	private void hideLoadingIcon()
	{
		this.loadingIcon.SetActive(false);
		this.nextButtonGO.SetActive(true);
	}

	/// <summary>
	/// Only multiplayer matches post here. An expired tournament is finished on the server instead
	/// of posting the score; otherwise the user and AI stats go to the leaderboard. A
	/// "storage_failed" error repeats the post silently while retryLeaderBoard lasts, and other
	/// errors prompt a retry while retryErrorRPC_FinishTournament lasts.
	/// </summary>
	private void postOnServer()
	{
		if (Match.mmd.isMultiplayerMatch)
		{
			// Clears the keys that record a started multiplayer match once its result is being
			// posted.
			PlayerPrefs.DeleteKey("MultiplayerMatchStarted.matchId");
			PlayerPrefs.DeleteKey("MultiplayerMatchStarted.tournamentId");
			// ends_at is scaled by 1000 into the units of the client's ServerTime; zero or less
			// time remaining means the tournament has expired.
			if (Match.mmd.mpTournament.ends_at * 1000L - NkSessionMgr.mgr._client.ServerTime <= 0L)
			{
				Debug.Log("tournament is expired");
				GameRPCs.instance.RPC_FinishTournament(NkSessionMgr.mgr._client, Match.mmd.mpTournament.tournament_id, delegate(MpTournament mptournament)
				{
					ReturningFromGameScene.instance.mpTournamentConfig = mptournament;
					this.hideLoadingIcon();
					this.finishedTournamentPopUp("Update", "Your challenge has ended. Current match score will not be considered in leaderboard.", "EXIT");
				}, delegate(INError err)
				{
					Debug.Log("RPC_FinishTournament postOnServer() : RPC_FinishTournament : error" + err.Message);
					if (err.Message == "storage_failed" && this.retryLeaderBoard > 0)
					{
						this.retryLeaderBoard--;
						this.postOnServer();
						Debug.Log("RPC_FinishTournament postOnServer() : RPC_FinishTournament : error : retry");
					}
					else
					{
						if (this.retryErrorRPC_FinishTournament > 0)
						{
							this.retry("Network Error", "Unable to communicate with server. Retry to connect.", "RETRY");
						}
						else
						{
							this.hideLoadingIcon();
							this.errorPopUp("Network Error", "Sorry, we are unable to communicate with server. Exit to continue.", "EXIT");
						}
						// Decremented after the choice, so starting from 2 the retry prompt
						// appears twice before the exit popup on the third failure.
						this.retryErrorRPC_FinishTournament--;
						Debug.Log("RPC_FinishTournament postOnServer() : RPC_FinishTournament : error : maxRetryExhausted");
					}
				});
				return;
			}
			// Posts the stats and status built by calculateMultiplayerData, so that method must
			// run first, as it does in showMatchSummary2.
			GameRPCs.instance.RPC_PostToLeaderboard(NkSessionMgr.mgr._client, new PostToLeaderboard
			{
				ai = this.mpAiData,
				match_id = Match.mmd.mpMatch.match_id,
				status = this.mpStatus,
				tournament_id = Match.mmd.mpTournament.tournament_id,
				user = this.mpUserData
			}, delegate(MpTournament mptournament)
			{
				// The server's returned tournament replaces the config handed back to the menu.
				this.hideLoadingIcon();
				ReturningFromGameScene.instance.mpTournamentConfig = mptournament;
			}, delegate(INError err)
			{
				Debug.Log("RPC_PostToLeaderboard postOnServer() : RPC_PostToLeaderboard : error " + err.Message);
				if (err.Message == "storage_failed" && this.retryLeaderBoard > 0)
				{
					this.retryLeaderBoard--;
					this.postOnServer();
					Debug.Log("RPC_PostToLeaderboard postOnServer() : RPC_PostToLeaderboard : error : retry");
				}
				else
				{
					if (this.retryErrorRPC_FinishTournament > 0)
					{
						this.retry("Network Error", "Unable to communicate with server. Retry to connect.", "RETRY");
					}
					else
					{
						this.hideLoadingIcon();
						this.errorPopUp("Network Error", "Sorry, we are unable to communicate with server. Exit to continue.", "EXIT");
					}
					this.retryErrorRPC_FinishTournament--;
					Debug.Log("RPC_PostToLeaderboard postOnServer() : RPC_PostToLeaderboard : error : maxRetryExhausted");
				}
			});
		}
	}

	/// <summary>
	/// Fills the user and AI stat records from each team's first batting and bowling innings, then
	/// writes a short status into mpStatus.
	/// </summary>
	private void calculateMultiplayerData(Team yourteam, Team oppoTeam)
	{
		this.mpUserData = new User();
		this.mpAiData = new Ai();
		OverManagement overManager = yourteam.battingInnings1.overManager;
		OverManagement overManager2 = yourteam.bowlingInnings1.overManager;
		OverManagement overManager3 = oppoTeam.battingInnings1.overManager;
		OverManagement overManager4 = oppoTeam.bowlingInnings1.overManager;
		this.mpUserData.balls_delivered = overManager2.TotalBallsBowled;
		this.mpUserData.no_of_100s = yourteam.getNoOf100s();
		this.mpUserData.no_of_4s = overManager.Fours;
		this.mpUserData.no_of_50s = yourteam.getNoOf50s();
		this.mpUserData.no_of_6s = overManager.Sixes;
		// The user's wickets taken equal the opponent's wickets fallen, and the reverse holds for
		// the AI below.
		this.mpUserData.no_of_wkts = oppoTeam.battingInnings1.wicketsFallen;
		this.mpUserData.runs_scored = overManager.totalRuns;
		this.mpUserData.user_id = Match.mmd.mpMatch.user_id;
		this.mpAiData.balls_delivered = overManager4.TotalBallsBowled;
		this.mpAiData.no_of_100s = oppoTeam.getNoOf100s();
		this.mpAiData.no_of_4s = overManager3.Fours;
		this.mpAiData.no_of_50s = oppoTeam.getNoOf50s();
		this.mpAiData.no_of_6s = overManager3.Sixes;
		this.mpAiData.no_of_wkts = yourteam.battingInnings1.wicketsFallen;
		this.mpAiData.runs_scored = overManager3.totalRuns;
		this.mpAiData.user_id = Match.mmd.mpMatch.ai_id;
		// FULLGAME uses the same run-or-wicket rule as showMatchSummary2. Other modes always word
		// a win in wickets and a loss in runs, prefixed with the profile's team name.
		if (Match.mmd.gameMode.mode == Mode.FULLGAME)
		{
			if (this.isTie)
			{
				this.mpStatus = "THE MATCH WAS A TIE ";
				return;
			}
			if (this.isWin)
			{
				int num = this.yourScore - this.oppScore;
				if (this.userBatedFirst)
				{
					this.mpStatus = "WON BY " + num + ((num == 1) ? " RUN" : " RUNS");
					return;
				}
				this.mpStatus = "WON BY " + (10 - Match.mmd.yourTeam.battingInnings1.wicketsFallen) + " WKTS";
				return;
			}
			else
			{
				int num2 = this.oppScore - this.yourScore;
				if (this.userBatedFirst)
				{
					this.mpStatus = "LOST BY " + (10 - Match.mmd.opponentTeam.battingInnings1.wicketsFallen) + " WKTS";
					return;
				}
				this.mpStatus = "LOST BY " + num2 + ((num2 == 1) ? " RUN" : " RUNS");
				return;
			}
		}
		else
		{
			if (this.isTie)
			{
				this.mpStatus = "THE MATCH WAS A TIE ";
				return;
			}
			if (this.isWin)
			{
				this.mpStatus = NkSessionMgr.mgr.profile.team_name.ToUpper() + " WON BY " + (10 - Match.mmd.yourTeam.battingInnings1.wicketsFallen) + " WKTS";
				return;
			}
			int num3 = this.oppScore - this.yourScore;
			this.mpStatus = NkSessionMgr.mgr.profile.team_name.ToUpper() + " LOST BY " + num3 + ((num3 == 1) ? " RUN" : " RUNS");
			return;
		}
	}

	/// <summary>
	/// Shows the fetching screen and, when online without a session, restores one;
	/// completeChallenge then runs from the success callback. With a session already present, or
	/// offline, it goes straight to completeChallenge.
	/// </summary>
	private void mimemexUpdateResultOnServer(Innings inning)
	{
		float time = 0f;
		bool _doAttemptConnect = false;
		this.mpResultScreen.gameObject.SetActive(true);
		this.mpResultScreen.show("FETCHING...", false);
		if (Application.internetReachability != NetworkReachability.NotReachable && NkSessionMgr.mgr._session == null)
		{
			Debug.Log("RestorSessionAndConnectElseLoginOrRegister()  =====Match summary ");
			NkSessionMgr.mgr._session = null;
			// The loop runs inside this call, so time grows by the same Time.deltaTime on each
			// pass until it reaches 7 or a callback sets it. _doAttemptConnect makes sure
			// RestoreSessionAndConnect is started only once.
			while (NkSessionMgr.mgr._session == null && time < 7f)
			{
				time += Time.deltaTime;
				if (!_doAttemptConnect)
				{
					NkSessionMgr.mgr.RestoreSessionAndConnect(delegate
					{
						NkSessionMgr.mgr._reconnectCount = 0U;
						this.completeChallenge(inning);
						// Setting time to 7 ends the wait loop if the callback runs while the loop
						// is still going.
						time = 7f;
					}, delegate
					{
						// With no internet retries left, the wait is ended at once.
						if (this.retryInternet == 0)
						{
							time = 7f;
						}
						this.mpResultScreen.show("SERVER ERROR...", true);
						Debug.Log("Reconnect() :: _session == null ");
					});
					_doAttemptConnect = true;
				}
			}
			return;
		}
		this.completeChallenge(inning);
	}

    /// <summary>
    /// Builds the challenge result from the user's first batting innings and posts it while the
    /// challenge has not expired. On success it shows the server's challenge on the result screen,
    /// clears the received-challenge key, refreshes the wallet and sends analytics.
    /// </summary>
    private void completeChallenge(Innings inning)
    {
        this.mpResultScreen.gameObject.SetActive(true);
        this.mpResultScreen.show("FETCHING...", false);
        OverManagement overManager = Match.mmd.yourTeam.battingInnings1.overManager;
        OverManagement overManager2 = new OverManagement();
        int totalRuns = overManager.totalRuns + overManager2.totalRuns;
        int balls = overManager.TotalBallsBowled + overManager2.TotalBallsBowled;
        // The receiver's user id and match id are used here; sendChallenge uses the sender's.
        string opponentId = Match.mmd.mimemexChallengeData.c_receiver.user_id;
        int no_of_4s = overManager.Fours + overManager2.Fours;
        int no_of_6s = overManager.Sixes + overManager2.Sixes;
        int no_of_50s = inning.battingTeam.getNoOf50s();
        int no_of_100s = inning.battingTeam.getNoOf100s();
        int wkts = inning.wicketsFallen;
        string state = "played";
        string challengeId = Match.mmd.mimemexChallengeData.challenge_id;
        string matchId = Match.mmd.mimemexChallengeData.c_receiver.challenge_match.match_id;
        CompleteChallengeRequest request = new CompleteChallengeRequest(totalRuns, balls, opponentId, no_of_4s, no_of_6s, no_of_50s, no_of_100s, wkts, state, challengeId, matchId);
        // expired_at is scaled by 1000 into the units of serverTimeEpoc. A positive remainder lets
        // the post go ahead; otherwise SERVER ERROR is shown without posting.
        long num3 = Match.mmd.mimemexChallengeData.expired_at * 1000L - ServerTime.instance.serverTimeEpoc;
        Action<MpChallenge> successCallback = delegate(MpChallenge mpchallengeData)
        {
            this.mpResultScreen.show(mpchallengeData, true);
            PlayerPrefs.DeleteKey("MultiplayerChallenge_Received.challengeId");
            MPWallet.instance.fetchMPWallet();
            string matchResult = this.isTie ? "Tie" : (this.isWin ? "Win" : "Lose");
            Adscalls.instance.TDMultiplayer_Receiver_End(matchResult, Match.mmd.mimemexChallengeData.c_config.no_of_overs.ToString(), Match.mmd.yourTeam, Match.mmd.mimemexChallengeData.c_config.challenge_fee);
            Adscalls.instance.TDFirst_Multiplayer_Receiver_End(matchResult, Match.mmd.mimemexChallengeData.c_config.no_of_overs.ToString(), Match.mmd.yourTeam, Match.mmd.mimemexChallengeData.c_config.challenge_fee);
        };
        if (num3 > 0L)
        {
            GameRPCs.instance.RPC_CompleteChallenge(NkSessionMgr.mgr._client, request, successCallback, delegate(INError error)
            {
                Debug.Log("err");
                // Only storage failures and timeouts offer a retry. Each retry goes back through
                // mimemexUpdateResultOnServer, so the session is checked again, and retries stop
                // after three.
                if (error.Message.Contains("storage_failed"))
                {
                    ModalPanel.Instance().Choice("Unable to post challenge result \n Check internet connection and try again", "Network error", delegate
                    {
                        if (this.completeChallenge_retryCount < 3)
                        {
                            this.completeChallenge_retryCount++;
                            this.mimemexUpdateResultOnServer(inning);
                            this.retryInternet--;
                        }
                    }, delegate
                    {
                    }, "Retry", "Cancel");
                }
                else
                {
                    this.mpResultScreen.show("SERVER ERROR...", true);
                }
            }, delegate()
            {
                Debug.Log("timedout");
                ModalPanel.Instance().Choice("Unable to post challenge result \n Check internet connection and try again", "Network error", delegate
                {
                    if (this.completeChallenge_retryCount < 3)
                    {
                        this.completeChallenge_retryCount++;
                        this.mimemexUpdateResultOnServer(inning);
                        this.retryInternet--;
                    }
                }, delegate
                {
                }, "Retry", "Cancel");
            });
        }
        else
        {
            this.mpResultScreen.show("SERVER ERROR...", true);
        }
    }


    /// <summary>
    /// Posts the same stats as completeChallenge but addressed to the challenge sender; on success
    /// it clears both stored challenge keys, and errors are ignored.
    /// </summary>
    private void sendChallenge(Innings inning)
    {
        OverManagement overManager = Match.mmd.yourTeam.battingInnings1.overManager;
        OverManagement overManager2 = new OverManagement();
        int totalRuns = overManager.totalRuns + overManager2.totalRuns;
        int balls = overManager.TotalBallsBowled + overManager2.TotalBallsBowled;
        string opponentId = Match.mmd.mimemexChallengeData.c_sender.user_id;
        int no_of_4s = overManager.Fours + overManager2.Fours;
        int no_of_6s = overManager.Sixes + overManager2.Sixes;
        int no_of_50s = inning.battingTeam.getNoOf50s();
        int no_of_100s = inning.battingTeam.getNoOf100s();
        int wkts = inning.wicketsFallen;
        string state = "played";
        string challengeId = Match.mmd.mimemexChallengeData.challenge_id;
        string matchId = Match.mmd.mimemexChallengeData.c_sender.challenge_match.match_id;
        SendChallengeRequest request = new SendChallengeRequest(totalRuns, balls, opponentId, no_of_4s, no_of_6s, no_of_50s, no_of_100s, wkts, state, challengeId, matchId);
        GameRPCs.instance.RPC_SendChallenge(NkSessionMgr.mgr._client, request, delegate (MpChallenge mpchallengeData)
        {
            PlayerPrefs.DeleteKey("MultiplayerChallenge_Received.challengeId");
            PlayerPrefs.DeleteKey("MultiplayerChallenge_Draft.challengeId");
        }, delegate (INError error)
        {
        }, null);
    }

	/// <summary>
	/// Waits 0.3 seconds, polls every 0.2 seconds until the replay stops playing, then waits 0.3
	/// more. After a loss or tie it shows a bottom game-over ad when SwitchKill allows it; a win
	/// only waits a further 0.4 seconds.
	/// </summary>
	public IEnumerator sendDelayedCalls()
	{
		// Captured up front, so the ad choice follows the result at the moment the coroutine
		// started.
		bool adsAreavailable = this.isWin;
		yield return new WaitForSeconds(0.3f);
		while (RecordManager.Instance.isPlaying)
		{
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(0.3f);
		if (adsAreavailable)
		{
			yield return new WaitForSeconds(0.4f);
		}
		else if (SwitchKill.IsNcAdsAvailable)
		{
			NeocortexData.Neocortex.onGameoverG(NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
		}
		yield break;
	}

	/// <summary>
	/// Tears down the game-scene objects and loads the main menu. Afterwards GameManager.gm and
	/// BallInformationHolder.ballInfo are null, so calculateForEvents and anything else that reads
	/// them must not run later.
	/// </summary>
	public void hideMatchSummary()
	{
		PlayerGOholder.pp.StoptheCoroutines();
		UnityEngine.Object.DestroyImmediate(GameManager.gm.gameObject);
		GameManager.gm = null;
		UnityEngine.Object.Destroy(BallInformationHolder.ballInfo.gameObject);
		UnityEngine.Object.DestroyImmediate(BallInformationHolder.ballInfo.gameObject);
		BallInformationHolder.ballInfo = null;
		RecordManager.Instance.isRecording = false;
		RecordManager.Instance.isPlaying = false;
		Time.timeScale = 0.9f;
		if (TournamentManager.instance != null && TournamentManager.instance.isTournamentModeActive)
		{
			TournamentManager.instance.isMenuBtnClickedGS = true;
		}
		ScreenManager.sm.LoadGameScene("MainMenu");
		PauseMenu.pm.gameIsExitingToMenu = true;
		LoadingScreenMessage.calledFromGamescene = true;
	}

	/// <summary>
	/// Leaves for the menu first, then sends the post-match analytics. Unless ads were removed or
	/// the tutorial is running, it then requests a video ad for the match-summary placement.
	/// </summary>
	public void nextButton()
	{
		this.hideMatchSummary();
		if (Match.mmd.isMultiplayerMatch)
		{
			ReturningFromGameScene.instance.mpIsReturningFromGameScene = true;
		}
		if (PlayerPrefs.GetInt("First_Post_Match_Screen", 1) == 1)
		{
			Adscalls.instance.TDFirst_Post_Match_Screen("Menu_Button", "No");
			PlayerPrefs.SetInt("First_Post_Match_Screen", 0);
		}
		Adscalls.instance.TDPost_Match_Screen("Menu_Button", "No");
		// A stored "true" for removeads skips the ad request entirely.
		if (PlayerPrefs.GetString("removeads") == "true")
		{
			return;
		}
		if (!TutorialManager.IsFTUEActive)
		{
			BeltarixSDKML.instance.vidoePlace = "normal";
			BeltarixSDKML.instance.adLocation = "matchSummary";
			BeltarixSDKML.instance.adType = "video";
			BeltarixSDKML.instance.ShowVideoAds();
		}
	}

	/// <summary>
	/// Posts a share message chosen in the same tie, win, loss order used elsewhere, naming the
	/// opponent and, on a win, the user's team.
	/// </summary>
	public void FBShareOnTimelineButton()
	{
		if (isTie)
		{
			MyFBConsole.mFB.sharedFromString = "MatchSummary";
			MyFBConsole.mFB.postOnWall("Epic Cricket - Big League Game", string.Format("It's tie! Just played the most exciting match against {0}", Match.mmd.opponentTeam.fullName.ToUpper()));
		}
		else if (isWin)
		{
			MyFBConsole.mFB.sharedFromString = "MatchSummary";
			MyFBConsole.mFB.postOnWall("Epic Cricket - Big League Game", string.Format("Common {0}! I just thrashed {1} in a nail biting match", Match.mmd.yourTeam.fullName.ToUpper(), Match.mmd.opponentTeam.fullName.ToUpper()));
		}
		else
		{
			MyFBConsole.mFB.sharedFromString = "MatchSummary";
			MyFBConsole.mFB.postOnWall("Epic Cricket - Big League Game", string.Format("Oh no! I just narrowly lost a thriller match to {0}", Match.mmd.opponentTeam.fullName.ToUpper()));
		}
	}

	/// <summary>
	/// Plays the click sound and warns when offline. It starts a Facebook login with three read
	/// permissions only when the SDK is initialized; otherwise nothing further happens.
	/// </summary>
	public void FBLoginButton()
	{
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			ModalPanel.Instance().Alert("You don't have internet connection.", delegate
			{
				SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
			}, "OKAY");
		}
		else if (FB.IsInitialized)
		{
			FB.LogInWithReadPermissions(new List<string>
			{
				"public_profile",
				"email",
				"user_friends"
			}, new FacebookDelegate<ILoginResult>(this.LoginCallback));
		}
	}

	/// <summary>
	/// Ignores logins that did not succeed. IsFirstFBLogin counts successful logins, and coins are
	/// awarded only while the stored count is 0.
	/// </summary>
	public void LoginCallback(IResult result)
	{
		if (!FB.IsLoggedIn)
		{
			return;
		}
		int loginCount = PlayerPrefs.GetInt("IsFirstFBLogin", 0);
		if (loginCount == 0)
		{
			CoinManagement.instance.addCoins(MyFBConsole.mFB.coinsToAwardOnFirstLogin);
			NotificationMessage.nm.ComeAndShow(string.Format("You Just Earned {0} Coins by Logging in through FaceBook", MyFBConsole.mFB.coinsToAwardOnFirstLogin));
		}
		loginCount++;
		PlayerPrefs.SetInt("IsFirstFBLogin", loginCount);
	}

	/// <summary>
	/// Copies batting and shot counts from the user's first batting innings into the stat fields.
	/// TEST adds the second batting innings; other modes add a new OverManagement. It reads
	/// GameManager.gm and BallInformationHolder.ballInfo, so it has to run before hideMatchSummary
	/// clears them.
	/// </summary>
	private void calculateForEvents()
	{
		OverManagement overManager = Match.mmd.yourTeam.battingInnings1.overManager;
		OverManagement overManager2;
		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			overManager2 = Match.mmd.yourTeam.battingInnings2.overManager;
		}
		else
		{
			overManager2 = new OverManagement();
		}
		this.totalOvers = Match.mmd.noOfOvers;
		// Legal balls left in the current over; with 4 countable deliveries bowled, this is 2.
		this.balls = 6 - overManager.currentOver.getCountableDeliveries();
		// Overs still available; with 20 overs in the match and 12 in the list, this is 8.
		this.remOvers = Match.mmd.noOfOvers - overManager.overs.Count;
		this.ballsToComplete = overManager.TotalBallsBowled + overManager2.TotalBallsBowled;
		this.noOfSix = overManager.Sixes + overManager2.Sixes;
		this.noOfFour = overManager.Fours + overManager2.Fours;
		this.noOfThree = overManager.Triples + overManager2.Triples;
		this.noOfTwo = overManager.Doubles + overManager2.Doubles;
		this.noOfOne = overManager.Singles + overManager2.Singles;
		this.nobStraffingWasUsed = overManager.NOB_strafeingWasUsed + overManager2.NOB_strafeingWasUsed;
		this.nobUsedForPowerBar = overManager.NOB_usedForPowerBar + overManager2.NOB_usedForPowerBar;
		this.countForDefensiveShot = overManager.countForDefensiveShots + overManager2.countForDefensiveShots;
		this.countForGroundShot = overManager.countForGroundShots + overManager2.countForGroundShots;
		this.countForLoftedShot = overManager.countForLoftedShots + overManager2.countForLoftedShots;
		this.ballerWhoDismissed = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.fullName;
		// The last ball's out type, or "NOT_OUT" when that ball was not a dismissal.
		this.dismissalMode = ((BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.NOT_OUT) ? "NOT_OUT" : BallInformationHolder.ballInfo.ballchar.outType.ToString());
		this.totalRuns = (overManager.totalRuns + overManager2.totalRuns).ToString();
		this.difficulty = Match.mmd.gameMode.difficulty;
		this.seriesLiveEvent = LiveSeriesData.instance.selectedSeriesName;
		this.matchLiveEvent = LiveSeriesData.instance.selectedMatchName;
		// Seconds elapsed since the match start time kept by GameManager.
		this.matchTime = (DateTime.Now - GameManager.gm.matchTime).TotalSeconds.ToString();
		// Which side of currentInnings counts as the player's team depends only on userBatsFirst.
		if (Match.mmd.userBatsFirst)
		{
			this.playerTeam = Match.mmd.currentInnings.battingTeam.fullName;
			this.aiTeam = Match.mmd.currentInnings.bowlingTeam.fullName;
			return;
		}
		this.playerTeam = Match.mmd.currentInnings.bowlingTeam.fullName;
		this.aiTeam = Match.mmd.currentInnings.battingTeam.fullName;
	}

	/// <summary>
	/// Sends the bowling-tutorial end event once per install, through its first-launch key. The
	/// tutorial-end and result-screen events go out on every call, all with the current stat
	/// fields.
	/// </summary>
	private void tutorialCompleteEvent()
	{
		if (PlayerPrefs.GetInt("FirstLaunchCheckFor_Bowl_Tutorial_End", 1) == 1)
		{
			Adscalls.instance.TDFirst_Tutorial("Bowl_Tutorial_End", this.ballsToComplete.ToString(), this.noOfSix.ToString(), this.noOfFour.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString());
			PlayerPrefs.SetInt("FirstLaunchCheckFor_Bowl_Tutorial_End", 0);
		}
		Adscalls.instance.TDFirst_Tutorial("Tutorial_End", this.ballsToComplete.ToString(), this.noOfSix.ToString(), this.noOfFour.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString());
		Adscalls.instance.TDFirst_Tutorial("Tutorial_Result_Screen", this.ballsToComplete.ToString(), this.noOfSix.ToString(), this.noOfFour.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString());
	}

	/// <summary>
	/// Updates the current tournament match by result. A tie just deactivates it; a win completes
	/// it, unlocks the next match and, on the last match, marks the tournament won; a loss resets
	/// the tournament if this match was active and not completed.
	/// </summary>
	private void saveTournamentProgress()
	{
		if (isTie)
		{
			TournamentManager.instance.currentTournamentConfig.tournamentMatches[TournamentManager.instance.currentTournamentConfig.currentMatchIndex].isMatchActive = false;
			TournamentManager.instance.saveCurrentTournamentConfig();
			return;
		}
		if (isWin)
		{
			if (TournamentManager.instance.currentTournamentConfig.tournamentMatches[TournamentManager.instance.currentTournamentConfig.currentMatchIndex].isMatchActive)
			{
				TournamentManager.instance.currentTournamentConfig.tournamentMatches[TournamentManager.instance.currentTournamentConfig.currentMatchIndex].isMatchCompleted = true;
				// The next match is unlocked only when one exists; for example, index 2 of 4
				// unlocks index 3.
				if (TournamentManager.instance.currentTournamentConfig.currentMatchIndex < TournamentManager.instance.currentTournamentConfig.tournamentMatches.Count - 1)
				{
					TournamentManager.instance.currentTournamentConfig.tournamentMatches[TournamentManager.instance.currentTournamentConfig.currentMatchIndex + 1].isMatchUnlocked = true;
				}
				TournamentManager.instance.currentTournamentConfig.tournamentMatches[TournamentManager.instance.currentTournamentConfig.currentMatchIndex].isMatchActive = false;
			}
			// Winning at the final index ends the tournament as won.
			if (TournamentManager.instance.currentTournamentConfig.currentMatchIndex == TournamentManager.instance.currentTournamentConfig.tournamentMatches.Count - 1)
			{
				TournamentManager.instance.currentTournamentConfig.isTournamentActive = false;
				TournamentManager.instance.currentTournamentConfig.isTournamentWon = true;
				TournamentManager.instance.tournamentWonInLastMatch = true;
			}
			TournamentManager.instance.saveCurrentTournamentConfig();
			if (this.isWin && TournamentManager.instance.currentTournamentConfig.isTournamentWon)
			{
				PlayServicesScript.instance.unlockAchievement("ACHIEVEMENT_ID_TOURNAMENT_WIN");
			}
			return;
		}
		if (TournamentManager.instance.currentTournamentConfig.tournamentMatches[TournamentManager.instance.currentTournamentConfig.currentMatchIndex].isMatchActive && !TournamentManager.instance.currentTournamentConfig.tournamentMatches[TournamentManager.instance.currentTournamentConfig.currentMatchIndex].isMatchCompleted)
		{
			TournamentManager.instance.resetCurrentTournamentConfig();
		}
		this.tWinLoseStatus = "Lose";
	}

	/// <summary>
	/// Called when an innings ends; only the deciding innings can end the match, which is index 1
	/// in FULLGAME and index 2 or later in TEST. It shows the summary when the target is reached,
	/// ten wickets fall or the overs list exceeds the match overs, and it always returns false.
	/// </summary>
	public bool checkGameOverAnShow(Innings endInnings)
	{
		if (Match.mmd.gameMode.mode == Mode.FULLGAME && endInnings.inningIndex != 1)
		{
			return false;
		}
		if (Match.mmd.gameMode.mode == Mode.TEST && endInnings.inningIndex < 2)
		{
			return false;
		}
		// In the tutorial, the innings is cut after the third ball of over 1 and the
		// tutorial-complete panel is shown; the match-end check below still runs.
		if (Prefences.p.IsFTUE && endInnings.overManager.currentOver.overNo == 1 && endInnings.overManager.currentOver.balls.Count == 3)
		{
			endInnings.isComplete = true;
			this.showTutorialComplete();
		}
		// For example, with a target of 121, reaching 121 runs ends the match; showMatchSummary
		// runs before isComplete is set.
		if (endInnings.overManager.totalRuns >= Match.mmd.target || endInnings.wicketsFallen >= 10 || endInnings.overManager.overs.Count > Match.mmd.noOfOvers)
		{
			this.showMatchSummary();
			endInnings.isComplete = true;
		}
		return false;
	}

	/// <summary>
	/// Hides the summary panel, shows the tutorial-complete panel and clears both tutorial flags
	/// before sending the tutorial events. calculateForEvents is not called here, so the events
	/// carry whatever the stat fields last held.
	/// </summary>
	public void showTutorialComplete()
	{
		this.screenPanel.SetActive(false);
		this.tutorialComplete.SetActive(true);
		Prefences.p.IsFTUE = false;
		Prefences.p.FTUEStartedFromSettings = false;
		this.tutorialCompleteEvent();
	}

    /// <summary>
    /// Posts the live-match result; when the server replies with an amount, shows it on the reward
    /// panel and sends the win analytics with that amount. The six-second timer starts when the
    /// request is sent, so a reply that arrives later leaves the panel up until hideRewardPanel
    /// closes it.
    /// </summary>
    private IEnumerator showLiveModeReward()
    {
        GameRPCs.instance.RPC_PostLiveMatchResult(NkSessionMgr.mgr._client, SaveMode.currentMatchKey, Match.mmd.noOfOvers, Match.mmd.difficulty, GameMode.modeToString(Match.mmd.gameMode.mode), delegate (string amount)
        {
            this.liveModeRewardPanel.SetActive(true);
            this.liveModeRewardAmountText.text = amount + " COINS";
            Adscalls.instance.TDLive_Event_Match_End("Win", amount, this.totalRuns, this.difficulty, this.ballsToComplete.ToString(), this.noOfFour.ToString(), this.noOfSix.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString(), this.playerTeam, this.aiTeam, this.totalOvers.ToString(), this.seriesLiveEvent, this.matchLiveEvent, this.matchTime, Prefences.p.hasAdvanceBattingControls(), this.nobStraffingWasUsed, this.nobUsedForPowerBar, this.countForLoftedShot, this.countForGroundShot, this.countForDefensiveShot, Match.mmd.gameMode.mode.ToString());
            if (PlayerPrefs.GetInt("first_Live_Event_Match_End", 1) == 1)
            {
                Adscalls.instance.FIRST_Live_Event_Match_End("Win", amount, this.totalRuns, this.difficulty, this.ballsToComplete.ToString(), this.noOfFour.ToString(), this.noOfSix.ToString(), this.noOfThree.ToString(), this.noOfTwo.ToString(), this.noOfOne.ToString(), this.playerTeam, this.aiTeam, this.totalOvers.ToString(), this.seriesLiveEvent, this.matchLiveEvent, this.matchTime, Prefences.p.hasAdvanceBattingControls(), this.nobStraffingWasUsed, this.nobUsedForPowerBar, this.countForLoftedShot, this.countForGroundShot, this.countForDefensiveShot, Match.mmd.gameMode.mode.ToString());
                PlayerPrefs.SetInt("first_Live_Event_Match_End", 0);
            }
        }, delegate (INError error)
        {
        });
        yield return new WaitForSeconds(6f);
        if (this.liveModeRewardPanel.activeSelf)
        {
            this.liveModeRewardPanel.SetActive(false);
        }
        yield break;
    }

    /// <summary>
    /// Lets the UI close the reward panel before the timer in showLiveModeReward does.
    /// </summary>
    public void hideRewardPanel()
	{
		this.liveModeRewardPanel.SetActive(false);
	}
}
