using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// A match in the game scene, set up on the main menu as a player does, played by the host's auto-play or ball by ball.
	public class MatchTests
	{
		public MatchTests()
		{
			Environment.SetEnvironmentVariable("GAME_PREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json"));
			PlayerPrefs.Reload();
			Engine.Reset();
			Host.Scenes.Register();
			Host.Scenes.AutoPlay = false;
		}

		static void Play(bool autoPlay, params string[] buttons)
		{
			Host.Scenes.AutoPlay = autoPlay;
			Application.LoadLevel(0);
			Engine.Run(300, () => Engine.LoadedScene == "MainMenu");
			Engine.Run(10);
			foreach (var b in buttons)
			{
				GameObject.Find(b).GetComponent<Button>().onClick.Invoke();
				Engine.Step();
			}
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Engine.Step();
		}

		[Fact]
		public void AQuickMatchAutoPlaysBallByBallToItsResult()
		{
			Play(true, "QuickMatch", "Next", "Play");
			Engine.Run(100, () => MatchSummary.ms.screenPanel.activeSelf);

			var m = Match.mmd;
			Assert.Equal(2, m.noOfOvers);
			var innings = new[] { m.allInnings[0], m.allInnings[1] };
			foreach (var inn in innings)
			{
				var om = inn.overManager;
				var overs = om.overs.Where(o => o.balls.Count > 0).ToList();
				var balls = overs.SelectMany(o => o.balls).ToList();
				Assert.True(inn.isComplete);
				Assert.NotEmpty(balls);
				Assert.Equal(om.totalRuns, balls.Sum(b => b.getScore()));
				Assert.Equal(om.totalRuns, balls.Last().scoreTillThisDelivery);
				Assert.Equal(inn.wicketsFallen, balls.Count(b => b.isWicket));
				Assert.Equal(balls.Where(b => b.isWicket), om.fowDeliveries);
				Assert.All(om.fowDeliveries, b => Assert.True(b.outPlayer.getData(inn.inningIndex).isOut));
				int extras = overs.Sum(o => o.getExtras());
				Assert.Equal(om.totalRuns - extras, inn.battingTeam.rosterPlayers.Sum(p => p.getData(inn.inningIndex).runsScored));
				// six balls an over, one bowler an over, another each over, none over his limit
				Assert.All(overs.Take(overs.Count - 1), o => Assert.Equal(6, o.getCountableDeliveries()));
				Assert.InRange(overs.Count, 1, m.noOfOvers);
				Assert.All(overs, o => Assert.All(o.balls, b => Assert.Same(o.bowledBy, b.bowler)));
				Assert.All(overs.Skip(1), o => Assert.NotSame(o.previousOver.bowledBy, o.bowledBy));
				Assert.All(overs.GroupBy(o => o.bowledBy), g => Assert.InRange(g.Count(), 1, m.overLimitPerBowler));
				Assert.Contains(inn.bowlingTeam.rosterPlayers, p => p == overs[0].bowledBy);
			}
			Assert.Same(m.yourTeam, innings[0].battingTeam);
			Assert.Same(m.yourTeam, innings[1].bowlingTeam);
			Assert.Equal(innings[0].overManager.totalRuns + 1, m.target);
			int chase = innings[1].overManager.totalRuns;
			Assert.True(chase >= m.target || innings[1].wicketsFallen == 10 || innings[1].overManager.overs.Count > m.noOfOvers);
			Assert.Equal(chase >= m.target ? "YOU LOST" : chase == m.target - 1 ? "MATCH TIE" : "YOU WON", MatchSummary.ms.upperMessage.text);
		}

		// Each ball as the delivery and fielding leave it for the umpire (no physics here): his decision, the score, the HUD and the stadium board.
		[Fact]
		public void UmpireDecisionsReachTheScoreTheHudAndTheScoreboardAfterEachBall()
		{
			Play(false, "QuickMatch", "Next", "Play");
			CutSceneManager.csm.resetCutScenesAndManager(true);
			CutSceneManager.csm.scenesAvailableToShow = false;
			var inn = Match.mmd.currentInnings;
			var team = inn.battingTeam;
			var pops = new[] { "four", "six", "notOut", "noBall", "freeHit", "wide", "outPop" };
			var cases = new (string ball, string score, string board, string pops, string ticker)[] {
				("dot", "0-0 (0.1)", "0-0", "", "LIVE FROM"), ("1", "1-0 (0.2)", "1-0", "", "LIVE FROM"),
				("4", "5-0 (0.3)", "5-0", "four", "BOUNDRIES"), ("6", "11-0 (0.4)", "11-0", "six", "BOUNDRIES"),
				("wide", "12-0 (0.4)", "12-0", "wide", "EXTRAS"), ("noball", "15-0 (0.4)", "15-0", "noBall freeHit", "EXTRAS"),
				("runout", "16-1 (0.5)", "16-1", "outPop", "FOW:  16/1"), ("bowled", "16-2 (1.0)", "16-2", "outPop", "FOW:  16/1  16/2"),
				("caught", "16-3 (1.1)", "16-3", "outPop", "FOW:  16/1  16/2  16/3"), ("lbw", "16-4 (1.2)", "16-4", "outPop", "FOW:  16/1  16/2  16/3  16/4") };
			foreach (var c in cases)
			{
				var bc = inn.overManager.getNewBall();
				bc.setBallChar(Vector3.zero, Vector3.forward * 10, BallType.SPIN, 0, 25);
				Assert.Equal(c.ball == "runout", bc.isFreeHit);
				switch (c.ball)
				{
					case "1": bc.runScore = 1; break;
					case "4": bc.reachedBoundary = bc.hasBounced = true; break;
					case "6": bc.reachedBoundary = true; break;
					case "wide": bc.isWideBall = true; break;
					case "noball": bc.isNoBall = true; bc.runScore = 2; break;
					case "runout": bc.runScore = 1; bc.outType = OUT_TYPE.RUNOUT; break;
					case "bowled": bc.outType = OUT_TYPE.BOLD; break;
					case "caught": bc.outType = OUT_TYPE.CATCH; break;
					case "lbw": bc.outType = OUT_TYPE.LBW; bc.isHitByLeg = BallInformationHolder.ballInfo.isOutByLBW = true; break;
				}
				bc.isStruckByBat = bc.runScore > 0 || bc.reachedBoundary || c.ball == "caught";
				if (bc.isWicket = c.pops == "outPop")
					(c.ball == "runout" ? team.runner : team.currentBatsman).setOut(bc);
				BallInformationHolder.ballInfo.ballchar = bc;
				inn.changeState_ballDelivered_BeginState();
				var seen = "";
				Engine.Run(600, () =>
				{
					foreach (var p in pops)
						if (((GameObject)typeof(UmpireDecisionPops).GetField(p).GetValue(UmpireDecisionPops.instance)).activeSelf && !seen.Contains(p)) seen = (seen + " " + p).Trim();
					return inn.inningStates == "beginState_0";
				});
				Assert.Equal(c.pops, seen);
				Assert.Equal(c.score, GameHUD.instance.score.text);
				Assert.Equal(c.board, StadiumScoreBoard.allBoards[0].yourScore.text);
				Assert.Equal(inn.overManager.oversStatusString(), StadiumScoreBoard.allBoards[0].yourOvers.text);
				Assert.Contains(c.ticker, GameHUD.instance.primaryMsg.text + GameHUD.instance.secondryMsg.text);
				Assert.Same(bc, inn.overManager.lastBall);
				// the next batsman walks in, as the squad screen sends him
				if (team.currentBatsman.isOut) { team.currentBatsman.playerRole = "unAssigned"; team.assignBatsmanRole(team.getNextAvailableBatsman()); }
				if (team.runner.isOut) { team.runner.playerRole = "unAssigned"; team.assignRunnerRole(team.getNextAvailableBatsman()); }
			}
			Assert.Equal(4, inn.wicketsFallen);
			Assert.Equal(new[] { "RUNOUT", "BOLD", "CATCH", "LBW" }, inn.overManager.fowDeliveries.Select(b => b.outType.ToString()));
		}
	}
}