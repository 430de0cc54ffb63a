using System.Collections.Generic;
using UnityEngine;
using SydaTec;

//The game's ads and analytics wrapper over the Nazara SDK: shows rewarded videos, videos and interstitials (none
//while "removeads" is bought, except the rewarded ones the player asks for) and sends the TD analytics events;
//what a finished video pays is decided by Adscalls from vidoePlace
public class BeltarixSDKML : MonoBehaviour
{
	public static BeltarixSDKML instance;
	public string vidoePlace;
	public string adLocation;
	public string adType;
	public string interstitialAdSpotLocation;
	public bool isPauseAdLoaded;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else if (instance != this) {
			Destroy (this);
		}
	}

	bool hasRemovedAds ()
	{
		return PlayerPrefs.GetString ("removeads") == "true";
	}

	public void ShowRewardedVideoAds ()
	{
		if (NAZARASDK.Mediation.isVideoAvailable ())
			NAZARASDK.Mediation.showVideo ();
	}

	public void ShowVideoAds ()
	{
		if (!hasRemovedAds ())
			ShowRewardedVideoAds ();
	}

	public void showInterstitial ()
	{
		if (!hasRemovedAds () && NAZARASDK.Mediation.isAdReady ())
			NAZARASDK.Mediation.showAd ();
		isPauseAdLoaded = false;
	}

	public void TDAdsEvent (string type, string isAvailable)
	{
		logEvent ("Ads_Request", "ad_type", type, "ad_available", isAvailable, "ad_location", type == "interstitial" ? interstitialAdSpotLocation : adLocation);
	}

	public void TDPlayStartEvent ()
	{
		logEvent ("Play_Start");
	}

	public void TD_Store_IAP_VisitEvent (string visited, string purchased)
	{
		logEvent ("Store_IAP_Visit", "visited", visited, "purchased", purchased);
	}

	public void TDStoreIAPCompletedEvent (string productId, string productType)
	{
		logEvent ("Store_IAP_Completed", "product_id", productId, "product_type", productType, "score_till_yet", PlayerPrefs.GetInt ("scoreTillYet").ToString (),
			"gametime_till_first_purchase", PlayerPrefs.GetFloat ("gametimeTillFirstPurchase").ToString ());
	}

	public string getAnyIAPDone ()
	{
		return PlayerPrefs.GetString ("anyIAPDone", "false");
	}

	public void setAnyIAPDone (string done)
	{
		PlayerPrefs.SetString ("anyIAPDone", done);
	}

	//the time played in this session when the first purchase was made
	public void setGametimeTillFirstPurchase ()
	{
		PlayerPrefs.SetFloat ("gametimeTillFirstPurchase", Time.realtimeSinceStartup);
	}

	//the runs scored in all matches so far
	public void setScoreTillYet (int score)
	{
		PlayerPrefs.SetInt ("scoreTillYet", PlayerPrefs.GetInt ("scoreTillYet") + score);
	}

	void logEvent (string name, params string[] keysAndValues)
	{
		Dictionary<string, string> eventValues = new Dictionary<string, string> ();
		eventValues ["date"] = NAZARASDK.Util.getCurrentDate ();
		eventValues ["user_id"] = NAZARASDK.Util.getUserId ();
		eventValues ["session_id"] = NAZARASDK.Util.getSessionID ();
		for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
			eventValues [keysAndValues [i]] = keysAndValues [i + 1];
		NAZARASDK.Analytics.TDLogEvent (name, eventValues);
	}
}
