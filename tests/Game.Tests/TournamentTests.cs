using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// Offline tournaments, live events and timers, from the program's start, pressing the buttons that the host's scenes wire.
	public class TournamentTests
	{
		public TournamentTests() => StartTests.NewPlayer();

		static void StartGame()
		{
			Engine.Reset();
			Host.Scenes.Register();
			StartTests.ToMainMenu();
			Engine.Run(10);
		}

		static void Press(Button b)
		{
			b.onClick.Invoke();
			Engine.Step();
		}

		// a click selects the button, as Unity's input does, then runs its listeners
		static void Click(Button b)
		{
			EventSystem.current.SetSelectedGameObject(b.gameObject);
			Press(b);
		}

		static void RunUntil(Func<bool> done) => Engine.Run(3000, () => { Thread.Sleep(1); return done(); });

		static string[] Fixtures() => TournamentMatchSelectionScrollView.instance.gridLayout.GetComponentsInChildren<TournamentMatch>()
			.Select(m => m.matchTeamText.text + " " + m.statusText.text).ToArray();

		[Fact]
		public void ATournamentIsPlayedFixtureByFixtureAndResumedAfterARestart()
		{
			StartGame();
			Press(GameObject.Find("Tournament").GetComponent<Button>());
			var cards = TournamentScrollView.instance.tempTournaments;
			Assert.Equal(new[] { "BLITZ CUP PLAY", "ASIA CUP LOCKED", "WORLD CUP LOCKED" }, cards.Select(c => c.titleText.text + " " + c.statusText.text));
			Press(cards[0].btn);
			var teams = TournamentTeamSelectionScreen.instance;
			Assert.True(teams.gameObject.activeInHierarchy);
			Assert.Equal("INDIA", teams.teamName.text.ToUpper());
			Press(teams.overLayout.GetComponentsInChildren<Button>().First(b => b.GetComponentInChildren<Text>().text == "5"));
			Press(GameObject.Find("TournamentNext").GetComponent<Button>());
			Assert.Equal(new[] { "PAKISTAN PLAY", "AUSTRALIA LOCKED", "ENGLAND LOCKED" }, Fixtures().Take(3));

			// a locked fixture's overlay keeps the tap from its button
			var fixtures = TournamentMatchSelectionScrollView.instance.gridLayout.GetComponentsInChildren<TournamentMatch>();
			Press(fixtures[1].btn);
			Engine.Run(30);
			Assert.Equal("MainMenu", Engine.LoadedScene);
			Press(fixtures[0].btn);
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Assert.Equal("GameSceneG", Engine.LoadedScene);
			Assert.Equal(("IND", "PAK", 5), (Match.mmd.yourTeam.teamName, Match.mmd.opponentTeam.teamName, Match.mmd.noOfOvers));

			// the match won: the match summary's own calls record it and go back to the menu
			TournamentManager.instance.currentTournamentConfig.updateSaveTournamentProgress(false, true);
			TournamentManager.instance.isMenuBtnClickedGS = true;
			ScreenManager.sm.LoadGameScene("MainMenu");
			Engine.Run(300, () => Engine.LoadedScene == "MainMenu");
			Engine.Run(10);
			Assert.Equal(new[] { "PAKISTAN WON", "AUSTRALIA PLAY", "ENGLAND LOCKED" }, Fixtures().Take(3));

			PlayerPrefs.Reload();
			StartGame();
			Press(GameObject.Find("Tournament").GetComponent<Button>());
			var card = TournamentScrollView.instance.tempTournaments[0];
			Assert.Equal("BLITZ CUP RESUME", card.titleText.text + " " + card.statusText.text);
			Assert.Equal(new[] { "PAKISTAN WON", "AUSTRALIA PLAY", "ENGLAND LOCKED" }, Fixtures().Take(3));
		}

		const string Series = @"{""serverTime"":""10-12-2026 6:00:00 PM"",""isLiveEventFeatureActive"":""true"",""liveMatchesData"":[{""Number"":1,""Name1"":""AUSTRALIA"",""Name2"":""TOUR OF"",""Name3"":""INDIA"",
			""StartDate"":""08-12-2026 9:00:00 AM"",""EndDate"":""20-12-2026 9:00:00 PM"",""Match"":[
			{""Number"":1,""Name"":""WARM-UP"",""Venue"":""PUNE"",""Team1"":""IND"",""Team2"":""AUS"",""Date"":""08-12-2026 9:00:00 AM"",""StartDate"":""08-12-2026 9:00:00 AM"",""EndDate"":""09-12-2026 9:00:00 AM"",""GameMode"":""T20""},
			{""Number"":2,""Name"":""2ND T20"",""Venue"":""DELHI"",""Team1"":""IND"",""Team2"":""AUS"",""Date"":""10-12-2026 8:30:00 PM"",""StartDate"":""10-12-2026 8:30:00 PM"",""EndDate"":""12-12-2026 8:30:00 PM"",""GameMode"":""T20""},
			{""Number"":3,""Name"":""1ST T20"",""Venue"":""MUMBAI"",""Team1"":""IND"",""Team2"":""AUS"",""Date"":""10-12-2026 5:00:00 PM"",""StartDate"":""10-12-2026 5:00:00 PM"",""EndDate"":""11-12-2026 5:00:00 PM"",""GameMode"":""T20""}]}]}";

		// each shown match: its name, the button of its state, and its countdown (days, hours, minutes)
		static string[] LiveMatches(Transform list = null) => (list ?? LiveEventsUI.instance.MatchesScrollRect).Cast<Transform>().Where(m => m.gameObject.activeSelf).Select(m =>
		{
			var c = m.GetChild(1);
			return m.GetChild(0).GetChild(2).GetComponent<Text>().text + " " + c.Cast<Transform>().First(b => b.GetComponent<Button>() && b.gameObject.activeSelf).name + " "
				+ c.GetChild(6).GetComponent<Text>().text + string.Concat(c.GetComponentsInChildren<Text>().Where(t => t.name[^1] is '2' or '3').Select(t => t.text));
		}).ToArray();

		[Fact]
		public void LiveMatchesAreListedWithCountdownsFromTheLiveApiAndPlayed()
		{
			var api = new LiveApi.LiveApiServer();
			var hosts = StandInHosts.BaseUrl;
			api.Json["/1.0/Gettime"] = @"{""serverTime"":""10-12-2026 6:00:00 PM""}";
			api.Json["/1.0/Getlivematchdata"] = Series;
			StandInHosts.BaseUrl = api.BaseUrl;
			try
			{
				StartGame();
				RunUntil(() => LiveSeriesData.instance.isEventsDataAvailable);
				Assert.Equal("IND VS AUS", LiveButtonData.instance.matchNameText.text);
				Press(GameObject.Find("LiveEvents").GetComponent<Button>());
				Press(LiveEventsUI.instance.eventSeriesPanel.GetComponentInChildren<LiveModeEventItem>().btn);
				Assert.Equal(new[] { "1ST T20 PlayLive ENDS IN :002300", "2ND T20 Locked UNLOCKS IN :000230" }, LiveMatches());

				// the timer moves the server's clock on a minute a minute; after a pause it asks the server again
				Engine.Run(1800);
				Assert.Equal(new[] { "1ST T20 PlayLive ENDS IN :002259", "2ND T20 Locked UNLOCKS IN :000229" }, LiveMatches());
				api.Json["/1.0/Gettime"] = @"{""serverTime"":""10-12-2026 8:45:00 PM""}";
				Engine.Broadcast("OnApplicationPause", false);
				RunUntil(() => LiveMatches()[1].Contains("PlayLive"));
				Assert.Equal(new[] { "1ST T20 PlayLive ENDS IN :002015", "2ND T20 PlayLive ENDS IN :012345" }, LiveMatches());

				// the server gone, the menu's live button says so
				api.Dispose();
				Engine.Broadcast("OnApplicationPause", false);
				RunUntil(() => !LiveSeriesData.instance.isEventsDataAvailable);
				Assert.Equal("NO LIVE MATCHES", LiveButtonData.instance.matchNameText.text);

				// playing the available match: its teams and format go through the match setup to the game
				Click(LiveEventsUI.instance.MatchesScrollRect.GetChild(0).Find("Countdown/PlayLive").GetComponent<Button>());
				Press(GameObject.Find("TeamSelectionScreen/Next").GetComponent<Button>());
				Press(GameObject.Find("GameSettingScreen/Play").GetComponent<Button>());
				Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
				Assert.Equal("GameSceneG", Engine.LoadedScene);
				Assert.Equal(("IND", "AUS", "T20"), (Match.mmd.yourTeam.teamName, Match.mmd.opponentTeam.teamName, Match.mmd.gameMode.name));
			}
			finally
			{
				api.Dispose();
				StandInHosts.BaseUrl = hosts;
			}
		}

		[Fact]
		public void SpecialLiveMatchesAreListedFromTheLiveApiAndPlayed()
		{
			var api = new LiveApi.LiveApiServer();
			var hosts = StandInHosts.BaseUrl;
			api.Json["/1.0/Specialliveevent"] = @"{""serverTime"":""10-12-2026 6:00:00 PM"",""isSpecialLiveEventFeatureActive"":""true"",""specialLiveMatchesData"":[{""Name1"":""LEGENDS"",""Name2"":""CUP"",""Name3"":""2026"",
				""StartDate"":""08-12-2026 9:00:00 AM"",""EndDate"":""20-12-2026 9:00:00 PM"",""liveMatch"":[
				{""Name"":""OPENER"",""Team1"":""IND"",""Team2"":""PAK"",""Date"":""08-12-2026 9:00:00 AM"",""StartDate"":""08-12-2026 9:00:00 AM"",""EndDate"":""09-12-2026 9:00:00 AM"",""GameMode"":""T20""},
				{""Name"":""FINAL"",""Team1"":""IND"",""Team2"":""ENG"",""Date"":""11-12-2026 8:30:00 PM"",""StartDate"":""11-12-2026 8:30:00 PM"",""EndDate"":""12-12-2026 8:30:00 PM"",""GameMode"":""ODI""},
				{""Name"":""SEMI"",""Team1"":""IND"",""Team2"":""AUS"",""Date"":""10-12-2026 5:00:00 PM"",""StartDate"":""10-12-2026 5:00:00 PM"",""EndDate"":""11-12-2026 5:00:00 PM"",""GameMode"":""T20""}]}]}";
			StandInHosts.BaseUrl = api.BaseUrl;
			try
			{
				StartGame();
				RunUntil(() => SplLiveSeriesData.instance.isSplEventsDataAvailable);
				Press(GameObject.Find("SplLiveEvents").GetComponent<Button>());
				var list = SplLiveSeriesUI.instance.MatchesScrollRect;
				Assert.Equal(new[] { "SEMI PlayLive ENDS IN :002300", "FINAL Locked UNLOCKS IN :010230", "OPENER Expired ENDS IN :000000" }, LiveMatches(list));

				Click(list.GetChild(0).Find("Countdown/PlayLive").GetComponent<Button>());
				Press(GameObject.Find("TeamSelectionScreen/Next").GetComponent<Button>());
				Press(GameObject.Find("GameSettingScreen/Play").GetComponent<Button>());
				Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
				Assert.Equal(("GameSceneG", "T20"), (Engine.LoadedScene, Match.mmd.gameMode.name));
				Assert.Equal((AllTeamData.atd.getTeamFromShortName("IND"), AllTeamData.atd.getTeamFromShortName("AUS")), (Match.mmd.yourTeam, Match.mmd.opponentTeam));
			}
			finally
			{
				api.Dispose();
				StandInHosts.BaseUrl = hosts;
			}
		}

		// a one-shot timer counts the time the game was paused: one due in that time goes, a later one catches up
		[Fact]
		public void OneShotTimersCatchUpAfterAPause()
		{
			Engine.Reset();
			var timers = new GameObject("OneShotTimerManager").AddComponent<OneShotTimerManager>();
			timers.getNewTimer("bonus", 1);
			timers.getNewTimer("chest", 60);
			Engine.Broadcast("OnApplicationPause", true);
			Thread.Sleep(1100);
			Engine.Broadcast("OnApplicationPause", false);
			Assert.Equal(new[] { "chest 1" }, timers.allTimers.Select(t => t.timerName + " " + t.passedTime));
		}
	}
}
