using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The main menu's match setup, from the program's start, pressing the buttons that the host's scenes wire.
	public class MenuTests
	{
		public MenuTests()
		{
			StartTests.NewPlayer();
			StartTests.ToMainMenu();
			Engine.Run(10);
		}

		static void Press(string button)
		{
			GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
			Engine.Step();
		}

		[Theory]
		[InlineData("QuickMatch", 5, Mode.CHASETARGET)]
		[InlineData("T20", 20, Mode.FULLGAME)]
		[InlineData("ODI", 50, Mode.FULLGAME)]
		[InlineData("Test", 90, Mode.TEST)]
		public void AMatchIsSetUpOnTheMenuAndTheGameSceneStartsWithIt(string matchButton, int overs, Mode mode)
		{
			Press(matchButton);
			var teams = TeamSelectionScreen.instance;
			Assert.True(teams.gameObject.activeInHierarchy);
			// picking the opponent's team for your side moves the opponent off it
			int opponent = teams.opponentTeamSelectedID;
			for (int i = 0; i < 30 && teams.yourTeamSelectedID != opponent; i++)
				Press(teams.yourTeamSelectedID < opponent ? "YourTeamDown" : "YourTeamUp");
			Assert.Equal(opponent, teams.yourTeamSelectedID);
			Assert.NotEqual(opponent, teams.opponentTeamSelectedID);
			var teamData = LoadGameMenu.instance.teamDataArray;
			Press("Next");
			int difficulty = LoadGameMenu.diffMode_;
			Press("Overs");
			Press("Difficulty");
			Press("Mode");
			Press("Play");
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");

			Assert.Equal("GameSceneG", Engine.LoadedScene);
			Assert.NotNull(GameManager.gm);
			var m = Match.mmd;
			Assert.Same(teamData[teams.yourTeamSelectedID], m.yourTeam);
			Assert.Same(teamData[teams.opponentTeamSelectedID], m.opponentTeam);
			Assert.Equal(overs, m.noOfOvers);
			Assert.Equal(mode, m.gameMode.mode);
			Assert.Equal(new[] { "EASY", "MEDIUM", "HARD" }[(difficulty + 1) % 3], m.difficulty);
		}
	
		[Fact]
		public void SoundIsSwitchedOffAndOnInTheSettingsAndReachesPrefencesAndTheAudio()
		{
			var click = LoadGameMenu.instance.btnSound.GetComponent<AudioSource>();
			foreach (bool on in new[] { false, true })
			{
				Press("Settings");
				Press("Sound");
				Press("Back");
				Assert.Equal(on, Prefences.p.IsSoundActive());
				Assert.Equal(on ? 1 : 0, AudioListener.volume);
				click.Stop();
				Press("Settings");
				Assert.Equal(on, click.isPlaying);
				Press("Back");
			}
		}

		[Fact]
		public void MusicReplaysAndControlsAreSetInTheSettingsAndKeptAcrossARestart()
		{
			Press("Settings");
			Press("Music");
			Press("Replay");
			Press("Controls");
			Press("Support");
			Assert.True(Settings.instance.termsGO.activeInHierarchy);
			Press("CloseSupport");
			Press("Back");

			PlayerPrefs.Reload();
			Engine.Reset();
			Host.Scenes.Register();
			StartTests.ToMainMenu();
			Engine.Run(10);
			Press("Settings");
			var s = Settings.instance;
			Assert.Equal(("OFF", "ON", "ADVANCE", false), (s.musicText.text, s.replayText.text, s.controlsText.text, s.termsGO.activeSelf));
			Assert.Equal((false, true, true), (Prefences.p.IsMusicActive(), Prefences.p.IsReplayActive(), Prefences.p.hasAdvanceBattingControls()));
		}

		// the match setup's rows show what the step buttons chose, and a row's option picks it
		[Fact]
		public void TheMatchSetupRowsFollowTheStepButtonsAndPickOversDifficultyAndMode()
		{
			Press("QuickMatch");
			Press("Next");
			var rows = GameSettingScreen.instance;
			Assert.Equal(Match.mmd.gameMode.defaultOverIndex, rows.overLayout.selectedIndex);
			Press("Overs");
			Assert.Equal(Array.IndexOf(Match.mmd.gameMode.allowedOvers, LoadGameMenu.overNo_), rows.overLayout.selectedIndex);
			foreach (var row in new[] { rows.overLayout, rows.difficultyLayout, rows.modeLayout })
				Array.FindLast(row.GetComponentsInChildren<Button>(), b => b.GetComponentInChildren<Text>() != null).onClick.Invoke();
			var g = Match.mmd.gameMode;
			Press("Play");
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Assert.Equal((g.allowedOvers[g.allowedOvers.Length - 1], "HARD", g.allowedModes[g.allowedModes.Length - 1]), (Match.mmd.noOfOvers, Match.mmd.difficulty, Match.mmd.gameMode.mode));
		}
	
		// an unfinished quick match, kept as the umpire keeps it at the end of an over
		static void SaveQuickMatch(string version)
		{
			string key = SaveMode.QuickMatchUniqueKey;
			RSManager.Serialize(GameObject.Find("MatchMakingData"), key, VoxelBusters.RuntimeSerialization.eSaveTarget.PERSISTENT_DATA_PATH);
			PlayerPrefs.SetString(key + "_versionnumber", version);
			SaveMode.instance.setMatchData("IND", "AUS", "45", "2", "5.2", "first", key);
		}

		[Fact]
		public void ASavedMatchFromAnOlderVersionIsDroppedAndOneNotWantedIsDiscarded()
		{
			var modal = ModalPanel.Instance();
			SaveQuickMatch("0.9");
			Press("QuickMatch");
			Assert.Equal("Sorry, your unfinished game can't be resumed due to game condition changes in this update", modal.questionText.text);
			Press("yesButton");
			Assert.False(RSManager.ContainsKey(SaveMode.QuickMatchUniqueKey));
			Assert.True(TeamSelectionScreen.instance.gameObject.activeInHierarchy);
			Press("Back");

			SaveQuickMatch(Application.version);
			Press("QuickMatch");
			Assert.Equal("You have an unfinished game!\nIND v AUS : IND 45/2 (5.2)\nWould you like to continue?", modal.questionText.text);
			Press("noButton");
			Assert.False(RSManager.ContainsKey(SaveMode.QuickMatchUniqueKey));
			Assert.False(PlayerPrefs.HasKey(SaveMode.QuickMatchUniqueKey + "_info"));
			Assert.True(TeamSelectionScreen.instance.gameObject.activeInHierarchy);
		}

		// the first innings batted ball by ball (12 singles), quit on its summary by the pause menu; a new start resumes it there
		[Fact]
		public void AQuickMatchQuitAfterItsFirstInningsIsResumedWithItsScoreAndPlayedOnToItsResult()
		{
			Press("QuickMatch");
			Press("Next");
			Press("Play");
			Engine.Run(30, () => Engine.LoadedScene == "GameSceneG");
			Engine.Step();
			MatchTests.Toss();
			MatchModeTests.Skip();
			while (!Match.mmd.currentInnings.isComplete) MatchModeTests.Ball(1);
			Engine.Step();
			Press("Pause");
			Press("saveAndQuitBtn");
			Engine.Run(300, () => Engine.LoadedScene == "MainMenu");

			Engine.Reset();
			Host.Scenes.Register();
			StartTests.ToMainMenu();
			Engine.Run(10);
			Press("QuickMatch");
			Assert.Equal("You have an unfinished game!\nAUS v IND : AUS 0/0 (TRG :13)\nWould you like to continue?", ModalPanel.Instance().questionText.text);
			Press("yesButton");
			Engine.Run(30, () => InningSummary.instance?.screenPanel.activeSelf == true);
			var m = Match.mmd;
			Assert.True(SaveMode.instance.isUserPlayingSaveMode);
			Assert.Equal("YOU NEED TO DEFEND A TOTAL OF 12 RUNS TO WIN ", InningSummary.instance.matchSummary.text);
			Assert.Equal((1, "12/0 (2.0)"), (m.currentInnings.inningIndex, m.allInnings[0].overManager.totalRuns + "/" + m.allInnings[0].wicketsFallen + " (" + m.allInnings[0].overManager.oversStatusString() + ")"));
			Press("nextButton");
			MatchModeTests.Skip();
			while (!MatchSummary.ms.screenPanel.activeSelf && m.currentInnings.overManager.overs.Count <= 2) MatchModeTests.Ball(0);
			Assert.Equal(("YOU WON", "YOU HAVE WON THE MATCH BY 12 RUNS"), (MatchSummary.ms.upperMessage.text, MatchSummary.ms.matchSummary.text));
		}

		[Theory]
		[InlineData("Heads", true)]
		[InlineData("Tails", false)]
		public void TheCoinTossIsCalledWonOrLostAndTheBatOrBowlChoiceSetsWhoBatsFirst(string call, bool won)
		{
			Press("QuickMatch");
			Press("Next");
			Press("Play");
			Engine.Step();
			// a new match opens with the toss, and nothing is played before it ends
			Assert.Same(TossCutScene.instance, CutSceneManager.csm.activeCutScene);
			Assert.NotEqual(GameStates.MatchRunning1, GameManager.gm.currentState);
			var toss = Toss_Controller.instance;
			Assert.True(toss.coinSelectionScreen.activeInHierarchy);
			Assert.Equal(Match.mmd.yourTeam.fullName.ToUpper(), toss.yourTeamName1.text);
			int seed = 0;
			for (; ; seed++)
			{
				UnityEngine.Random.InitState(seed);
				if (UnityEngine.Random.Range(0, 5) < 2 == won) break;
			}
			UnityEngine.Random.InitState(seed);
			Press(call);
			Engine.Run(300, () => toss.tossWonScreen.activeSelf || toss.tossLostScreen.activeSelf);
			Assert.Equal(won ? "YOU HAVE WON THE TOSS" : "YOU HAVE LOST THE TOSS", toss.announceTossResult.text);
			Assert.Equal(won, toss.tossWonScreen.activeSelf);
			// the winner bowls here; the loser takes the one choice the opponent left
			bool bat = !won && toss.lostScreenBattingBtn.activeSelf;
			if (!won)
				Assert.NotEqual(bat, toss.lostScreenBowlingBtn.activeSelf);
			Press(bat ? "Bat" : "Bowl");

			var m = Match.mmd;
			Assert.True(TossCutScene.instance.cutSceneEnded);
			Assert.Equal(won, m.tossWon);
			Assert.Equal(bat, m.userBatsFirst);
			Engine.Run(10, () => GameManager.gm.currentState == GameStates.MatchRunning1);
			Assert.Same(bat ? m.yourTeam : m.opponentTeam, m.currentInnings.battingTeam);
		}
	}
}
