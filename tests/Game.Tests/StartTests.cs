using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class StartTests
	{
		public StartTests()
		{
			Environment.SetEnvironmentVariable("GAME_PREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json"));
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("game-tests-").FullName);
			PlayerPrefs.Reload();
			Engine.Reset();
			Host.Scenes.Register();
		}

		[Fact]
		public void FirstSceneReachesMainMenuWithTheSplashWorkDone()
		{
			Application.LoadLevel(0);
			Engine.Run(300, () => Engine.LoadedScene == "MainMenu");
			Engine.Step();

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
