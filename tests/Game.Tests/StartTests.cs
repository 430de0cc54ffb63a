using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class StartTests
	{
		public StartTests() => NewPlayer();

		// a new player: his prefs and the server's data in new files of his own (never the user's), the engine's objects gone, the scenes registered
		internal static void NewPlayer()
		{
			Environment.SetEnvironmentVariable("GAME_PREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json"));
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("game-tests-").FullName);
			PlayerPrefs.Reload();
			Engine.Reset();
			Host.Scenes.Register();
		}

		// the start from the splash (its frames paced by the clock: it waits on its internet check, a real request answered on a thread of
		// its own) to the main menu and what a test waits for there. A new player's offer of the tutorial is declined (SKIP)
		internal static void ToMainMenu(Func<bool> until = null, bool skipTutorial = true)
		{
			Application.LoadLevel(0);
			Engine.Run(3000, () => { Thread.Sleep(1); return Engine.LoadedScene == "MainMenu"; });
			Engine.Run(300, until ?? (() => true));
			Engine.Step();	// the menu's Start, where the offer is made
			if (skipTutorial) SkipTutorial();
		}

		// the tutorial's offer, if the menu shows it, declined on its dialog as a player not here for it does
		internal static void SkipTutorial()
		{
			var m = ModalPanel.Instance();
			if (Engine.LoadedScene == "MainMenu" && m.modalPanelObject.activeSelf && m.questionText.text == MlAppConfig.config.tutorialMsg) m.noButton.onClick.Invoke();
		}

		[Fact]
		public void FirstSceneReachesMainMenuWithTheSplashWorkDone()
		{
			ToMainMenu();

			Assert.Equal("MainMenu", Engine.LoadedScene);
			Assert.Equal(Animator.StringToHash("Comming"), AnHash.Comming);
			Assert.True(SfxPlayer.sp.musicS.isPlaying);
			Assert.Same(SplashAudio.sa.crowdSound, SfxPlayer.sp.musicS.clip);
			Assert.True(NSDK.instance.onAskPermissionBool);
			Assert.True(ServerDataConfigTeams.serverDataLoadingComplete);
		}

		[Fact]
		public void PrefencesSettingsSurviveAReloadOfPlayerPrefs()
		{
			Prefences p = new GameObject("Prefences").AddComponent<Prefences>();
			Assert.True(p.IsSoundActive());
			p.setSound(false);
			p.setReplay(true);

			PlayerPrefs.Reload();

			Assert.False(p.IsSoundActive());
			Assert.True(p.IsReplayActive());
		}
	}
}
