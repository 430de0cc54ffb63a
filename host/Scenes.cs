using UnityEngine;

namespace Host
{
	// The scenes that the game loads, built in code as the editor's scene files would hold them.
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("Splash", Splash);
			Engine.RegisterScene("MainMenu", MainMenu);
		}

		public static void Splash()
		{
			new GameObject("TestingManager").AddComponent<TestingManager>();
			new GameObject("Prefences").AddComponent<Prefences>();
			var sfx = new GameObject("SfxPlayer");
			sfx.SetActive(false);
			sfx.AddComponent<SfxPlayer>().AudioSourceCacheSize = 8;
			sfx.SetActive(true);
			new GameObject("SplashAudio").AddComponent<SplashAudio>();
			var data = new GameObject("GameData");
			data.AddComponent<AllPlayerData>();
			data.AddComponent<AllTeamData>();
			data.AddComponent<ServerDataConfigTeams>();
			new GameObject("Adscalls").AddComponent<Adscalls>();
			var nsdk = new GameObject("NSDK");
			nsdk.SetActive(false);
			nsdk.AddComponent<NSDK>();
			var ncAds = new GameObject("NCAdsEventHandler");
			ncAds.SetActive(false);
			ncAds.AddComponent<NCAdsEventHandler>();
			var switchKill = new GameObject("SwitchKill");
			switchKill.SetActive(false);
			var sk = switchKill.AddComponent<SwitchKill>();
			sk.NSDK = nsdk;
			sk.NCadsEventHandler = ncAds;
			switchKill.SetActive(true);
			var splash = new GameObject("SplashCanvas");
			splash.AddComponent<LoadingScreenMessage>();
			splash.AddComponent<SplashSceneScript>().permissionPanel.SetActive(false);
		}

		public static void MainMenu()
		{
			new GameObject("MainMenuCanvas");
		}
	}
}
