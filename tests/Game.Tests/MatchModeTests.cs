using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Nakama;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The match modes set up on the menu (T20, the chase, a live event's teams, a challenge's sender), played from the start.
	public class MatchModeTests : IDisposable
	{
		public MatchModeTests()
		{
			StartTests.NewPlayer();
			Dispose();
		}

		public void Dispose()
		{
			NServer.Reset();
			NakamaManager.instance = new NakamaManager();
		}

		static void Press(string name)
		{
			var b = GameObject.Find(name).GetComponent<Button>();
			EventSystem.current.SetSelectedGameObject(b.gameObject);
			b.onClick.Invoke();
			Engine.Run(3);
		}

		// the screens between the balls skipped, as the match tests do (the innings summary is left to the player)
		internal static void Skip()
		{
			if (InningSummary.instance.screenPanel.activeSelf) return;
			CutSceneManager.csm.resetCutScenesAndManager(true);
			CutSceneManager.csm.scenesAvailableToShow = false;
		}

		// a ball as the delivery and the batting leave it for the umpire (no physics here): a dot ball, runs, or a six
		internal static void Ball(int runs)
		{
			var inn = Match.mmd.currentInnings;
			inn.assignPositions();
			var bc = inn.overManager.getNewBall();
			bc.setBallChar(Vector3.zero, Vector3.forward * 10, BallType.SPIN, 0, 25);
			bc.isStruckByBat = runs > 0;
			if (runs == 6) bc.reachedBoundary = true;
			else bc.runScore = runs;
			BallInformationHolder.ballInfo.ballchar = bc;
			inn.changeState_ballDelivered_BeginState();
			Engine.Run(600, () => inn.inningStates == "beginState_0" || inn.isComplete);
			Skip();
		}

		// a match played out ball by ball (the game auto-plays only a Test), each ball's runs by its number, the screens between the balls
		// skipped and each innings' summary left by its Next (a multiplayer match's stays up), until the match's result shows or the check holds
		internal static void PlayOut(Func<int, int> runs, Func<bool> until = null)
		{
			Innings left = null;
			for (int n = 0, frames = 0; !(until?.Invoke() ?? MatchSummary.ms.screenPanel.activeSelf) && frames++ < 30000;)
			{
				var inn = Match.mmd.currentInnings;
				if (InningSummary.instance.screenPanel.activeSelf && left != inn && Host.Program.Press("nextButton")) left = inn;
				if (inn.isComplete) { Engine.Step(); continue; }
				CutSceneManager.csm.resetCutScenesAndManager(true);
				CutSceneManager.csm.scenesAvailableToShow = false;
				Ball(runs(n++));
			}
		}

		[Fact]
		public void AT20InningsEndsWithItsTwentyOversAndTheSecondBegins()
		{
			MatchTests.Load(false, true, "T20", "Next", "Play");
			var m = Match.mmd;
			PlayOut(n => n % 4, () => m.currentInnings.inningIndex == 1);
			var first = m.allInnings[0];
			int overs = first.overManager.overs.Count(o => o.balls.Count > 0);
			Assert.Equal(20, m.noOfOvers);
			Assert.True(first.isComplete);
			Assert.True(overs == 20 || first.wicketsFallen == 10, overs + " overs");
			Assert.Equal(first.overManager.totalRuns + 1, m.target);
			Assert.Same(first.bowlingTeam, m.currentInnings.battingTeam);
		}

		// the quick match's Mode button: the player chases a made-up first innings (16 to win in 2 overs) and wins at the target or loses when the overs run out
		[Theory]
		[InlineData(6, "IND 18/0(0.3 Overs)", "YOU WON", "YOU HAVE WON THE MATCH BY 10 WICKETS")]
		[InlineData(0, "IND 0/0(2.0 Overs)", "YOU LOST", "LOST THE MATCH BY 15 RUNS")]
		public void AChaseIsPlayedAgainstItsMadeUpInningsAndWonAtItsTargetOrLostWhenTheOversRunOut(int runs, string score, string result, string by)
		{
			MatchTests.Load(false, true, "QuickMatch", "Next", "Mode", "Play");
			Skip();
			var m = Match.mmd;
			Assert.Same(m.yourTeam, m.currentInnings.battingTeam);
			Assert.Equal("15/4", StadiumScoreBoard.allBoards[0].oppScore.text);	// the target's runs on the stadium's board
			while (!MatchSummary.ms.screenPanel.activeSelf && m.currentInnings.overManager.overs.Count <= 2) Ball(runs);
			var ms = MatchSummary.ms;
			Func<int, string> card = i => string.Join(" ", ms.miniScoreCards[i].heading.texts[0].texts.Select(t => t.text.Trim()).Where(t => t != ""));
			Assert.Equal((result, by), (ms.upperMessage.text, ms.matchSummary.text));
			Assert.Equal(("AUS 15/2 (2 Overs)", score), (card(0), card(1)));
			var opp = m.opponentTeam;
			if (runs == 0)	// the made-up innings' man of the match
				Assert.Equal("Man of the Match is " + (m.fakeData.isBowlerMom() ? opp.bowlers[0] : opp.rosterPlayers[0]).info.fullName.ToUpper(), ms.manOfTheMatch.text);
		}

		[Fact]
		public void ALiveEventsMatchIsBetweenItsTwoTeamsEitherOfThemTheUsers()
		{
			var api = new LiveApi.LiveApiServer();
			var hosts = StandInHosts.BaseUrl;
			api.Json["/1.0/Gettime"] = @"{""serverTime"":""10-12-2026 6:00:00 PM""}";
			api.Json["/1.0/Getlivematchdata"] = @"{""serverTime"":""10-12-2026 6:00:00 PM"",""isLiveEventFeatureActive"":""true"",""liveMatchesData"":[{""Number"":1,""Name1"":""PAKISTAN"",""Name2"":""TOUR OF"",""Name3"":""AUSTRALIA"",
				""StartDate"":""08-12-2026 9:00:00 AM"",""EndDate"":""20-12-2026 9:00:00 PM"",""Match"":[{""Number"":1,""Name"":""1ST T20"",""Venue"":""PERTH"",""Team1"":""AUS"",""Team2"":""PAK"",
				""Date"":""10-12-2026 5:00:00 PM"",""StartDate"":""10-12-2026 5:00:00 PM"",""EndDate"":""11-12-2026 5:00:00 PM"",""GameMode"":""T20""}]}]}";
			StandInHosts.BaseUrl = api.BaseUrl;
			try
			{
				Application.LoadLevel(0);
				Engine.Run(3000, () => { Thread.Sleep(1); return Engine.LoadedScene == "MainMenu" && LiveSeriesData.instance.isEventsDataAvailable; });
				StartTests.SkipTutorial();
				foreach (var b in new[] { "LiveEvents", "OpenSeries", "PlayLive" }) Press(b);
				// the event's second team is the opponent; picking it for the player's side moves the opponent to the first
				var teams = TeamSelectionScreen.instance;
				Assert.Equal((0, 1), (teams.yourTeamSelectedID, teams.opponentTeamSelectedID));
				Press("YourTeamDown");
				Press("TeamSelectionScreen/Next");
				Press("GameSettingScreen/Play");
				Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
				Assert.Equal(("PAK", "AUS"), (Match.mmd.yourTeam.teamName, Match.mmd.opponentTeam.teamName));
			}
			finally
			{
				api.Dispose();
				StandInHosts.BaseUrl = hosts;
			}
		}

		// a side of the server's challenge: the user's team and strategy as he saved them, else the n-th eleven of the multiplayer players
		static JObject Side(string id, string name, int eleven)
		{
			var team = AllPlayerData.apd.allMPPlayerInfo.Skip(eleven * 11).Take(11).Select(i => i.keyName).ToArray();
			var saved = NServer.ReadStorage(NakamaManager.Bucket, NakamaManager.Team_Collection, NakamaManager.Team_Strategy_Record, id);
			return new JObject { ["user_id"] = id, ["team_name"] = name, ["team_logo"] = "LOGO 1", ["challenge_match"] = new JObject { ["match_id"] = "m-" + id },
				["strategy"] = saved != null ? JObject.Parse(saved) : new JObject { ["team"] = new JArray(team), ["bowling_order"] = new JArray(team.Skip(6)), ["field_arrangement"] = new JArray(5, 6, 7, 8, 9) } };
		}

		// a challenge the player sends: he plays first (the server's challenge a draft), and his innings is posted as the challenge
		[Fact]
		public void AChallengesSenderWhoWouldBowlFirstBatsAndPostsHisOwnInnings()
		{
			StartTests.ToMainMenu(() => NkSessionMgr.mgr._session != null && MPWallet.instance._fetchMPWallet != null);
			Engine.Run(10);
			string me = NkSessionMgr.mgr.userId;
			NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Wallet_Collection, NakamaManager.Wallet_Record, me, "{\"coins\":500}", StoragePermissionRead.OwnerRead, StoragePermissionWrite.NoWrite);
			NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Bots_Collection, NakamaManager.Bots_Record, null, "{\"bots\":[{\"user_id\":\"bot-1\",\"login_id\":\"login-bot-1\"}]}");
			NServer.RegisterRpc("challenge_config_rpc.get_config", (p, u) => "{\"allowed_overs\":[2,5],\"challenge_fee\":[100,1000],\"waiting_duration\":20,\"winner_reward\":180}");
			NServer.RegisterRpc("challenge_rpc.create_challenge", (p, u) => new JObject { ["challenge_id"] = "c1", ["state"] = "draft", ["c_sender"] = Side(me, "CHENNAI KINGS", 0), ["c_receiver"] = Side("bot-1", "RIVALS", 2),
				["c_config"] = new JObject { ["no_of_overs"] = 2, ["challenge_fee"] = 100, ["winner_reward"] = 180, ["difficulty"] = "EASY", ["maxOvers_per_bowler"] = 1,
					["bowling_seq"] = JObject.Parse("{\"bowlingSessions\":[{\"startIndex\":0,\"endIndex\":4,\"overlimit\":1}]}") } }.ToString());
			var sent = new List<JObject>();
			NServer.RegisterRpc("challenge_rpc.send_challenge", (p, u) => { sent.Add(JObject.Parse(p)); return "{\"challenge_id\":\"c1\",\"state\":\"started\"}"; });

			Press("Multiplayer");	// the first visit: the team named, its players picked and its strategy kept
			var selector = InstantiateMpTeamSelector.instance.InstantiatePrefab();
			selector.teamNameInput.text = "Chennai Kings";
			selector.teamNameInput.onEndEdit.Invoke("Chennai Kings");
			foreach (var b in new[] { "AutoSelect", "ConfirmTeam", "SetStrategy", "PlayChallenge", "FindOpponent" }) Press(b);
			Engine.Run(3000, () => Engine.LoadedScene == "GameSceneG");
			var m = Match.mmd;
			var console = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			try
			{
				Engine.Step();
				MatchTests.Toss(false);	// the sender's choice, were he offered the toss: bowl
				// his auto-selected eleven on the squad and on the batting score card, every row filled, the keeper marked
				Engine.Run(60, () => CutSceneManager.csm.activeCutScene == BatSelectionCutscene.instance);
				var eleven = m.yourTeam.rosterPlayers;
				Assert.Equal(eleven.Select(p => p.info.fullName), PlayerAssign.instance.pal.Select(r => r.palName.text.Split(" (")[0]));
				Assert.Single(PlayerAssign.instance.pal, r => r.palName.text.EndsWith("(W)"));
				Skip();
				Press("Pause");
				Press("showBattingScreCardBtn");
				var rows = BattingScorecard.basc.odiPanel.playerSCItem;
				Assert.Equal(eleven.Select(p => p.info.name), rows.Select(r => r.playerName.text.Split(" (")[0].TrimEnd(' ', '*')));
				Assert.Single(rows, r => r.playerName.text.EndsWith("(W)"));
				Press("returnFromSubScreen");
				Press("resumeBtn");
				Skip();
				while (m.currentInnings.inningIndex == 0 && !m.currentInnings.isComplete) Ball(1);
				Engine.Run(10, () => sent.Count > 0);
			}
			finally { Console.SetOut(console); }
			Assert.DoesNotContain("Exception: ", log.ToString());
			Assert.Same(m.yourTeam, m.allInnings[0].battingTeam);
			Assert.Equal(12, (int)sent.Single()["runs_scored"]);
			Assert.Equal(me, (string)sent[0]["user_id"]);
		}
	}
}
