using System;
using System.Collections.Generic;
using System.Linq;
using Nakama;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The multiplayer screens from the main menu, pressing what the user presses; a test's RPC handler plays the server's part.
	public class MpScreenTests : IDisposable
	{
		public MpScreenTests()
		{
			StartTests.NewPlayer();
			Dispose();
		}

		// a server that is up and empty; the client as a new process holds it: no record version read, no board cached
		public void Dispose()
		{
			NServer.Reset();
			NakamaManager.instance = new NakamaManager();
			DataStorage.leaderboardDirty.Clear();
		}

		static void StartGame()
		{
			Engine.Reset();
			Host.Scenes.Register();
			StartTests.ToMainMenu(() => NkSessionMgr.mgr._session != null && MPWallet.instance._fetchMPWallet != null);
			Engine.Run(10);
		}

		// a registered player whose wallet the server holds, at the start of the game
		static void StartGame(long coins)
		{
			StartGame();
			Wallet(coins);
			StartGame();
		}

		static void Press(string name) => Press(GameObject.Find(name).GetComponent<Button>());

		// a click selects the button, as Unity's input does, then runs its listeners
		static void Press(Button b)
		{
			EventSystem.current.SetSelectedGameObject(b.gameObject);
			b.onClick.Invoke();
			Engine.Run(3);
		}

		static T[] Items<T>(ReOrderableList l) where T : Component =>
			Enumerable.Range(0, l.verticalLayoutTransform.childCount).Select(i => l.verticalLayoutTransform.GetChild(i).GetComponentInChildren<T>()).ToArray();

		// the first visit: the team's name, its logo picked from those listed (or the default), its players, then its strategy saved
		static void CreateTeam(string name, string logo = null)
		{
			Press("Multiplayer");
			var selector = InstantiateMpTeamSelector.instance.InstantiatePrefab();
			Assert.True(selector.gameObject.activeInHierarchy);
			selector.teamNameInput.text = name;
			selector.teamNameInput.onEndEdit.Invoke(name);
			if (logo != null)
			{
				Press("EditLogo");
				var rows = InstantiateLogoSelector.instance.logoSelector_Instance.logoTable.texts;
				Assert.Equal(Enumerable.Range(1, 6).Select(i => "LOGO " + i), rows.Select(r => r.texts[0].text));
				Press(rows.First(r => r.texts[0].text == logo).GetComponent<Button>());
			}
			Press("AutoSelect");
			Press("ConfirmTeam");
			Assert.False(selector.gameObject.activeSelf);
			Assert.True(TeamStrategyScreen.instance.gameObject.activeInHierarchy);
			Press("SetStrategy");
		}

		[Fact]
		public void TheDashboardOpensAndAFirstVisitNamesTheTeamAndSavesItsPlayersAndLogo()
		{
			StartGame(500);
			CreateTeam("Mumbai Strikers", "LOGO 3");

			var dash = LoadMPDashBoardScreen.instance;
			Assert.True(dash.gameObject.activeInHierarchy);
			Assert.Equal("Mumbai Strikers", NkSessionMgr.mgr.profile.team_name);
			Assert.Equal("LOGO 3", NkSessionMgr.mgr.profile.team_logo);
			Assert.Equal("Mumbai Strikers", dash.mpUserTeamText.text);
			Assert.Equal("500", dash.walletText.text);
			Strategy saved = null;
			DataStorage.fetchTeamAndStrategy(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, s => saved = s, e => { });
			Engine.Step();
			Assert.Equal(11, saved.team.Count);
			Assert.True(saved.bowling_order.Count >= 5);
		}

		[Fact]
		public void BattingAndBowlingOrdersAndFieldPlansAreEditedSavedAndShownAfterARestart()
		{
			StartGame(500);
			CreateTeam("Delhi Darts");
			Press(LoadMPDashBoardScreen.instance.strategyBtn);
			var rol = TeamStrategyScreen.instance.orderedData;
			var batsmen = Items<ROLBatsmanItem>(rol.ROLBatsman).Select(b => b.playerInfo.keyName).ToList();
			var bowlers = Items<ROLBowlerItem>(rol.ROLBowler).Select(b => b.playerInfo.keyName).ToList();
			Assert.Equal(11, batsmen.Count);

			// drag the opener onto the third batsman's slot, and the last bowler onto the first's
			foreach (var (l, from, to) in new[] { (rol.ROLBatsman, 0, 2), (rol.ROLBowler, bowlers.Count - 1, 0) })
			{
				var a = l.verticalLayoutTransform.GetChild(from).GetComponent<ROLDragHandler>();
				a.OnBeginDrag(null);
				l.verticalLayoutTransform.GetChild(to).GetComponent<ROLDragHandler>().OnPointerEnter(null);
				a.OnEndDrag(null);
			}
			// the second bowler's field plan: open the radar, pick plan 9
			Press(rol.ROLBowler.verticalLayoutTransform.GetChild(1).Find("Info/FieldPlan").GetComponent<Button>());
			Assert.Equal(1f, FieldViewMainMenu.instance.radarRootCanvasG.alpha);
			Press("Plan 9");
			Press("SetStrategy");

			StartGame();
			Press("Multiplayer");
			Press(LoadMPDashBoardScreen.instance.strategyBtn);
			rol = TeamStrategyScreen.instance.orderedData;
			batsmen.Insert(3, batsmen[0]);
			batsmen.RemoveAt(0);
			bowlers.Insert(0, bowlers[bowlers.Count - 1]);
			bowlers.RemoveAt(bowlers.Count - 1);
			Assert.Equal(batsmen, Items<ROLBatsmanItem>(rol.ROLBatsman).Select(b => b.playerInfo.keyName));
			var shown = Items<ROLBowlerItem>(rol.ROLBowler);
			Assert.Equal(bowlers, shown.Select(b => b.playerInfo.keyName));
			Assert.Equal(9, shown[1].fieldPlanIndex);
			Assert.Equal("STANDARD", shown[1].fieldPlan.text);
		}

		// the next run of the game: the server's state read back from its file, the session and the team from it
		[Fact]
		public void ASecondStartRestoresTheSessionAndTheTeamAndStrategySavedOnTheServer()
		{
			StartGame(500);
			CreateTeam("Goa Gladiators");
			var (token, me) = (NkSessionMgr.mgr._session.Token, Me);
			Press(LoadMPDashBoardScreen.instance.strategyBtn);
			var order = Items<ROLBatsmanItem>(TeamStrategyScreen.instance.orderedData.ROLBatsman).Select(b => b.playerInfo.keyName).ToList();

			NServer.Reload();
			PlayerPrefs.Reload();
			StartGame();
			Assert.Equal((token, me), (NkSessionMgr.mgr._session.Token, Me));
			Press("Multiplayer");
			Assert.Equal("Goa Gladiators", LoadMPDashBoardScreen.instance.mpUserTeamText.text);
			Press(LoadMPDashBoardScreen.instance.strategyBtn);
			Assert.Equal(order, Items<ROLBatsmanItem>(TeamStrategyScreen.instance.orderedData.ROLBatsman).Select(b => b.playerInfo.keyName));
		}

		[Fact]
		public void AStrategyRowsPlayerOpensHisStatsDialog()
		{
			StartGame(500);
			CreateTeam("Surat Smashers");
			Press(LoadMPDashBoardScreen.instance.strategyBtn);
			var rol = TeamStrategyScreen.instance.orderedData;
			foreach (var (row, button) in new (Component, string)[] { (Items<ROLBatsmanItem>(rol.ROLBatsman)[2], "BatsmanInfo"), (Items<ROLBowlerItem>(rol.ROLBowler)[0], "BowlerInfo") })
			{
				Press(row.transform.Find(button).GetComponent<Button>());
				var dialog = InstantiatePlayerStatsDialog.instance.playerStatsDialog_Instance;
				Assert.True(dialog.gameObject.activeInHierarchy);
				var p = row is ROLBatsmanItem b ? b.playerInfo : ((ROLBowlerItem)row).playerInfo;
				Assert.Equal("NAME : " + p.name, dialog.basicInfo.texts[0].texts[0].text);
				Press("PlayerStatsClose");
				Assert.False(dialog.gameObject.activeSelf);
			}
		}

		// the rewards module tells that the player won a leaderboard's prize: the reward panel shows, its claim opens the winner's form
		[Fact]
		public void ALeaderboardPrizeWonOpensTheRewardPanelAndItsClaimTheForm()
		{
			StartGame();
			new SydaTec.IsWinnerObserver().onSuccess("{\"Success\":true,\"Data\":[{\"campaignid\":7,\"frequency\":\"Weekly\",\"giftimage\":\"\",\"isclaimed\":false}]}");
			var panel = MpRewardPanelScreen.instance;
			Assert.True(panel.gameObject.activeInHierarchy);
			Press("ClaimReward");
			Assert.Equal((false, true), (panel._congratsPanel.activeSelf, panel._fillFormPanel.activeSelf));
			Assert.Equal("7", PlayerPrefs.GetString("USER_WINNER_CAMPAIGN_ID"));
		}

		static string Me => NkSessionMgr.mgr.userId;

		static JObject Wallet(long? coins = null)
		{
			if (coins != null) NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Wallet_Collection, NakamaManager.Wallet_Record, Me,
				new JObject { ["coins"] = coins }.ToString(), StoragePermissionRead.OwnerRead, StoragePermissionWrite.NoWrite);
			return JObject.Parse(NServer.ReadStorage(NakamaManager.Bucket, NakamaManager.Wallet_Collection, NakamaManager.Wallet_Record, Me));
		}

		static void Bots() => NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Bots_Collection, NakamaManager.Bots_Record, null, "{\"bots\":[{\"user_id\":\"bot-1\",\"login_id\":\"login-bot-1\"}]}");

		static JObject Seq => JObject.Parse("{\"bowlingSessions\":[{\"startIndex\":0,\"endIndex\":4,\"overlimit\":1}]}");

		static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		// eleven of the multiplayer players (the n-th eleven), the last five bowling
		static JObject Squad(int n)
		{
			var team = AllPlayerData.apd.allMPPlayerInfo.Skip(n * 11).Take(11).Select(i => i.keyName).ToArray();
			return new JObject { ["team"] = new JArray(team), ["bowling_order"] = new JArray(team.Skip(6)), ["field_arrangement"] = new JArray(5, 6, 7, 8, 9) };
		}

		static JObject Side(string id, string name, JObject strategy, string result = null, string claim = null) => new JObject
		{
			["user_id"] = id, ["team_name"] = name, ["team_logo"] = "LOGO 1", ["strategy"] = strategy, ["reward"] = 180, ["claim_status"] = claim, ["claim_expires_at"] = Now + 3600,
			["challenge_match"] = new JObject { ["match_id"] = "m-" + id, ["result"] = result },
		};

		static JObject Challenge(string id, string state, JObject sender, JObject receiver, JToken overs = null, JToken fee = null) => new JObject
		{
			["challenge_id"] = id, ["state"] = state, ["expired_at"] = Now + 86400, ["c_sender"] = sender, ["c_receiver"] = receiver,
			["c_config"] = new JObject { ["no_of_overs"] = overs ?? 2, ["challenge_fee"] = fee ?? 100, ["winner_reward"] = 180, ["difficulty"] = "EASY", ["maxOvers_per_bowler"] = 1,
				["bowling_seq"] = Seq },
		};

		// the server's part of a challenge: its settings, a new challenge between the two players named (the fee charged),
		// accepted when its match starts, completed (won above 30 runs) with the result posted
		static void ServeChallenges(List<JObject> created, List<JObject> completed)
		{
			JObject c = null;
			NServer.RegisterRpc("challenge_config_rpc.get_config", (p, u) => "{\"allowed_overs\":[2,5],\"challenge_fee\":[100,1000],\"waiting_duration\":20,\"winner_reward\":180}");
			NServer.RegisterRpc("challenge_rpc.create_challenge", (p, u) =>
			{
				var r = JObject.Parse(p);
				created.Add(r);
				var ids = r["user_ids"].ToObject<string[]>();
				Wallet((long)Wallet()["coins"] - (long)r["challenge_fee"]);
				var mine = JObject.Parse(NServer.ReadStorage(NakamaManager.Bucket, NakamaManager.Team_Collection, NakamaManager.Team_Strategy_Record, u));
				return (c = Challenge("c" + created.Count, "started", Side(ids[0], NkSessionMgr.mgr.profile.team_name, mine), Side(ids[1], "RIVALS", Squad(2)), r["no_of_overs"], r["challenge_fee"])).ToString();
			});
			NServer.RegisterRpc("challenge_rpc.accept_challenge", (p, u) => { c["state"] = "accepted"; return c.ToString(); });
			NServer.RegisterRpc("challenge_rpc.complete_challenge", (p, u) =>
			{
				completed.Add(JObject.Parse(p));
				c["state"] = "completed";
				c["c_receiver"]["challenge_match"]["result"] = (int)completed[0]["runs_scored"] > 30 ? "won" : "lose";
				return c.ToString();
			});
		}

		static void Pick(HorizontalButtonsLayout l, string label) => Press(l.GetComponentsInChildren<Button>().First(b => b.GetComponentInChildren<Text>().text == label));

		[Fact]
		public void AChallengeIsRefusedWhenTheWalletIsShortThenFindsABotOrALeaderboardOpponent()
		{
			StartGame(150);
			CreateTeam("Chennai Kings");
			var created = new List<JObject>();
			var completed = new List<JObject>();
			ServeChallenges(created, completed);
			Bots();
			for (int round = 0; round < 2; round++)
			{
				Press("PlayChallenge");
				var settings = MpMatchSettingsScreen.instance;
				Pick(settings.overLayout, "5");
				Pick(settings.betLayout, "1000");
				Press("FindOpponent");
				Assert.Equal("Sorry, you don't have sufficient coins to place bet in multiplayer challenge", ModalPanel.Instance().questionText.text);
				Assert.Empty(created);
				Pick(settings.betLayout, "100");
				Press("FindOpponent");
				var mm = MpMatchMaking.instance;
				Engine.Run(3000, () => mm.oppName.text != "");

				var ids = created.Single()["user_ids"].ToObject<string[]>();
				Assert.Equal(Me, ids[0]);
				Assert.StartsWith(round == 0 ? "bot-1" : "lb-", ids[1]);
				Assert.Equal(100, (int)created[0]["challenge_fee"]);
				Assert.Equal(5, (int)created[0]["no_of_overs"]);
				Assert.Equal("RIVALS", mm.oppName.text);
				Assert.Equal("180", mm.totalAmount.text);
				Engine.Step();
				Assert.Equal("50", MPWallet.instance._fetchMPWallet.walletValue);
				if (round == 0)
				{
					// the match loads with the overs chosen, is played out, its result posted and shown
					Engine.Run(300, () => Engine.LoadedScene == "GameSceneG");
					Assert.Equal(5, Match.mmd.noOfOvers);
					Assert.Equal("RIVALS", Match.mmd.opponentTeam.fullName);
					Engine.Step();
					MatchTests.Toss();
					MatchModeTests.PlayOut(n => 1, () => completed.Count > 0);
					Engine.Run(3);
					Assert.Equal(Match.mmd.yourTeam.battingInnings1.overManager.totalRuns, (int)completed.Single()["runs_scored"]);
					Assert.Equal((int)completed[0]["runs_scored"] > 30 ? "YOU WON" : "YOU LOSE", MatchSummary.ms.mpResultScreen.winStatus.text);
				}

				// the next start: the player has coins again, and the weekly leaderboard has players to challenge
				created.Clear();
				Wallet(150);
				for (int i = 0; i < 40; i++)
					NServer.WriteLeaderboardRecord("weekly_based_leaderboard", i == 20 ? Me : "lb-" + i, "Team " + i, 1000 - i);
				StartGame();
				Press("Multiplayer");
			}
		}

		[Fact]
		public void TheMailboxListsInboxAndOutboxChallengesAndRejectsClaimsNudgesAndAccepts()
		{
			StartGame(500);
			var me = Side(Me, "Pune Panthers", Squad(0));
			var mail = new[]
			{
				Challenge("in1", "started", Side("u1", "RIVAL A", Squad(1)), me),
				Challenge("in2", "completed", Side("u2", "RIVAL B", Squad(1)), Side(Me, "Pune Panthers", Squad(0), "won", "available")),
				Challenge("in3", "started", Side("u3", "RIVAL C", Squad(1)), me),
				Challenge("out1", "started", me, Side("u4", "RIVAL D", Squad(1))),
				Challenge("out2", "completed", Side(Me, "Pune Panthers", Squad(0), "won", "available"), Side("u5", "RIVAL E", Squad(1), "lose")),
			}.ToDictionary(c => (string)c["challenge_id"]);
			foreach (var c in mail.Values)
				NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Challenge_Collection, (string)c["challenge_id"], null, c.ToString());
			NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Inbox_Collection, NakamaManager.Inbox_Record, Me, "{\"c_list\":[\"in1\",\"in2\",\"in3\"]}");
			NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Outbox_Collection, NakamaManager.Outbox_Record, Me, "{\"c_list\":[\"out1\",\"out2\"]}");
			var calls = new List<string>();
			Func<string, Func<JObject, JObject>, Func<string, string, string>> rpc = (name, act) => (p, u) =>
			{
				var c = mail[(string)JObject.Parse(p)["challenge_id"]];
				calls.Add(name + " " + c["challenge_id"]);
				return act(c).ToString();
			};
			NServer.RegisterRpc("challenge_rpc.reject_challenge", rpc("reject", c => { c["state"] = "rejected"; return c; }));
			NServer.RegisterRpc("challenge_rpc.nudge", rpc("nudge", c => c));
			NServer.RegisterRpc("challenge_rpc.accept_challenge", rpc("accept", c => { c["state"] = "accepted"; return c; }));
			NServer.RegisterRpc("challenge_rpc.claim_reward", rpc("claim", c =>
			{
				var side = (string)c["c_sender"]["user_id"] == Me ? "c_sender" : "c_receiver";
				c[side]["claim_status"] = "claimed";
				Wallet((long)Wallet()["coins"] + 180);
				return c;
			}));

			Press("MyChallenges");
			var box = MPMailBoxScreen.instance;
			Func<string[]> inbox = () => box.inboxItems.Where(r => r.gameObject.activeSelf).Select(r => r.profileNameTxt.text + " " + r.statusTxt.text).ToArray();
			Engine.Run(300, () => inbox().Length == 3);
			Assert.Equal(new[] { "RIVAL A ", "RIVAL B ", "RIVAL C " }, inbox());
			Assert.True(box.inboxItems[1].claimBtn.gameObject.activeSelf);
			Press(box.inboxItems[0].cancelBtn);
			Press(box.inboxItems[1].claimBtn);
			Assert.Equal(new[] { "RIVAL A REJECTED", "RIVAL B CLAIMED", "RIVAL C " }, inbox());
			Assert.Equal("680", MPWallet.instance._fetchMPWallet.walletValue);

			Press("Outbox");
			Engine.Run(300, () => box.outboxItems.Count(r => r.gameObject.activeSelf) == 2);
			var outbox = box.outboxItems.Where(r => r.gameObject.activeSelf).ToArray();
			Assert.Equal(new[] { "RIVAL D", "RIVAL E" }, outbox.Select(r => r.profileNameTxt.text));
			Press(outbox[0].nudgeBtn);
			Press(outbox[0].nudgeBtn);
			Assert.Equal("You can nudge an opponent only once per session", ModalPanel.Instance().questionText.text);
			Press(outbox[1].claimBtn);
			Assert.Equal("CLAIMED", outbox[1].statusTxt.text);
			Assert.Equal("860", MPWallet.instance._fetchMPWallet.walletValue);

			// accepted: the match is played (by the host's auto-play), its result posted and shown
			JObject done = null;
			mail["in3"]["c_sender"]["challenge_match"]["target"] = 30;
			NServer.RegisterRpc("challenge_rpc.complete_challenge", (p, u) =>
			{
				done = JObject.Parse(p);
				var c = mail["in3"];
				c["state"] = "completed";
				c["c_receiver"]["challenge_match"]["result"] = (int)done["runs_scored"] > 30 ? "won" : "lose";
				return c.ToString();
			});
			Press("Inbox");
			Press(box.inboxItems[2].yesBtn);
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Assert.Equal("Pune Panthers", Match.mmd.yourTeam.fullName);
			Assert.Equal("RIVAL C", Match.mmd.opponentTeam.fullName);
			Engine.Step();
			MatchTests.Toss();
			MatchModeTests.PlayOut(n => 1, () => done != null);
			Engine.Run(3);
			Assert.Equal(Match.mmd.yourTeam.battingInnings1.overManager.totalRuns, (int)done["runs_scored"]);
			Assert.Equal((int)done["runs_scored"] > 30 ? "YOU WON" : "YOU LOSE", MatchSummary.ms.mpResultScreen.winStatus.text);
			Assert.Equal(new[] { "reject in1", "claim in2", "nudge out1", "claim out2", "accept in3" }, calls);
		}

		// A received challenge's match is left unplayed (the game closed in it): at the next start the mailbox quits that challenge alone
		[Fact]
		public void AChallengeWhoseMatchWasLeftIsQuitAloneWhenTheMailboxOpensAgain()
		{
			StartGame(500);
			var me = Side(Me, "Pune Panthers", Squad(0));
			var mail = new[] { Challenge("in1", "started", Side("u1", "RIVAL A", Squad(1)), me), Challenge("in2", "started", Side("u2", "RIVAL B", Squad(1)), me) }
				.ToDictionary(c => (string)c["challenge_id"]);
			foreach (var c in mail.Values)
				NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Challenge_Collection, (string)c["challenge_id"], null, c.ToString());
			NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Inbox_Collection, NakamaManager.Inbox_Record, Me, "{\"c_list\":[\"in1\",\"in2\"]}");
			var calls = new List<string>();
			foreach (var (name, state) in new[] { ("accept", "accepted"), ("quit", "forfeited") })
				NServer.RegisterRpc("challenge_rpc." + name + "_challenge", (p, u) =>
				{
					var c = mail[(string)JObject.Parse(p)["challenge_id"]];
					calls.Add(name + " " + c["challenge_id"]);
					c["state"] = state;
					return c.ToString();
				});
			Press("MyChallenges");
			var box = MPMailBoxScreen.instance;
			Engine.Run(300, () => box.inboxItems.Count(r => r.gameObject.activeSelf) == 2);
			Press(box.inboxItems[1].yesBtn);
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Engine.Step();
			MatchTests.Toss();
			Engine.Run(30, () => calls.Count > 0);

			StartGame();
			Press("MyChallenges");
			Engine.Run(300, () => MPMailBoxScreen.instance.inboxItems.Count(r => r.gameObject.activeSelf) == 2);
			Assert.Equal(new[] { "accept in2", "quit in2" }, calls);
		}

		[Fact]
		public void TheDailyWeeklyAndMonthlyLeaderboardsShowTheTopAndThePlayersOwnRank()
		{
			StartGame(500);
			var boards = new[] { NakamaManager.Daily_Based_LB, NakamaManager.Weekly_Based_LB, NakamaManager.Monthly_Based_LB };
			var myRank = new[] { 3, 12, 42 };
			for (int b = 0; b < 3; b++)
				for (int i = 1; i <= 50; i++)
					NServer.WriteLeaderboardRecord(boards[b], i == myRank[b] ? Me : "u" + i, i == myRank[b] ? "ME" : "TEAM " + i, 10000 - i * 100 - b);
			Func<int, JObject> mine = b => new JObject { ["leaderboard_id"] = boards[b], ["owner_id"] = Me, ["handle"] = "ME", ["rank"] = myRank[b], ["score"] = 10000 - myRank[b] * 100 - b };
			NServer.RegisterRpc("leaderboard_rpc.get_rank_all", (p, u) => new JArray(JObject.Parse(p)["leaderboard_ids"].Select(id => mine(Array.IndexOf(boards, (string)id)))).ToString());
			NServer.RegisterRpc("leaderboard_rpc.get_rank", (p, u) => mine(Array.IndexOf(boards, (string)JObject.Parse(p)["leaderboard_id"])).ToString());
			StartGame();
			var button = MainMenuLeaderboardButtonUI.instance;
			Assert.Equal(new[] { "3", "12", "42" }, new[] { button.dailyRankText.text, button.weeklyRankText.text, button.monthlyRankText.text });

			Press("MpLeaderboards");
			var ui = MpLeaderBoardUI.instance;
			for (int b = 0; b < 3; b++)
			{
				if (b > 0) Press(new[] { "Daily", "Weekly", "Monthly" }[b]);
				Engine.Run(5);
				var rows = ui.items.Where(r => r.gameObject.activeSelf).Select(r => r.rankeTxt.text + " " + r.nameTxt.text + " " + r.winningTxt.text).ToArray();
				Assert.Equal(20, rows.Length);
				Assert.Equal("1 TEAM 1 " + (9900 - b), rows[0]);
				Assert.Equal(myRank[b] + " ME " + (10000 - myRank[b] * 100 - b), ui.yourRankItem.rankeTxt.text + " " + ui.yourRankItem.nameTxt.text + " " + ui.yourRankItem.winningTxt.text);
				Assert.Equal(b, ui.tab.index);
			}
		}

		[Fact]
		public void ATournamentRoomIsJoinedItsFixtureListedAndPlayedAndItShowsInMyTournaments()
		{
			StartGame(1000);
			CreateTeam("Kolkata Knights");
			JObject room(string name, int fee) => new JObject { ["name"] = name, ["no_of_user"] = 2, ["entry_fee"] = fee, ["total_pot"] = fee * 18 / 10, ["winning_amount"] = new JArray(fee * 18 / 10, 0),
				["difficulty"] = "EASY", ["mode"] = 0, ["no_of_overs"] = 2, ["over_limit_per_bowler"] = 1, ["bowling_seq"] = Seq, ["waiting_duration"] = 5, ["tournament_duration"] = 3600 };
			NServer.RegisterRpc("tournament_config_rpc.get_config", (p, u) => new JObject { ["tournament_config"] = new JArray(room("Blitz", 100), room("Elite Challenge", 5000)) }.ToString());
			Bots();
			JObject joined = null;
			NServer.RegisterRpc("tournament_rpc.join_tournament", (p, u) =>
			{
				var users = JObject.Parse(p)["user_ids"].ToObject<string[]>();
				Wallet((long)Wallet()["coins"] - 100);
				var mine = JObject.Parse(NServer.ReadStorage(NakamaManager.Bucket, NakamaManager.Team_Collection, NakamaManager.Team_Strategy_Record, u));
				var strategies = new[] { mine, Squad(2) }.Select((st, i) => { st["user_id"] = users[i]; st["team_name"] = i == 0 ? "Kolkata Knights" : "Bot Blasters"; st["team_logo"] = "LOGO 1"; st["is_bot"] = i > 0; return st; });
				joined = new JObject
				{
					["tournament_id"] = "t1", ["start_at"] = Now, ["ends_at"] = Now + 3600, ["config"] = room("Blitz", 100), ["strategy"] = new JArray(strategies),
					["matches"] = new JArray(users.Select((x, i) => new JObject { ["match_id"] = "m" + i, ["user_id"] = x, ["ai_id"] = users[1 - i], ["match_type"] = "normal", ["result"] = "notplayed", ["status"] = "" })),
					["leaderboard"] = new JArray(users.Select(x => new JObject { ["user_id"] = x })),
				};
				NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Tournament_Collection, "t1", null, joined.ToString());
				NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Active_Tournament_Collection, "t1", u, "{}");
				return joined.ToString();
			});
			var posted = new List<JObject>(); // the results of the bots' fixtures, which the game simulates
			NServer.RegisterRpc("tournament_rpc.post_to_leaderboard", (p, u) => { posted.Add(JObject.Parse(p)); return joined.ToString(); });

			Press(LoadMPDashBoardScreen.instance.joinRoomBtn);
			Engine.Step();
			var rooms = MPRoomScrollView.instance.items;
			Assert.Equal(new[] { "BLITZ 180 100 JOIN", "ELITE CHALLENGE 9000 5000 LOCKED" }, rooms.Select(r => string.Join(" ", r.texts.Select(t => t.text))));
			Press(rooms[0].joinRoomBtn);
			Engine.Run(1000, () => MPLeaderBoardScreen.instance != null && MPLeaderBoardScreen.instance.gameObject.activeInHierarchy);
			var fixtures = MPLeaderBoardScreen.instance.allFixturesItems.Where(f => f.activeSelf).Select(f => f.GetComponent<MPFixtureItem>()).ToArray();
			Assert.Equal(new[] { "KOLKATA KNIGHTS BOT BLASTERS True", "BOT BLASTERS KOLKATA KNIGHTS False" }, fixtures.Select(f => f.nameTeam1Text.text + " " + f.nameTeam2Text.text + " " + f.playBtnGO.activeSelf));
			Assert.Equal("900", MPWallet.instance._fetchMPWallet.walletValue);

			Press("TournamentBack");
			Engine.Run(5);
			var mine = MPUserTournamentStatus.instance.mpTournamentItems.Where(t => t.activeSelf).Select(t => t.GetComponent<MPUserTournamentStatusItem>()).ToArray();
			Assert.Equal(new[] { "BLITZ RESUME 1" }, mine.Select(t => t.tNameText.text + " " + t.resumePlayText.text + " " + t.leftMatchesText.text));
			Assert.Equal(new[] { "bot-1 " + Me }, posted.Select(r => r["user"]["user_id"] + " " + r["ai"]["user_id"]));

			Press(mine[0].btn);
			Assert.True(MPLeaderBoardScreen.instance.leaderBoardPanel.activeSelf);
			Press("FixturesTab");
			Press(MPLeaderBoardScreen.instance.allFixturesItems[0].transform.Find("PlayFixture").GetComponent<Button>());
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Assert.Equal("m0", Match.mmd.mpMatch.match_id);
			Assert.Equal("Kolkata Knights", Match.mmd.yourTeam.fullName);
			Assert.Equal("Bot Blasters", Match.mmd.opponentTeam.fullName);
			// played out: the fixture's result reaches the server after the match
			Engine.Step();
			MatchTests.Toss();
			MatchModeTests.PlayOut(n => 1, () => posted.Count == 2);
			var r = posted.Last();
			Assert.Equal("m0 " + Me + " bot-1", r["match_id"] + " " + r["user"]["user_id"] + " " + r["ai"]["user_id"]);
			Assert.Equal(Match.mmd.yourTeam.battingInnings1.overManager.totalRuns, (int)r["user"]["runs_scored"]);
		}

		[Fact]
		public void TheDailyBonusIsCollectedAndTheStatsAndTheMultiplayerStoreShowAndSell()
		{
			// the server's part: today's bonus (collected once), the player's career, the coins of a pack bought
			bool collected = false;
			NServer.RegisterRpc("daily_reward_rpc.check_daily_reward", (p, u) => new JObject { ["is_available"] = !collected, ["reward"] = 50, ["available_at"] = Now + 86400 }.ToString());
			NServer.RegisterRpc("daily_reward_rpc.collect_daily_reward", (p, u) => { collected = true; return Wallet((long)Wallet()["coins"] + (long)JObject.Parse(p)["reward"]).ToString(); });
			NServer.RegisterRpc("wallet_rpc.add_purchase", (p, u) => Wallet((long)Wallet()["coins"] + (p.Contains("coin5") ? 2500 : 0)).ToString());
			StartGame(500);
			NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Users_Stats_Collection, NakamaManager.User_Stats_Record, Me, new JObject { ["stats"] = new JObject
			{
				["games_won"] = 3, ["total_games_played"] = 4, ["tournaments_won"] = 1, ["winning_streak"] = 2, ["total_winnings"] = 540,
				["no_of_4s"] = 12, ["no_of_6s"] = 5, ["no_of_50s"] = 1, ["no_of_100s"] = 0, ["no_of_wkts"] = 7, ["recent_form"] = new JArray("W", "L", "W"),
			} }.ToString());
			CreateTeam("Hyderabad Hawks");
			Engine.Run(30);
			var bonus = DailyBonus.instance;
			Assert.True(bonus.gameObject.activeInHierarchy);
			Assert.Equal("50", bonus.rewardText.text);
			Press("CollectBonus");
			Assert.False(bonus.gameObject.activeSelf);
			Assert.Equal("550", MPWallet.instance._fetchMPWallet.walletValue);
			Assert.True(collected);

			Press(LoadMPDashBoardScreen.instance.userStatsBtn);
			var stats = MPUserStatsUI.instance;
			Func<Text[], string> show = t => string.Join(" ", t.Select(x => x.text));
			Assert.Equal("Hyderabad Hawks 540", show(stats.subTopBarText));
			Assert.Equal("3 75% 1 2", show(stats.midPanelText));
			Assert.Equal("W L W  ", show(stats.recentFormText));
			Assert.Equal("12 5 1 0 7", show(stats.bottomBarText));
			Assert.Equal("550", stats.currentWalletText.text);
			Press("StatsClose");

			Press(LoadMPDashBoardScreen.instance.coinBtn);
			var packs = MPStoreScreen.instance.mpStorePanel.GetComponentsInChildren<IAPStoreItem>();
			Assert.Equal(new[] { "Pouch 1000 COINS", "Bag 2500 COINS", "Chest 6000 COINS" }, packs.Select(x => show(x.texts)));
			Press(packs[1].buyButton);
			Assert.Equal("550", MPWallet.instance._fetchMPWallet.walletValue);
			Prime31.GoogleIAB.payNextPurchase();
			Press(packs[1].buyButton);
			Assert.Equal("3050", MPWallet.instance._fetchMPWallet.walletValue);
			Assert.Equal("3050", StoreScrollView.instance.walletText.text);
		}
	}
}
