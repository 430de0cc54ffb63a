// Stands in for the Nazara SDK (SydaTec.NAZARASDK) with no device and no SDK server: permissions granted, API init fails, no campaign, no ad or offer unless a test's own call (or GAME_ADS_READY=1) says so, analytics kept in the process.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SydaTec
{
	public static class NAZARASDK
	{
		const string NoServer = "no server";
		public static class Util
		{
			static readonly string sessionId = Guid.NewGuid().ToString();
			static int sessionNumber;
			public static void setPermissionDialog(bool show) { }
			public static bool hasPermissionGranted(string permission) => true;
			public static void askPermission(AndroidJavaObject context, AndroidJavaProxy observer) => observer.Invoke("onAskPermission", new object[] { true });
			public static string getCurrentDate() => DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			public static string getCurrentTime() => DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
			public static string getAppVersion() => Application.version;
			public static string getUserId() => SystemInfo.deviceUniqueIdentifier;
			public static string getSessionID() => sessionId;
			public static bool isOnline() => Application.internetReachability != NetworkReachability.NotReachable;
			public static int getLifeTimeSessionNumber()
			{
				if (sessionNumber == 0) PlayerPrefs.SetInt("NAZARASDK.sessions", sessionNumber = PlayerPrefs.GetInt("NAZARASDK.sessions") + 1);
				return sessionNumber;
			}
			public static int getLifeTimeDay()
			{
				int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
				if (!PlayerPrefs.HasKey("NAZARASDK.firstDay")) PlayerPrefs.SetInt("NAZARASDK.firstDay", today);
				return today - PlayerPrefs.GetInt("NAZARASDK.firstDay") + 1;
			}
		}
		public static class Api
		{
			public static void apiInit(AndroidJavaProxy observer) => observer.Invoke("onApiInit", new object[] { false, NoServer });
		}
		public static class AppConfig
		{
			public static string getAppConfigString() => "{}";
			public static string getGameConfig() => "{}";
		}
		public static class Analytics
		{
			public static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();
			public static void TDLogEvent(string name, Dictionary<string, string> properties) => events.Add(new KeyValuePair<string, Dictionary<string, string>>(name, new Dictionary<string, string>(properties)));
		}
		public static class Acquisition
		{
			public static Dictionary<string, string> getInstallData() => new Dictionary<string, string>();
		}
		// No ad is ready: only a test sets adReady / videoAvailable, or alwaysReady (env GAME_ADS_READY=1: every interstitial and
		// rewarded video is). Showing a ready one uses it up and tells the callback given to init that it was watched to its end.
		public static class Mediation
		{
			public static bool adReady, videoAvailable, alwaysReady = Environment.GetEnvironmentVariable("GAME_ADS_READY") == "1";
			static AndroidJavaProxy video, interstitial;
			public static void init(AndroidJavaObject context, AndroidJavaProxy videoCallback, AndroidJavaProxy interstitialCallback) { video = videoCallback; interstitial = interstitialCallback; }
			public static bool isAdReady() => adReady || alwaysReady;
			public static bool isVideoAvailable() => videoAvailable || alwaysReady;
			public static void showAd() { if (isAdReady()) { adReady = false; interstitial?.Invoke("onAdClosed", new object[] { new Dictionary<string, string>() }); } }
			public static void showVideo() { if (isVideoAvailable()) { videoAvailable = false; video?.Invoke("onVideoFinished", new object[] { new Dictionary<string, string>() }); } }
		}
		public static class RewardMerchandise
		{
			static void Fail(AndroidJavaProxy observer) => observer.Invoke("onFailure", new object[] { NoServer });
			public static void init(AndroidJavaObject context, string campaignId, bool debugMode, bool liveUrl) { }
			public static bool isCampaignsAvailable() => false;
			public static string getCampaignsResponse() => null;
			public static void checkIsUserWinner(AndroidJavaProxy observer) => observer.Invoke("onFailure", new object[] { "", "", 0L });
			public static void isUserWinner(string gameId, AndroidJavaProxy observer) => Fail(observer);
			public static void checkIfUserIsLevelBaseWinner(string campaignId, string giftId, string level, AndroidJavaProxy observer) => Fail(observer);
			public static void getLeaderboardRewards(string campaignId, AndroidJavaProxy observer) => Fail(observer);
			public static void getLevelBaseRewards(string campaignId, AndroidJavaProxy observer) => Fail(observer);
			public static void submitScore(string gameName, string score, string deviceId, string userId, AndroidJavaProxy observer) => Fail(observer);
			public static void submitWinnerDetails(AndroidJavaProxy observer) => observer.Invoke("onWinnerDetailsSubmitted", new object[] { false });
			public static void submitWinnerRewardsDetails(string campaignId, string typeGame, string username, string email, string mobile, AndroidJavaProxy observer) => submitWinnerDetails(observer);
		}
		public static class Offerwall
		{
			// No offer unless a test sets the coins one pays: completing it uses it up.
			public static int offerCoins;
			public static bool isOfferAvailable() => offerCoins > 0;
			public static void showOfferwall(AndroidJavaProxy observer)
			{
				if (offerCoins <= 0) { observer.Invoke("onFyberError", new object[] { "no offer available" }); return; }
				int coins = offerCoins;
				offerCoins = 0;
				observer.Invoke("onFyberCoinsReceived", new object[] { coins });
			}
		}
	}
}
