using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nakama;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The multiplayer core from the program's start, on the in-process Nakama stand-in; a test's RPC handler plays the server's part.
	public class MultiplayerTests : IDisposable
	{
		public MultiplayerTests()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("game-tests-").FullName);
			NewDevice();
			NServer.Reset();
		}

		public void Dispose() => NServer.Reset(); // the next tests start on a server that is up

		static void NewDevice()
		{
			Environment.SetEnvironmentVariable("GAME_PREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json"));
			PlayerPrefs.Reload();
			Engine.Reset();
			Host.Scenes.Register();
		}

		static NkSessionMgr Start()
		{
			StartTests.ToMainMenu(() => NkSessionMgr.mgr._session != null);
			return NkSessionMgr.mgr;
		}

		[Fact]
		public void LogInRegistersTheDeviceThenRestoresTheSessionTakesTheServersTimeAndShowsAFailure()
		{
			NServer.ClockOffsetMs = -420000; // the server's clock runs 7 minutes behind this machine's
			var first = Start();
			Assert.Equal(first._session.Token, PlayerPrefs.GetString("nk.session"));
			Assert.Equal(first._session.Handle, first.profile.team_name);
			string registered = null;
			new NClient.Builder(NkSessionMgr.ServerKey).Build().Login(NAuthenticateMessage.Device(PlayerPrefs.GetString("nk.id")), s => registered = s.Id, null);
			Assert.Equal(first.userId, registered);

			long t = ServerTime.instance.serverTimeEpoc;
			Assert.InRange(t - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -423000, -417000);
			Engine.Run(90);
			Assert.InRange(ServerTime.instance.serverTimeEpoc - t, 2000, 4000);

			// the next start restores the kept session (a new log-in would answer a new token)
			Engine.Reset();
			var next = Start();
			Assert.Equal(first._session.Token, next._session.Token);
			Assert.Equal(first.userId, next.userId);

			// a new device while the server is down: the splash shows why the log-in failed
			NewDevice();
			NServer.Down = true;
			Application.LoadLevel(0);
			Engine.Run(300, () => UnityEngine.Object.FindObjectOfType<ModalPanel>()?.questionText.text == "Connection Error");
			Assert.True(ModalPanel.Instance().modalPanelObject.activeSelf);
			Assert.Equal("Connection Error", ModalPanel.Instance().questionText.text);
			Assert.Null(NkSessionMgr.mgr._session);
		}

		[Fact]
		public void TheWalletIsShownFromTheCacheThenFetchedCreditedAndDebitedOnTheServer()
		{
			PlayerPrefs.SetString("User.Wallet", "40");
			var mgr = Start();
			Func<string, long> coins = u => (long)JObject.Parse(NServer.ReadStorage(NakamaManager.Bucket, NakamaManager.Wallet_Collection, NakamaManager.Wallet_Record, u))["coins"];
			Func<string, long, string> put = (u, c) =>
			{
				var v = new JObject { ["coins"] = c }.ToString();
				NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Wallet_Collection, NakamaManager.Wallet_Record, u, v, StoragePermissionRead.OwnerRead, StoragePermissionWrite.NoWrite);
				return v;
			};
			NServer.RegisterRpc("wallet_rpc.adjust_wallet", (p, u) => put(u, coins(u) + (long)JObject.Parse(p)["amount"]));
			NServer.RegisterRpc("wallet_rpc.charge_amount", (p, u) => (long)JObject.Parse(p)["amount"] > coins(u) ? throw new Exception("not enough coins") : put(u, coins(u) - (long)JObject.Parse(p)["amount"]));
			put(mgr.userId, 500);
			var hud = UserHudScreen.instance.coinText;
			hud.text = ""; // to see what the fetch shows first

			MPWallet.instance.fetchMPWallet();
			Assert.Equal("40", hud.text);
			Engine.Step();
			Assert.Equal("500", hud.text);
			MPWallet.instance.AdjustWalletValue(100);
			Engine.Step();
			Assert.Equal("600", hud.text);
			MPWallet.instance.WalletTransaction(250);
			Engine.Step();
			MPWallet.instance.WalletTransaction(1000);
			Engine.Step();
			Assert.Equal("350", hud.text);
			Assert.Equal(350, coins(mgr.userId));
			Assert.Equal("350", PlayerPrefs.GetString("User.Wallet"));
		}

		[Fact]
		public void TeamAndStrategyAreStoredAndReadBackThroughDataStorage()
		{
			var mgr = Start();
			INError error = null;
			Strategy read = null;
			foreach (var team in new[] { new List<string> { "p1", "p2", "p3" }, new List<string> { "p4", "p2", "p1" } })
			{
				DataStorage.updateTeamAndStrategy(mgr._client, new List<string> { "p3", "p2" }, team, new List<int> { 2, 0, 1 }, e => error = e);
				Engine.Step();
			}
			DataStorage.fetchTeamAndStrategy(mgr._client, mgr.userId, s => read = s, e => error = e);
			Engine.Step();

			Assert.Null(error);
			Assert.Equal(new[] { "p4", "p2", "p1" }, read.team);
			Assert.Equal(new[] { "p3", "p2" }, read.bowling_order);
			Assert.Equal(new[] { 2, 0, 1 }, read.field_arrangement);
		}

		[Fact]
		public void BotsFillATournamentRoomAndABotsInningsIsPlayedToAScoreByTheSimulatorsRules()
		{
			var mgr = Start();
			var bots = new[] { "bot-a", "bot-b", "bot-c" };
			NServer.WriteStorage(NakamaManager.Bucket, NakamaManager.Bots_Collection, NakamaManager.Bots_Record, null,
				JsonConvert.SerializeObject(new { bots = bots.Select(b => new Bot { user_id = b, login_id = "login-" + b }) }));
			string room = null;
			PostToLeaderboard posted = null;
			NServer.RegisterRpc("tournament_rpc.join_tournament", (p, u) =>
			{
				var users = JObject.Parse(p)["user_ids"].ToObject<string[]>();
				return room = new JObject
				{
					["tournament_id"] = "t1", ["start_at"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
					["config"] = new JObject { ["no_of_user"] = 2, ["no_of_overs"] = 5, ["tournament_duration"] = 3600 },
					["strategy"] = new JArray(users.Select(x => new JObject { ["user_id"] = x, ["is_bot"] = x != u })),
					["matches"] = new JArray(users.Select((x, i) => new JObject { ["match_id"] = "m" + i, ["user_id"] = x, ["ai_id"] = users[1 - i], ["result"] = "notplayed" })),
				}.ToString();
			});
			NServer.RegisterRpc("tournament_rpc.post_to_leaderboard", (p, u) => { posted = JsonConvert.DeserializeObject<PostToLeaderboard>(p); return room; });
			MpTournament joined = null;
			INError error = null;
			var config = new Config { name = "BLITZ", no_of_user = 2, no_of_overs = 5 };
			mgr.SetupMatchmakeListener(config, t => joined = t, e => error = e);
			mgr.DoMatchMakingRequest(config.name, 1, e => error = e);
			Engine.Run(10, () => joined != null);
			Assert.Null(error);
			var bot = joined.strategy.Single(s => s.is_bot).user_id;
			Assert.Contains(bot, bots);

			BotSimulator.refreshTournaments(new List<MpTournament> { joined });
			Engine.Run(10, () => posted != null);
			var runs = posted.user.runs_scored;
			var margin = runs - posted.ai.runs_scored;
			Assert.Equal(bot, posted.user.user_id);
			Assert.Equal(mgr.userId, posted.ai.user_id);
			Assert.InRange(runs, 35, 50);
			Assert.Equal(30, posted.user.balls_delivered);
			Assert.Equal(runs / 16, posted.user.no_of_4s);
			Assert.InRange(Math.Abs(margin), 1 + (int)(runs * 0.05f), 2 + runs * 0.1f);
			Assert.Equal((margin > 0 ? "WON BY " : "LOST BY ") + Math.Abs(margin) + (Math.Abs(margin) == 1 ? " RUN" : " RUNS"), posted.status);
		}
	}
}
