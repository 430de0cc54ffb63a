using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GooglePlayGames;
using Nakama;
using Prime31;
using semusi;
using SydaTec;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The store, coins, offer wall, analytics, Play Games and the ads' kill switch from the start, pressing what the player presses.
	public class StoreTests : IDisposable
	{
		readonly string hosts = StandInHosts.BaseUrl;
		HttpListener server;

		public StoreTests()
		{
			StartTests.NewPlayer();
			NAZARASDK.Analytics.events.Clear();
			appICE.events.Clear();
		}

		public void Dispose()
		{
			StandInHosts.BaseUrl = hosts;
			NAZARASDK.Offerwall.offerCoins = 0;
			NAZARASDK.Mediation.adReady = NAZARASDK.Mediation.videoAvailable = false;
			server?.Close();
		}

		// the game's hosts played by a server on this machine: the kill switch and the remote flags answer theirs, any other path "ok"
		void Serve(string killSwitch, string flags = "{\"killProControls\":\"false\"}")
		{
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			StandInHosts.BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
			free.Stop();
			server = new HttpListener();
			server.Prefixes.Add(StandInHosts.BaseUrl);
			server.Start();
			Task.Run(() =>
			{
				while (server.IsListening)
					try
					{
						var c = server.GetContext();
						c.Response.Close(Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath.EndsWith("PaymentInfo") ? killSwitch : c.Request.Url.AbsolutePath.EndsWith("Killprocontrols") ? flags : "ok"), false);
					}
					catch (Exception) { }
			});
		}

		// the start, with the frames given time for the web answers
		static void Open(int frames = 300)
		{
			Application.LoadLevel(0);
			for (int i = 0; i < frames && Engine.LoadedScene != "MainMenu"; i++) { Engine.Step(); Thread.Sleep(5); }
			Engine.Run(10);
			StartTests.SkipTutorial();
		}

		static void Press(string button)
		{
			GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
			Engine.Run(5);
		}

		[Fact]
		public void ACoinPackAndNoAdsAreBoughtOnlyWithThePaidAnswerAndAnalyticsHearOfIt()
		{
			Open();
			// the game's server credits the first pack's coins to the wallet
			NServer.RegisterRpc("wallet_rpc.add_purchase", (p, u) => "{\"coins\":" + (p.Contains("rcbepic.coin4\"") ? 1000 : -1) + "}");
			Press("Store");
			Press("CoinsTab");
			Press("Buy");
			Press("NoAds");
			Assert.False(PlayerPrefs.HasKey("User.Wallet"));
			Assert.NotEqual("true", PlayerPrefs.GetString("removeads"));
			var visit = NAZARASDK.Analytics.events.Last(e => e.Key == "Store_IAP_Visit").Value;
			Assert.Equal(("yes", "no"), (visit["visited"], visit["purchased"]));

			GoogleIAB.payNextPurchase();
			Press("Buy");
			GoogleIAB.payNextPurchase();
			Press("NoAds");
			Assert.Equal(1000, MPWallet.instance._fetchMPWallet.walletAmount);
			Assert.Equal("1000", GameObject.Find("StoreScreen/CoinPacks/Wallet").GetComponent<Text>().text);
			Assert.Equal("true", PlayerPrefs.GetString("removeads"));
			Assert.Equal("removead", NAZARASDK.Analytics.events.Single(e => e.Key == "Store_IAP_Completed").Value["product_type"]);
			Assert.Equal("inapp", appICE.events.Single(e => e.Key == "Store_Buy_Remove_Ads").Value["purchase_type"]);
		}

		[Fact]
		public void TheOfflineCoinsGetTheDailyBonusOnceADay()
		{
			Open();
			Press("Store");
			Assert.Equal("350", InventoryManagement.instance.coinsText.text);
			foreach (var (lastAward, coins) in new[] { (0, 350), (-1, 400) })
			{
				PlayerPrefs.SetString("coinsLastAwardedDate", DateTime.Now.AddDays(lastAward).Ticks.ToString());
				Application.LoadLevel("MainMenu");
				Engine.Run(10);
				Press("Store");
				Assert.Equal(coins.ToString(), InventoryManagement.instance.coinsText.text);
			}
		}

		// signed out of Facebook, the free coins offer only its sign-in, which answers no account and so counts no log-in
		[Fact]
		public void FreeCoinsAreOfferedInTheStoreAndSignedOutOnlyFacebooksSignInIsOpen()
		{
			Open();
			Press("Store");
			Press("GetFreeCoins");
			var free = FreeCoinsPanel.instance;
			Assert.True(free.gameObject.activeInHierarchy);
			Assert.Equal((true, false, false), (free.fbLoginBtn.GetComponent<Button>().interactable, free.fbInviteBtn.GetComponent<Button>().interactable, free.fbShareBtn.GetComponent<Button>().interactable));
			Press("FBLogin");
			Assert.False(PlayerPrefs.HasKey("IsFirstFBLogin"));
			Press("FreeCoinsBack");
			Assert.False(free.gameObject.activeSelf);
		}

		[Fact]
		public void TheOfferWallShowsOnlyWithAnOfferAndItsCoinsReachTheWallet()
		{
			Open();
			Assert.Null(GameObject.Find("OfferWall"));

			NAZARASDK.Offerwall.offerCoins = 200;
			NServer.RegisterRpc("wallet_rpc.adjust_wallet", (p, u) => "{\"coins\":" + (p.Contains("\"amount\":200") ? 200 : -1) + "}");
			Application.LoadLevel("MainMenu");
			Engine.Run(10);
			Press("OfferWall");
			Assert.Equal(200, MPWallet.instance._fetchMPWallet.walletAmount);
			Assert.False(NAZARASDK.Offerwall.isOfferAvailable());
		}

		[Fact]
		public void SignedOutOfPlayGamesThePanelOffersSignInAndTheLeaderboardsWaitForIt()
		{
			Open();
			var user = (PlayGamesLocalUser)Social.localUser;
			int asked = user.signInRequests;
			Assert.NotNull(GameObject.Find("SignIn"));
			Assert.Null(GameObject.Find("SignOut"));

			Press("Leaderboard");
			Press("Achievements");
			Assert.Equal(asked + 2, user.signInRequests);
			Assert.Null(PlayGamesPlatform.Instance.shownUI);
			Assert.NotNull(GameObject.Find("SignIn"));
		}

		// the kill switch picks the ad path; the remote flag kills the power bar controls the player chose, offline as last answered
		[Theory]
		[InlineData(null, false, true)]
		[InlineData("show", false, false)]
		[InlineData("block", true, true)]
		public void TheKillSwitchAndRemoteFlagAnswersPickTheAdPathAndControls(string answer, bool neocortex, bool killPro)
		{
			PlayerPrefs.SetInt("KillProControls", 1);
			PlayerPrefs.SetInt("hasNormalBattingControls2", 0);
			if (answer != null)
				Serve(answer, "{\"killProControls\":\"" + killPro.ToString().ToLower() + "\"}");
			Open(neocortex ? 100 : 300);
			Assert.Equal(killPro, ServerApi.KillProControls);
			Assert.Equal(!killPro, Prefences.p.hasAdvanceBattingControls());

			Assert.Equal(neocortex, SwitchKill.IsNcAdsAvailable);
			Assert.Equal(neocortex, SwitchKill.instance.NCadsEventHandler.activeSelf);
			Assert.Equal(!neocortex, SwitchKill.instance.NSDK.activeSelf);
		}

		[Fact]
		public void InAMatchAVideoOrInterstitialRunsOnlyWhenATestsAdIsReadyAndPaysItsReward()
		{
			Open();
			PlayerPrefs.SetInt("helicopter", 0);
			foreach (var b in new[] { "QuickMatch", "Next", "Play" }) Press(b);
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Engine.Step();
			// the toss lost (this seed), the opponent sends the user to bowl: a video lets him bat
			UnityEngine.Random.InitState(2);
			Press("Heads");
			Engine.Run(400, () => Toss_Controller.instance.tossLostScreen.activeSelf);
			Assert.False(Match.mmd.userBatsFirst);
			NAZARASDK.Mediation.videoAvailable = true;
			Press("videoAdButtonForBat");
			Assert.True(Match.mmd.userBatsFirst);
			MatchTests.Toss();
			CutSceneManager.csm.resetCutScenesAndManager(true);
			CutSceneManager.csm.scenesAvailableToShow = false;

			// no special shot left: no video, the code's alert; a video pays one, which is played at once
			var modal = ModalPanel.Instance();
			Press("HelicopterShot");
			Assert.Equal("No Reward Videos Available to show.", modal.questionText.text);
			Press("yesButton");
			NAZARASDK.Mediation.videoAvailable = true;
			Press("HelicopterShot");
			Press("yesButton");
			Assert.Equal((1, "You Succesfully Got 1 Helicopter Shot."), (InventoryData.instance.helicopters, modal.questionText.text));
			Press("yesButton");
			Assert.Equal(0, InventoryData.instance.helicopters);
			Assert.Same(ShotSelector.ss.helicopterShot, BatsmanInputProcessor.bip.specialShot);

			// the pause menu's interstitial, shown only when one is ready
			Press("Pause");
			NAZARASDK.Mediation.adReady = true;
			Press("Pause");
			Assert.False(NAZARASDK.Mediation.adReady);
			var ads = NAZARASDK.Analytics.events.Where(e => e.Key == "Ads_Request").Select(e => e.Value["ad_location"] + " " + e.Value["ad_available"]);
			Assert.Equal(new[] { "battingToss yes", "Pause yes" }, ads);
		}

		[Fact]
		public void OnlineTheMenuAndMatchEventsReachAnalyticsWithTheirProperties()
		{
			Serve("show");
			Open();
			foreach (var b in new[] { "QuickMatch", "Next", "Play" }) Press(b);
			MatchTests.Toss();
			MatchModeTests.PlayOut(n => 1);
			var m = Match.mmd;
			foreach (var events in new[] { NAZARASDK.Analytics.events, appICE.events })
			{
				Assert.Equal("Quick_match", events.Last(e => e.Key == "Homescreen").Value["action"]);
				var start = events.Single(e => e.Key == "Match_start").Value;
				Assert.Equal((m.yourTeam.fullName, m.opponentTeam.fullName, "2"), (start["Player_Team"], start["AI_Team"], start["Overs"]));
				var end = events.Single(e => e.Key == "Match_End").Value;
				Assert.Equal((m.yourTeam.battingInnings1.overManager.totalRuns.ToString(), "2", MatchSummary.ms.upperMessage.text),
					(end["runs"], end["total_Overs"], new[] { "MATCH TIE", "YOU WON", "YOU LOST" }[Array.IndexOf(new[] { "Tie", "Win", "Lose" }, end["action"])]));
			}
		}
	}
}
