// Stands in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): no Play Games account here, so nobody is signed in.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder { public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration(); }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public int signInRequests; // each one asked the player to sign in, and was not answered
		public bool authenticated => false;
		public Texture2D image => null;
		public void Authenticate(Action<bool> callback) { signInRequests++; callback?.Invoke(false); }
		public string GetIdToken() => null;
	}
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public string defaultLeaderboard, shownUI;
		public ILocalUser localUser { get; } = new PlayGamesLocalUser();
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();
		public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance ??= new PlayGamesPlatform());
		public void SetDefaultLeaderboardForUI(string leaderboardId) => defaultLeaderboard = leaderboardId;
		public void SignOut() { }
		public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
		public void ShowLeaderboardUI() => shownUI = "leaderboard";
		public void ShowAchievementsUI() => shownUI = "achievements";
	}
}
