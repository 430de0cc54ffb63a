using System;
using UnityEngine;

namespace NeocortexData
{
	//The ad mediation used when the kill switch turns Neocortex on: the game's screens ask for a banner (game over
	//and pause a full screen ad as well) at a placement; the ad channels are tried in their fall back order, a channel
	//that fails hands on to the next one and when all have failed the request is given up (NeocortexFallBack keeps
	//where each ad type is). No channel SDK is in this build, so a request waits on a channel that never answers.
	public class Neocortex
	{
		public enum AdPlacement
		{
			AdPlacementTop,
			AdPlacementBottom
		}

		public static Neocortex mInstance;
		public static AdPlacement requestedAdPosition;
		static readonly NeocortexFallBack.AdChannelEnum[] fallBackOrder = {
			NeocortexFallBack.AdChannelEnum.AdChannelAdMob,
			NeocortexFallBack.AdChannelEnum.AdChannelAppLovin,
			NeocortexFallBack.AdChannelEnum.AdChannelFb,
			NeocortexFallBack.AdChannelEnum.AdChannelPokkt
		};

		public bool isInternetAvailable;
		public NeocortexFallBack fallBack = new NeocortexFallBack ();
		public string lastEvent;

		public static Neocortex getInstance ()
		{
			if (mInstance == null)
				mInstance = new Neocortex ();
			mInstance.isInternetAvailable = Application.internetReachability != NetworkReachability.NotReachable;
			return mInstance;
		}

		//bought "remove ads": no more banners or full screen ads
		public static void Set_NoAdsState ()
		{
			getInstance ().fallBack.setIsBannerFallBackFailed (true);
			mInstance.fallBack.setIsFullFallBackFailed (true);
		}

		public static void onMainMenuG (AdPlacement placement) { onEvent ("OnMainMenu", placement, false); }
		public static void onPlayingG (AdPlacement placement) { onEvent ("OnPlaying", placement, false); }
		public static void onPauseMenuG (AdPlacement placement) { onEvent ("OnPauseMenu", placement, true); }
		public static void onGameoverG (AdPlacement placement) { onEvent ("OnGameover", placement, true); }
		public static void onCustomEventG (string eventName, AdPlacement placement) { onEvent (eventName, placement, false); }

		static void onEvent (string eventName, AdPlacement placement, bool withFullScreenAd)
		{
			getInstance ().lastEvent = eventName;
			requestedAdPosition = placement;
			if (PlayerPrefs.GetString ("removeads") == "true" || !mInstance.isInternetAvailable)
				return;
			mInstance.setState (NeocortexFallBack.AdTypeEnum.AdTypeBanner, 0, false);
			if (withFullScreenAd)
				mInstance.setState (NeocortexFallBack.AdTypeEnum.AdTypeFull, 0, false);
		}

		public void CachePokktInterstitialAd ()
		{
			setState (NeocortexFallBack.AdTypeEnum.AdTypeFull, Array.IndexOf (fallBackOrder, NeocortexFallBack.AdChannelEnum.AdChannelPokkt), false);
		}

		public void CachePokktVideoAd ()
		{
			setState (NeocortexFallBack.AdTypeEnum.AdTypeVideo, Array.IndexOf (fallBackOrder, NeocortexFallBack.AdChannelEnum.AdChannelPokkt), false);
		}

		public void HandleAdSuccess (NeocortexFallBack.AdChannelEnum channel, NeocortexFallBack.AdTypeEnum type)
		{
			setState (type, Array.IndexOf (fallBackOrder, channel), false);
		}

		//the channel had no ad: try the next one in the fall back order at the same placement
		public void HandleAdFailedFallBack (NeocortexFallBack.AdChannelEnum channel, NeocortexFallBack.AdTypeEnum type, AdPlacement placement)
		{
			requestedAdPosition = placement;
			int next = Array.IndexOf (fallBackOrder, channel) + 1;
			setState (type, next, next >= fallBackOrder.Length);
		}

		void setState (NeocortexFallBack.AdTypeEnum type, int order, bool failed)
		{
			switch (type) {
			case NeocortexFallBack.AdTypeEnum.AdTypeBanner:
				fallBack.setLastBannerFallBackOrder (order);
				fallBack.setIsBannerFallBackFailed (failed);
				break;
			case NeocortexFallBack.AdTypeEnum.AdTypeFull:
				fallBack.setLastFullFallBackOrder (order);
				fallBack.setIsFullFallBackFailed (failed);
				break;
			case NeocortexFallBack.AdTypeEnum.AdTypeMore:
				fallBack.setLastMoreFallBackOrder (order);
				fallBack.setIsMoreFallBackFailed (failed);
				break;
			case NeocortexFallBack.AdTypeEnum.AdTypeVideo:
				fallBack.setLastVideoFallBackOrder (order);
				fallBack.setIsVideoFallBackFailed (failed);
				break;
			}
		}
	}
}
