// Part of the Unity engine stand-in: Social and the SocialPlatforms interfaces (no one is signed in).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile { Texture2D image { get; } }
	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	public class Local : ISocialPlatform
	{
		public ILocalUser localUser { get; } = new Impl.LocalUser();
		public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(localUser.authenticated);
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(localUser.authenticated);
		public void ShowLeaderboardUI() { }
		public void ShowAchievementsUI() { }
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated => false;
		public Texture2D image => null;
		public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
	}
}
