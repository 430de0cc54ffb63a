// Part of the Unity engine stand-in: Application, SceneManager and Scene (scene loads go through the Engine frame loop).
using System;
using System.IO;
namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ApplicationInstallMode { Unknown, Store, DeveloperBuild, Adhoc, Enterprise, Editor }
	public static class Application
	{
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version { get; set; } = "1.0";
		public static ApplicationInstallMode installMode => ApplicationInstallMode.Unknown;
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName => Engine.LoadedScene;
		public static int loadedLevel => Engine.LoadedSceneIndex;
		public static void LoadLevel(string name) => Engine.Request(name);
		public static void LoadLevel(int index) => Engine.Request(index);
		public static void Quit() => Engine.QuitRequested = true;
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
		public static string persistentDataPath
		{
			get
			{
				var d = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-standin", "data");
				Directory.CreateDirectory(d);
				return d;
			}
		}
		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback)
		{
			Engine.Post(() => callback(SystemInfo.deviceUniqueIdentifier, false, ""));
			return true;
		}
	}
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
	}
}
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name => Engine.LoadedScene;
		public int buildIndex => Engine.LoadedSceneIndex;
	}
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.Request(sceneName);
		public static void LoadScene(int sceneBuildIndex) => Engine.Request(sceneBuildIndex);
		public static Scene GetActiveScene() => new Scene();
	}
}
