using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SydaTec;
using Xunit;

namespace Game.Tests
{
	// A match in the game scene, set up on the main menu as a player does, played by the host's auto-play or ball by ball.
	public class MatchTests
	{
		public MatchTests() => StartTests.NewPlayer();

		// from the start, the menu's buttons pressed, to the game scene; without the auto-play, the toss taken with the player's side batting or bowling
		internal static void Load(bool autoPlay, bool bat, params string[] buttons)
		{
			StartTests.ToMainMenu();
			Engine.Run(10);
			foreach (var b in buttons)
			{
				GameObject.Find(b).GetComponent<Button>().onClick.Invoke();
				Engine.Step();
			}
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Engine.Step();
			if (!autoPlay) Toss(bat);
		}

		// a tap on the button shown by that name selects it, as Unity's input does, then runs its listeners
		internal static void Press(string name)
		{
			var b = UnityEngine.Object.FindObjectsOfType<Button>().First(x => x.name == name);
			EventSystem.current.SetSelectedGameObject(b.gameObject);
			b.onClick.Invoke();
		}

		static void Play(bool autoPlay, params string[] buttons)
		{
			Load(autoPlay, true, buttons);
			if (!autoPlay)	// the innings' opening cut scenes (squad, walk-in) wait for the player: skipped
			{
				CutSceneManager.csm.resetCutScenesAndManager(true);
				CutSceneManager.csm.scenesAvailableToShow = false;
			}
		}

		// a new match's coin toss, ended by the winner's choice on its screen, played to the match's first cut scene
		internal static void Toss(bool bat = true)
		{
			var csm = CutSceneManager.csm;
			if (csm.activeCutScene == TossCutScene.instance)
				(bat ? (Action)Toss_Controller.instance.selectBattingBtn : Toss_Controller.instance.selectBowlingBtn)();
			Engine.Run(10, () => GameManager.gm.currentState == GameStates.MatchRunning1 && csm.activeCutScene != null);
		}

		// After a match played out the player reads the innings' summary and the match's, and each Next goes on: the second back to the
		// main menu, where a second match starts and is played to its own result
		[Fact]
		public void TheMatchSummarysNextGoesBackToTheMenuAndASecondMatchIsPlayed()
		{
			Play(false, "QuickMatch", "Next", "Play");
			MatchModeTests.PlayOut(n => 1, () => InningSummary.instance.screenPanel.activeSelf);
			Press("nextButton");
			Assert.False(InningSummary.instance.screenPanel.activeSelf);
			MatchModeTests.PlayOut(n => 0);
			var first = Match.mmd.allInnings[1];
			Press("nextButton");
			Engine.Run(60, () => Engine.LoadedScene == "MainMenu");
			Assert.Equal("MainMenu", Engine.LoadedScene);
			Engine.Run(10);
			foreach (var b in new[] { "QuickMatch", "Next", "Play" }) { Press(b); Engine.Step(); }
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Engine.Step();
			Toss();
			MatchModeTests.PlayOut(n => 1);
			Assert.True(MatchSummary.ms.screenPanel.activeSelf);
			Assert.NotSame(first, Match.mmd.allInnings[1]);
			Assert.True(Match.mmd.allInnings[1].isComplete);
		}

		// A delivery as the bowling, batting and fielding leave it for the umpire (no physics here): the pop-ups he shows; then the next
		// batsman walks in, as the squad screen sends him
		static (BallChar, string) Bowl(string ball)
		{
			var inn = Match.mmd.currentInnings;
			var team = inn.battingTeam;
			inn.assignPositions();	// the fielders take their places before the ball, as beginState does
			var bc = inn.overManager.getNewBall();
			bc.setBallChar(Vector3.zero, Vector3.forward * 10, BallType.SPIN, 0, 25);
			Assert.Equal(ball == "runout", bc.isFreeHit);
			switch (ball)
			{
				case "1": case "2": bc.runScore = ball[0] - '0'; break;
				case "4": bc.reachedBoundary = bc.hasBounced = true; break;
				case "6": bc.reachedBoundary = true; break;
				case "wide": bc.isWideBall = true; break;
				case "noball": bc.isNoBall = true; bc.runScore = 2; break;
				case "runout": bc.runScore = 1; bc.outType = OUT_TYPE.RUNOUT; break;
				case "bowled": bc.outType = OUT_TYPE.BOLD; break;
				case "caught": bc.outType = OUT_TYPE.CATCH; break;
				case "lbw": bc.outType = OUT_TYPE.LBW; bc.isHitByLeg = BallInformationHolder.ballInfo.isOutByLBW = true; break;
			}
			bc.isStruckByBat = bc.runScore > 0 || bc.reachedBoundary || ball == "caught";
			if (bc.isWicket = new[] { "runout", "bowled", "caught", "lbw" }.Contains(ball))
				(ball == "runout" ? team.runner : team.currentBatsman).setOut(bc);
			BallInformationHolder.ballInfo.ballchar = bc;
			inn.changeState_ballDelivered_BeginState();
			var seen = "";
			Engine.Run(600, () =>
			{
				foreach (var p in new[] { "four", "six", "notOut", "noBall", "freeHit", "wide", "outPop" })
					if (((GameObject)typeof(UmpireDecisionPops).GetField(p).GetValue(UmpireDecisionPops.instance)).activeSelf && !seen.Contains(p)) seen = (seen + " " + p).Trim();
				MatchScreenTests.TapScreen(CutSceneManager.csm.activeCutScene == WagonWheelCutScene.instance);
				return inn.inningStates == "beginState_0";
			});
			if (team.currentBatsman.isOut) { team.currentBatsman.playerRole = "unAssigned"; team.assignBatsmanRole(team.getNextAvailableBatsman()); }
			if (team.runner.isOut) { team.runner.playerRole = "unAssigned"; team.assignRunnerRole(team.getNextAvailableBatsman()); }
			return (bc, seen);
		}

		// Each ball as the delivery and fielding leave it for the umpire (no physics here): his decision, the score, the HUD and the stadium board.
		[Fact]
		public void UmpireDecisionsReachTheScoreTheHudAndTheScoreboardAfterEachBall()
		{
			Play(false, "QuickMatch", "Next", "Play");
			var inn = Match.mmd.currentInnings;
			var cases = new (string ball, string score, string board, string pops, string ticker)[] {
				("dot", "0-0 (0.1)", "0-0", "", "LIVE FROM"), ("1", "1-0 (0.2)", "1-0", "", "LIVE FROM"),
				("4", "5-0 (0.3)", "5-0", "four", "BOUNDRIES"), ("6", "11-0 (0.4)", "11-0", "six", "BOUNDRIES"),
				("wide", "12-0 (0.4)", "12-0", "wide", "EXTRAS"), ("noball", "15-0 (0.4)", "15-0", "noBall freeHit", "EXTRAS"),
				("runout", "16-1 (0.5)", "16-1", "outPop", "FOW:  16/1"), ("bowled", "16-2 (1.0)", "16-2", "outPop", "FOW:  16/1  16/2"),
				("caught", "16-3 (1.1)", "16-3", "outPop", "FOW:  16/1  16/2  16/3"), ("lbw", "16-4 (1.2)", "16-4", "outPop", "FOW:  16/1  16/2  16/3  16/4") };
			foreach (var c in cases)
			{
				var (bc, seen) = Bowl(c.ball);
				Assert.Equal(c.pops, seen);
				Assert.Equal(c.score, GameHUD.instance.score.text);
				Assert.Equal(c.board, StadiumScoreBoard.allBoards[0].yourScore.text);
				Assert.Equal(inn.overManager.oversStatusString(), StadiumScoreBoard.allBoards[0].yourOvers.text);
				Assert.Contains(c.ticker, GameHUD.instance.primaryMsg.text + GameHUD.instance.secondryMsg.text);
				Assert.Same(bc, inn.overManager.lastBall);
			}
			Assert.Equal(4, inn.wicketsFallen);
			Assert.Equal(new[] { "RUNOUT", "BOLD", "CATCH", "LBW" }, inn.overManager.fowDeliveries.Select(b => b.outType.ToString()));
		}

		[Fact]
		public void AMatchSavedMidInningsResumesAfterARestartWithTheSameScore()
		{
			Play(false, "QuickMatch", "Next", "Play");
			foreach (var b in new[] { "4", "1", "bowled", "6", "wide", "2" }) Bowl(b);
			Func<string> state = () => { var inn = Match.mmd.currentInnings; return $"{inn.inningIndex} {inn.overManager.totalRuns}/{inn.wicketsFallen} ({inn.overManager.oversStatusString()}) "
				+ $"{string.Join(" ", inn.overManager.currentOver.balls.Select(b => b.ballStatus()))} {inn.battingTeam.currentBatsman.info.name} {inn.battingTeam.currentBatsman.runsScored} "
				+ $"{inn.battingTeam.runner.info.name} {inn.battingTeam.runner.runsScored} {inn.bowlingTeam.currentBowler.info.name} {GameHUD.instance.score.text}"; };
			var saved = state();
			int runs = Match.mmd.currentInnings.overManager.totalRuns;

			Engine.Reset();
			Host.Scenes.Register();
			Play(false, "QuickMatch", "yesButton");

			Assert.True(SaveMode.instance.isUserPlayingSaveMode);
			Assert.Equal(saved, state());
			Bowl("4");
			Assert.Equal(runs + 4, Match.mmd.currentInnings.overManager.totalRuns);
		}

		// A Test auto-played as a player asks for it (the pause menu's auto-play, the rest of the day for a rewarded video, ready by the
		// test's own call): the game's simulation plays each day, its own check shows stumps on the day's summary, and the fifth day's end
		// (or a result) ends the match, each innings' balls adding up to its score
		[Fact]
		public void ATestMatchAutoPlaysDayByDayWithItsSummariesToItsResult()
		{
			UnityEngine.Random.InitState(1);	// a match whose played balls end after their runs (a throw back takes no time here)
			Load(true, true, "Test", "Next", "Play");
			var m = Match.mmd;
			var summaries = new System.Collections.Generic.List<string>();
			NAZARASDK.Mediation.alwaysReady = true;
			try
			{
				Assert.True(Host.Program.AutoPlay(6000, () =>
				{
					var d = InningSummary.dayStatusInstance;
					if (d.screenPanel.activeSelf && !summaries.Contains(d.breakTypeText.text))
					{
						summaries.Add(d.breakTypeText.text);
						// stumps after each 90 overs of the match, the next day opening with its first session
						Assert.Equal(90 * summaries.Count, m.allInnings.Where(i => i != null).Sum(i => i.overManager.overs.Count) - 1);
						Assert.Equal((summaries.Count + 1, 1), (DaySystem.getDayInt(), DaySystem.getSessionInt()));
						Assert.EndsWith("DAY " + summaries.Count + " / SESSION 3 ", d.subText.text);
					}
					return MatchSummary.ms.screenPanel.activeSelf;
				}));
			}
			finally { NAZARASDK.Mediation.alwaysReady = false; }
			Assert.InRange(summaries.Count, 2, 4);
			Assert.Equal(Enumerable.Range(1, summaries.Count).Select(n => "STUMPS DAY " + n), summaries);
			Assert.True(DaySystem.isDayOver(5) || m.currentInnings.inningIndex >= 2);
			Assert.All(m.allInnings.Where(i => i != null), i => Assert.Equal(i.overManager.totalRuns, i.overManager.overs.SelectMany(o => o.balls).Sum(b => b.getScore())));
		}

		// With no video ready the auto-play screen tells the player so; his side bowls an over and he quits at its end. The Test is resumed at
		// the next start with its fielders in their places, he picks for the next over the bowler whom the game's order names for the one
		// after, and, a video ready, it auto-plays on to its result with no exception on the way
		[Fact]
		public void ATestResumedAtAnOversEndAutoPlaysToItsResult()
		{
			Load(false, false, "Test", "Next", "Play");
			Assert.False(Host.Program.AutoPlay(3000));
			Assert.Equal("Sorry, no video ad available.\nPlease try again later", ModalPanel.Instance().questionText.text);
			Press("yesButton");	// its OK: back on the pause menu
			Press("resumeBtn");
			MatchModeTests.Skip();
			for (int k = 0; k < 6; k++) MatchModeTests.Ball(1);
			Press("Pause");
			Press("saveAndQuitBtn");
			Engine.Run(300, () => Engine.LoadedScene == "MainMenu");

			Engine.Reset();
			Host.Scenes.Register();
			var console = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			NAZARASDK.Mediation.alwaysReady = true;
			try
			{
				Load(true, false, "Test", "yesButton");
				Assert.True(SaveMode.instance.isUserPlayingSaveMode);
				var inn = Match.mmd.currentInnings;
				Assert.Equal((2, 0), (inn.overManager.currentOver.overNo, inn.overManager.currentOver.balls.Count));
				Host.Program.AutoPlay(300, () => CutSceneManager.csm.activeCutScene == BowlerSelectionCutScene.instance);	// its score cards' Next
				Assert.True(Host.Program.Press(inn.bowlingTeam.bowlers[Match.mmd.gameMode.bowlingSequence.getBowlerIndex(3)].info.name));
				Press("Next");
				Assert.True(Host.Program.AutoPlay(6000));
			}
			finally
			{
				Console.SetOut(console);
				NAZARASDK.Mediation.alwaysReady = false;
			}
			Assert.DoesNotContain("Exception: ", log.ToString());
		}
	}
}
