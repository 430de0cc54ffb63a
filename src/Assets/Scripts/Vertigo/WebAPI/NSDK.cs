/*
 * Connects the game to a native Android SDK through Unity's Java bridge. The NSDK component
 * survives scene loads and sets the static instance in Start. It then either takes an ad-only
 * branch when SwitchKill.IsNcAdsAvailable is true, or checks permissions, sets up the reward
 * module and reads campaigns. Native replies arrive on the AndroidJavaProxy observer classes,
 * which call back into NSDK.instance or other singletons, so instance must be set first. The chain
 * runs askPermission, onAskPermission, apiInit and then onApiInit, which sets up ad mediation,
 * reads config JSON into sv and getNumbers and stores the messaging token.
 */
using UnityEngine;
using SydaTec;// import package SydaTec
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine.UI;
using SimpleJSON;

public class NSDK : MonoBehaviour
{
	/// <summary>
	/// Passed as a string id to RewardMerchandise.init in Start, together with debugMode and
	/// liveUrl.
	/// </summary>
	public string MIMEMEX_EPIC_RM_ID="10";
	private static string RM_GAME_ID="7";

	/// <summary>
	/// debugMode and liveUrl are handed unchanged to RewardMerchandise.init in Start and are not
	/// read anywhere else in this class.
	/// </summary>
	private bool debugMode=true;
	private bool liveUrl=true;
	
	/// <summary>
	/// Current Android activity, set in Start from UnityPlayer.currentActivity. askPermission,
	/// RewardMerchandise.init and Mediation.init all receive it, so it is null until Start has run.
	/// </summary>
	public static AndroidJavaObject context;
	
	public static string TAG="DalriDor";

	private int sdkVersion=25;
	
	/// <summary>
	/// Start checks these one by one with hasPermissionGranted, and the loop stops at the first one
	/// that is not granted.
	/// </summary>
	private string[] permissions = {
		"android.permission.READ_EXTERNAL_STORAGE",
		"android.permission.WRITE_EXTERNAL_STORAGE",
		"android.permission.ACCESS_COARSE_LOCATION",
		"android.permission.ACCESS_FINE_LOCATION" 
	};

	public static string levelToLoad;

	// Singleton of NSDK class
	public static NSDK instance;

	/// <summary>
	/// Set only on the ad-only branch of Start, where the rest of the setup is skipped.
	/// </summary>
	public static NeocortexData.Neocortex _mInstance;

	public static bool showAdsFlag;

	/// <summary>
	/// When true, Start initialises the reward module and calls getCampaign, and getCampaign reads
	/// campaigns; when false, getCampaign only logs.
	/// </summary>
	private bool isRewardOn=true;

	/// <summary>
	/// Set true by onAskPermission as soon as the native permission reply arrives, whatever its
	/// success value.
	/// </summary>
	public bool onAskPermissionBool;

	/// <summary>
	/// Campaigns copied out of the last response whose Success was true; a response reporting
	/// failure leaves this array as it was.
	/// </summary>
	public NSDK.DataConfig[] dataConfig;

	/// <summary>
	/// Ad-frequency values filled by onApiInit. isSuccess tells readers whether ad_after_over and
	/// ad_after_wicket came from game config or still hold their starting value of zero.
	/// </summary>
	public GetNumbersOfOverAndWickets getNumbers=new GetNumbersOfOverAndWickets();

	public GetGiftImageUrl giftImageUrl=new GetGiftImageUrl();

	/// <summary>
	/// Kept in a field, unlike the local observer in Start, so the proxy stays referenced from this
	/// component after run returns.
	/// </summary>
	AskPermissionObserver askPermissionObserverFromRun;

	AndroidJavaObject aJavaObject;

	/// <summary>
	/// Replaced as a whole by each deserialiseDataFormString call; it starts as an empty object
	/// whose Data is null.
	/// </summary>
	public CampaignRootObject campaignObjectData = new CampaignRootObject();

	public ServerVariables sv=new ServerVariables();

	public class ServerVariables
	{
		/// <summary>
		/// Energy granted for a watched video. It is read from the energy_from_video key of app
		/// config when API init succeeds, and set to 1 when init fails.
		/// </summary>
		public int energyToBeAwardedWatchVideo;
	}
	/// <summary>
	/// One campaign entry as the JsonFx reader fills it, matching JSON keys to these property
	/// names.
	/// </summary>
	public class Data  // Class for Data.cs
	{
		public Data()
		{
		
		}

		public int campaignid { get; set; }
		public string campaignname { get; set; }
		public string campaigncode { get; set; }
		public string description { get; set; }
		public string campaigntype { get; set; }
		public string frequency { get; set; }
		public int gameid { get; set; }
		public string image { get; set; }
		public string giftimage { get; set; }
		public string giftdetails { get; set; }
		public string gameversion { get; set; }
		public string pushmsgtitle { get; set; }
		public string pushmessage { get; set; }
		public int noofticket { get; set; }
		public int peruserticket { get; set; }
		public int noofwinners { get; set; }
		public int timer { get; set; }
		public string formurl { get; set; }
		public string validfrom { get; set; }
		public string validto { get; set; }
		public string status { get; set; }
		public string tandc { get; set; }
		public string gamename { get; set; }
		public string leaderboardtype { get; set; }
		public string leaderboard_id { get; set; }
		public int remainingPeriod { get; set; }
	} // End of Class for Data.cs
	
	/// <summary>
	/// Field-based copy of one Data entry, built by deserialiseDataFormString and stored in
	/// dataConfig.
	/// </summary>
	public class DataConfig  // Class for valid Data.cs
	{
		public int campaignid;
		public string campaignname;
		public string campaigncode;
		public string description;
		public string campaigntype;
		public string frequency;
		public int gameid;
		public string image;
		public string giftimage;
		public string giftdetails;
		public string gameversion;
		public string pushmsgtitle;
		public string pushmessage;
		public int noofticket;
		public int peruserticket;
		public int noofwinners;
		public int timer;
		public string formurl;
		public string validfrom;
		public string validto;
		public string status;
		public string tandc;
		public string gamename;
		public string leaderboardtype;
		public string leaderboard_id;
		public int remainingPeriod;
		
		/// <summary>
		/// Takes all 26 values in field order. Callers must keep that order, because many
		/// neighbouring parameters share a type and a swapped pair would still compile.
		/// </summary>
		public DataConfig(int campaignid, 
		                  string campaignname, 
		                  string campaigncode, 
		                  string description, 
		                  string campaigntype, 
		                  string frequency, 
		                  int gameid, 
		                  string image,
		                  string giftimage,
		                  string giftdetails,
		                  string gameversion,
		                  string pushmsgtitle,
		                  string pushmessage,
		                  int noofticket,
		                  int peruserticket,
		                  int noofwinners,
		                  int timer,
		                  string formurl,
		                  string validfrom,
		                  string validto,
		                  string status,
		                  string tandc,
		                  string gamename,
		                  string leaderboardtype,
		                  string leaderboard_id,
		                  int remainingPeriod)
		{
			this.campaignid=campaignid;
			this.campaignname=campaignname;
			this.campaigncode=campaigncode;
			this.description=description;
			this.campaigntype=campaigntype;
			this.frequency=frequency;
			this.gameid=gameid;
			this.image=image;
			this.giftimage=giftimage;
			this.giftdetails=giftdetails;
			this.gameversion=gameversion;
			this.pushmsgtitle=pushmsgtitle;
			this.pushmessage=pushmessage;
			this.noofticket=noofticket;
			this.peruserticket=peruserticket;
			this.noofwinners=noofwinners;
			this.timer=timer;
			this.formurl=formurl;
			this.validfrom=validfrom;
			this.validto=validto;
			this.status=status;
			this.tandc=tandc;
			this.gamename=gamename;
			this.leaderboardtype=leaderboardtype;
			this.leaderboard_id=leaderboard_id;
			this.remainingPeriod=remainingPeriod;			
		}
	}// End of Class for valid Data.cs

	/// <summary>
	/// Top level of the campaign response. Success decides whether deserialiseDataFormString copies
	/// Data into dataConfig.
	/// </summary>
	public class CampaignRootObject  // Class for CampaignRootObject.cs
	{
		public CampaignRootObject()
		{
		}
		public int Status { get; set; }
		public bool Success { get; set; }
		public string Message { get; set; }
		public List<Data> Data { get; set; }
	}// End of Class for CampaignRootObject.cs

	void Awake() {
		Debug.Log("===== NSDK Awake");
		// Keeps this object across scene loads, so the static instance and context stay usable
		// when native callbacks arrive later.
		DontDestroyOnLoad(this);
	}

	void Start()
	{		
		Debug.Log("===== NSDK Start");
		// Set before any native call below, because the observers created from here call back
		// through NSDK.instance.
		instance = this;
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The running Unity activity, used as the Android context for every later native call that
		// needs one.
		context = jc.GetStatic<AndroidJavaObject>("currentActivity");
		Debug.Log("Get campaign called from strart");
		Debug.Log("PERMISSION ON ASK PERMISSION 1");

         // Ad-only branch: it takes the other SDK's instance and returns. Permissions, reward
         // setup, campaign reading, API init (which starts from the permission reply) and the
         // screen event are all skipped.
         if(SwitchKill.IsNcAdsAvailable==true)
        {
            Debug.Log("TEST_MAJ ENABLED 1");
                
            _mInstance=NeocortexData.Neocortex.getInstance();
            Debug.Log("TEST_MAJ ENABLED 2");
            return;
        }

		
         Debug.Log("TEST_MAJ NOT ENABLED 1");
        AskPermissionObserver askPermissionObserver=new AskPermissionObserver();
		
		// Passes false to the SDK's permission-dialog setting before any permission is requested.
		NAZARASDK.Util.setPermissionDialog(false);

		// Starts true and turns false at the first permission not yet granted; with all four
		// granted it stays true.
		bool permissionsSuccess=true;
		foreach(string permission in permissions)
		{
			if(hasPermissionGranted(permission)==false)
			{
				permissionsSuccess=false;
				break;
			}
		}
		
		// With any permission missing, the splash scene's permissionCheck takes over. With all
		// granted, askPermission is called, and its reply, onAskPermission, is what starts API
		// init.
		if(permissionsSuccess==false)
		{
			SplashSceneScript.instance.permissionCheck();

		}
		else
		{
			NAZARASDK.Util.askPermission(context, askPermissionObserver);
		}


         // The reward module is initialised with the activity before getCampaign, which asks that
         // module for campaigns.
         if(isRewardOn==true)
        {
            NAZARASDK.RewardMerchandise.init(context,MIMEMEX_EPIC_RM_ID,debugMode,liveUrl);
             getCampaign();
        }
        
        Debug.Log("TEST_MAJ NOT ENABLED");

        if(SwitchKill.IsNcAdsAvailable==false)
		{

			Debug.Log ("First_VSC_screen_Open>>> this event will follow");
			 if(SwitchKill.IsNcAdsAvailable==false)
			 {
				// Sends the first-screen event through the Adscalls singleton, which must already
				// exist when Start runs.
				Adscalls.instance.TDFirst_EC_screen_Open();

			 }
		}
	}

	public void run()
	{
		// Requests permissions again. The reply reaches onAskPermission just like the request made
		// in Start, so API init starts again.
		askPermissionObserverFromRun=new AskPermissionObserver();
		NAZARASDK.Util.askPermission(context,askPermissionObserverFromRun);
	}

	public void onAskPermission(bool success)
	{
		Debug.LogError("PERMISSION ON ASK PERMISSION 2" + success);
		onAskPermissionBool=true;
		// API init starts whatever the success value is. The native side answers through
		// InitApiObserver, which calls onApiInit on NSDK.instance.
		InitApiObserver initApiObserver=new InitApiObserver();
		NAZARASDK.Api.apiInit(initApiObserver);
	}
	
	void OnDestroy()
	{
		
	}
	
	/// <summary>
	/// Sets up ad mediation on both outcomes. It then fills sv and getNumbers from config on
	/// success or from fallbacks on failure, and last, on success only, stores the messaging token.
	/// </summary>
	public void onApiInit(bool success ,string message)
	{
		Debug.Log("===== NSDK onApiInit " + success + " " + message);
		NAZARASDK.Mediation.init(context,new VideoCallback(),new InterstitialCallback());
		if(success==true)
		{
			// A missing energy_from_video key reads as 0 through SimpleJSON's AsInt, so config
			// without that key gives 0 energy, not the fallback 1.
			var AppConfigNode = JSON.Parse(NAZARASDK.AppConfig.getAppConfigString());
			Debug.Log("NAZARASDK.AppConfig.getAppConfigString()"+NAZARASDK.AppConfig.getAppConfigString());
			sv.energyToBeAwardedWatchVideo=AppConfigNode["energy_from_video"].AsInt;
		}
		else
		{
			sv.energyToBeAwardedWatchVideo=1;
		}

		// Example: game config {"ad_after_over":2,"ad_after_wicket":3} gives ad_after_over 2,
		// ad_after_wicket 3 and isSuccess true. On failure the two numbers keep whatever they held
		// before and isSuccess is false.
		if(success==true){
			getNumbers.isSuccess=true;
			var gameConfig=JSON.Parse(NAZARASDK.AppConfig.getGameConfig());
			getNumbers.ad_after_over=gameConfig["ad_after_over"].AsInt;
			getNumbers.ad_after_wicket=gameConfig["ad_after_wicket"].AsInt;
			Debug.Log ("Number Of Overs::::"+getNumbers.ad_after_over);
			Debug.Log ("Number Of Overs::::"+getNumbers.ad_after_wicket);

		}else{
			getNumbers.isSuccess=false;
			Debug.Log ("False h::::",this);
			Debug.Log ("Number Of Overs::::"+OverManagement.getOvers);
		}

		Debug.Log("Get campaign called");

		// Get Firebase Cloud Messaging Token ID

		if(success==true)
		{

			// The token is fetched only after a successful init. It goes to the session manager
			// and to DataStorage.addGoogleAdvertId when it is neither empty nor null.
			string FCM_Token_Id = FirebaseNSDK.getFCMTokenId();

			if(FCM_Token_Id!=string.Empty & FCM_Token_Id!=null)
			{
				NkSessionMgr.mgr.fcmTokenId = FCM_Token_Id;
				DataStorage.addGoogleAdvertId(NkSessionMgr.mgr._client, null, FCM_Token_Id);
			}

		}
	}



	/// <summary>
	/// Called from Start right after RewardMerchandise.init. Each isCampaignsAvailable call below,
	/// including those inside log lines, is a separate native query; when the last one is true the
	/// raw response is parsed into dataConfig.
	/// </summary>
	void getCampaign()
	{
        Debug.Log("Get campaign called onappInit");
        if(isRewardOn==true){

            Debug.Log ("NSDK:: isReward On :::   "+isRewardOn);

            Debug.Log ("NSDK:::isCampaignsAvailable():::   "+isCampaignsAvailable());


            Debug.Log ("NSDK:::isCampaignsAvailable()::: 11  "+isCampaignsAvailable());
        if(isCampaignsAvailable())
        {
            string campaignResponse=getCampaignsResponse();
            deserialiseDataFormString(campaignResponse);
            Debug.LogError ("NSDK :: onApiInit(bool , string ) campaignResponse is >>   "+campaignResponse);
        }
        }else{
            Debug.LogError ("NSDK :: onApiInit(bool , string )   "+isRewardOn);
        }
	}



	public bool ShowInterstitial()
	{
		// Returns true whatever the native call does, so the result does not say whether an ad was
		// shown; IsReady reports whether one is loaded.
		NAZARASDK.Mediation.showAd();
		return true;
	}

	public bool IsReady()
	{
		// IsReady, ShowVideo and isVideoAvailable pass straight through to NAZARASDK.Mediation
		// with no state kept here.
		return NAZARASDK.Mediation.isAdReady();
	}
	public void ShowVideo()
	{
		NAZARASDK.Mediation.showVideo();
	}

	public bool isVideoAvailable()
	{
		return NAZARASDK.Mediation.isVideoAvailable();
	}
	
	public void onVideoDownloadCompleted(Dictionary<string,string> dic)
	{
		
	}
	
	public void onVideoFinished(Dictionary<string,string> dic)
	{
		
	}
	
	public void onVideoClosed(Dictionary<string,string> dic)
	{		
		
	}
	
	public void onVideoErrorReceived(Dictionary<string,string> dic)
	{
		
	}
	
	public void onShowVideo(Dictionary<string,string> dic)
	{		
		
	}
	
	public void onAdStarted(Dictionary<string,string> dic)
	{
		
	}
	
	public void onAdCompleted(Dictionary<string,string> dic)
	{

	}
	
	public void onAdSkipped(Dictionary<string,string> dic)
	{
			
	}
	
	public void onAdLoaded(Dictionary<string,string> dic)
	{
		
	}
	
	public void onAdClicked(Dictionary<string,string> dic)
	{		
		
	}
	
	public void onAdErrorReceived(Dictionary<string,string> dic)
	{
		
	}
	
	public void onAdClosed(Dictionary<string,string> dic)
	{	
		
	}
	
	public void onShowAd(Dictionary<string,string> dic)
	{

	}
	
	public void onAdRequestSend(Dictionary<string,string> dic)
	{
		
	}
	
	public void onAdOpened(Dictionary<string,string> dic)
	{
		
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		
	}

	public bool hasPermissionGranted(string permission)
	{
		// Pass-through used by the permission loop in Start.
		return NAZARASDK.Util.hasPermissionGranted(permission);
	}

	#region  MpReward
	/// <summary>
	/// MpReward used for Reward...
	/// </summary>
	
	public void onRewardMerchandise (bool success, string startDate, string endDate, long remainingTime) {
		// On success, it submits winner details with a new CheckWinnerDetailsSubmitted observer,
		// which only logs the result; on failure nothing happens.
		if (success) {
			NAZARASDK.RewardMerchandise.submitWinnerDetails(new CheckWinnerDetailsSubmitted());
		}
	}

	public void onWinnerDeclared (bool isWinnerDeclared) {
	}

	#endregion

	public void TDLogEvent()
	{
		// Five distinct keys are added to a new dictionary, so Add never meets a duplicate.
		// user_type holds the result of isOnline converted with ToString.
		Dictionary<string, string> properties = new Dictionary<string, string> ();
		properties.Add("game_date", NAZARASDK.Util.getCurrentDate());
		properties.Add("game_time", NAZARASDK.Util.getCurrentTime());
		properties.Add("game_version", NAZARASDK.Util.getAppVersion());
		properties.Add("user_id", NAZARASDK.Util.getUserId());
		properties.Add("user_type", NAZARASDK.Util.isOnline().ToString());
		
		//Send Event with specified eventid and dictionary
		NAZARASDK.Analytics.TDLogEvent("First_BeltarixSplash_Screen_Open", properties);
	}

	/// <summary>
	/// Checks if user is winner of a campaign or not.
	/// </summary>
	public void checkIsUserWinner () {
		// The reply arrives on CheckIfWinnerObserver, which only logs it.
		NAZARASDK.RewardMerchandise.checkIsUserWinner(new CheckIfWinnerObserver());
	}
	
	/// <summary>
	/// Submits the winner details if the user is winner.
	/// 
	/// 
	/// This function used for submitting the winners personal detail
	/// </summary>
	public void submitWinnerDetails () {
		// Same native call and observer as the success branch of onRewardMerchandise.
		NAZARASDK.RewardMerchandise.submitWinnerDetails(new CheckWinnerDetailsSubmitted());
	}



	/// <summary>
	/// This function is to checking if the current campaign is available or not
	/// </summary>
	public bool isCampaignsAvailable () {
		// getCampaign queries this before reading the campaign response.
		return NAZARASDK.RewardMerchandise.isCampaignsAvailable();
	}
	

	/// <summary>
	/// This function is to getting the current campaign Response from client
	/// </summary>
	/// <returns></returns>
	public string getCampaignsResponse () {
		// Returns the raw campaign JSON that deserialiseDataFormString parses.
		return NAZARASDK.RewardMerchandise.getCampaignsResponse();
	}

	/// <summary>
	/// This function is to check the user is the winner
	/// </summary>
	/// <param name="gameId">Game Id</param>
	public void isUserWinner(string gameId)
	{
		// IsWinnerObserver handles the reply and may then request leaderboard rewards through
		// getLeaderboardRewards for the first unclaimed campaign.
		NAZARASDK.RewardMerchandise.isUserWinner (gameId, new IsWinnerObserver ());

	}


	public void checkIfUserIsLevelBaseWinner(string campaignID,string giftId,string level){
		// All three ids are passed as strings; LevelBaseWinnerObserver only logs the reply.
		NAZARASDK.RewardMerchandise.checkIfUserIsLevelBaseWinner(campaignID,giftId,level,new LevelBaseWinnerObserver());
	}

	public void getLeaderboardRewards(string campaignId){
		// The reply goes to LeaderboardRewardsObserver, which hands the JSON to
		// InstantiateMpRewardPanel.deserialiseLeaderBoardDataFormString.
		NAZARASDK.RewardMerchandise.getLeaderboardRewards(campaignId,new LeaderboardRewardsObserver());
	}

	public void getLevelBaseRewards(string campaignId){
		// LevelBaseRewardsObserver only logs the reply.
		NAZARASDK.RewardMerchandise.getLevelBaseRewards(campaignId,new LevelBaseRewardsObserver());
	}


	public void submitScore(string gameName,string score,string deviceID,string userID){
		// Score and ids are passed as strings; the reply goes to ScorePostObserver.
		NAZARASDK.RewardMerchandise.submitScore(gameName,score,deviceID,userID,new ScorePostObserver());
	}

	/// <summary>
	/// This function is to submit the reward details from client
	/// </summary>
	/// <param name="campaignId">Campaign identifier.</param>
	/// <param name="type_game">Type game.</param>
	/// <param name="username">Username.</param>
	/// <param name="email">Email.</param>
	/// <param name="mobile">Mobile.</param>
	public void submitWinnerRewardsDetails (string campaignId, string type_game, string username, string email, string mobile) {
		// Uses the same CheckWinnerDetailsSubmitted observer as submitWinnerDetails, which only
		// logs the success flag.
		NAZARASDK.RewardMerchandise.submitWinnerRewardsDetails(campaignId, type_game, username, email, mobile, new CheckWinnerDetailsSubmitted());
	}




	  // Converting string data to objects data
	public void deserialiseDataFormString(string dataString)
	{
		// Replaces campaignObjectData with the parsed response, so any earlier response object is
		// dropped even if this one reports failure.
		campaignObjectData = JsonReader.Deserialize<CampaignRootObject>(dataString);
	
		Debug.Log("NSDK :::  campaignObjectData is success "+campaignObjectData.Success+"   Message  "+campaignObjectData.Message);
		// Sized to the entry count, or to 0 when Data is null, before Success is checked.
		DataConfig[] tmpEntityInfo = new DataConfig[campaignObjectData.Data != null ? campaignObjectData.Data.Count : 0];
		// Entries are copied only when Success is true; otherwise dataConfig keeps its earlier
		// value. Example: a response with Success true and two entries gives a two-element
		// dataConfig in the same order.
		if(campaignObjectData.Success==true)
		{
			for(int i = 0; i < campaignObjectData.Data.Count ; i++)
			{
				Data temp=campaignObjectData.Data[i];
				// Copies every Data property into a DataConfig, in the order the constructor
				// expects.
				tmpEntityInfo[i] = new DataConfig(temp.campaignid,temp.campaignname,temp.campaigncode,temp.description,
		                                         temp.campaigntype,temp.frequency,temp.gameid,temp.image,temp.giftimage,
		                                         temp.giftdetails,temp.gameversion,temp.pushmsgtitle,temp.pushmessage,
		                                         temp.noofticket,temp.peruserticket,temp.noofwinners,temp.timer,temp.formurl,
		                                         temp.validfrom,temp.validto,temp.status,temp.tandc,temp.gamename,
		                                         temp.leaderboardtype,temp.leaderboard_id,temp.remainingPeriod);
		   Debug.Log("NSDK :: Respone of MpRewardWinnersData ===");
		   Debug.Log(temp.campaignid+"  "+temp.campaignname+"  "+temp.campaigncode+"  "+temp.description+"  "+
		             temp.campaigntype+"  "+temp.frequency+"  "+temp.gameid+"  "+temp.image+"  "+temp.giftimage+"  "+
		             temp.giftdetails+"  "+temp.gameversion+"  "+temp.pushmsgtitle+"  "+temp.pushmessage+"  "+
		             temp.noofticket+"  "+temp.peruserticket+"  "+temp.noofwinners+"  "+temp.timer+"  "+temp.formurl+"  "+
		             temp.validfrom+"  "+temp.validto+"  "+temp.status+"  "+temp.tandc+"  "+temp.gamename+"  "+
		             temp.leaderboardtype+"  "+temp.leaderboard_id+"  "+temp.remainingPeriod);
				
			}
            // Writes to the static instance rather than to this, so the singleton holds the result
            // whichever NSDK object parsed it.
            instance.dataConfig=tmpEntityInfo;
        }
        else
        {
            Debug.Log("Is Success ::  "+campaignObjectData.Success);
        }
	}
}




/// <summary>
/// Shared holder for ad-frequency settings that onApiInit fills from game config.
/// </summary>
public class GetNumbersOfOverAndWickets
{
	public string oversAndWickets;
	public int ad_after_over;
	public int ad_after_wicket;
	public bool isSuccess;
}



public class GetGiftImageUrl
{
	public string giftimage;

}

namespace SydaTec
{
//Mp REwards Observer Class
public class IsWinnerObserver:AndroidJavaProxy {
	/// <summary>
	/// Binds this proxy to the named Java interface. The native side calls onSuccess and onFailure
	/// by name, so the names and parameter types here must match that interface; the same holds for
	/// every observer below.
	/// </summary>
	public IsWinnerObserver():base("com.beltarix.rewardsmodule.IsWinnerObserver")
	{
		Debug.Log("IsWinnerObserver constructor");
	}
	/// <summary>
	/// Parses the winners JSON in InstantiateMpRewardPanel and stops when its Success is false.
	/// Otherwise it takes the first campaign not yet claimed, requests its leaderboard rewards,
	/// passes it to the panel callback, saves its id under USER_WINNER_CAMPAIGN_ID and stops.
	/// Example: with campaigns 5 (claimed) and 8 (unclaimed), only 8 is handled.
	/// </summary>
	public void onSuccess(string message)
		{
			Debug.Log("IsWinnerObserver onSuccess "+message);

		InstantiateMpRewardPanel.instance.deserialiseDataFormString(message);

		if (!InstantiateMpRewardPanel.instance.mpRewardRootObject.Success) {
			Debug.LogError ("IsWinnerObserver :::  "+InstantiateMpRewardPanel.instance.mpRewardRootObject.Success + "    NO need to show pop Up");
			return;
		}
			foreach (MpRewardWinnersDataConfig campaign in InstantiateMpRewardPanel.instance.mpWinnerDataConfig) {
				if (!campaign.isclaimed) {
				NSDK.instance.getLeaderboardRewards(campaign.campaignid.ToString());
				
					InstantiateMpRewardPanel.instance.MpRewardObserverCallback(campaign);
					PlayerPrefs.SetString("USER_WINNER_CAMPAIGN_ID",campaign.campaignid.ToString());
					Debug.Log("IsWinnerObserver::"+campaign.frequency+" Winner");
					break;
				}
			}

		}
	public void onFailure(string message)
		{
			Debug.Log("IsWinnerObserver onFailure "+message);
        }
}

public class CheckWinnerDetailsSubmitted:AndroidJavaProxy {
	public CheckWinnerDetailsSubmitted():base("com.beltarix.rewardsmodule.CheckWinnerDetailsSubmitted")
	{
		Debug.Log("CheckWinnerDetailsSubmitted constructor");
	}
	
	/// <summary>
	/// Only logs whether the winner details were accepted.
	/// </summary>
	public void onWinnerDetailsSubmitted (bool success) {
		Debug.Log("CheckWinnerDetailsSubmitted onWinnerDetailsSubmitted "+success);
	}

}

public class CheckIfWinnerObserver:AndroidJavaProxy {
	public CheckIfWinnerObserver():base("com.beltarix.rewardsmodule.CheckIfWinnerObserver")
	{
		Debug.Log("CheckIfWinnerObserver constructor");
	}
	
	public void onSuccess () {
		Debug.Log("CheckIfWinnerObserver onSuccess");
	}

	/// <summary>
	/// Logs the failure only; the dates and remaining time it receives are not used here.
	/// </summary>
	public void onFailure (string startDate, string endDate, long remainingTime) {
		Debug.Log("CheckIfWinnerObserver onFailure");
	}

}

public class LevelBaseWinnerObserver:AndroidJavaProxy {

	public LevelBaseWinnerObserver():base("com.beltarix.rewardsmodule.LevelBaseWinnerObserver")
	{
		Debug.Log("LevelBaseWinnerObserver constructor");
	}

	/// <summary>
	/// Level-based winner replies are only logged, on success and on failure.
	/// </summary>
	public void onSuccess(string message){
		Debug.Log("LevelBaseWinnerObserver onSuccess "+message);
	}
	
	public void onFailure(string message){
		Debug.Log("LevelBaseWinnerObserver onFailure "+message);
	}

}


public class LeaderboardRewardsObserver:AndroidJavaProxy {
	public LeaderboardRewardsObserver():base("com.beltarix.rewardsmodule.LeaderboardRewardsObserver")
	{
		Debug.Log("LeaderboardRewardsObserver constructor");
	}
	
	/// <summary>
	/// The leaderboard reply JSON is parsed by InstantiateMpRewardPanel; failures are only logged.
	/// </summary>
	public void onSuccess(string message){
		Debug.Log("LeaderboardRewardsObserver onSuccess "+message);
		//MpReward Response
		InstantiateMpRewardPanel.instance.deserialiseLeaderBoardDataFormString(message); 
	

	}
	
	public void onFailure(string message){
		Debug.Log("LeaderboardRewardsObserver onFailure "+message);

	}

}

public class LevelBaseRewardsObserver:AndroidJavaProxy {
	public LevelBaseRewardsObserver():base("com.beltarix.rewardsmodule.LevelBaseRewardsObserver")
	{
		Debug.Log("LevelBaseRewardsObserver constructor");
	}
	
	/// <summary>
	/// Level-based reward replies are only logged.
	/// </summary>
	public void onSuccess(string message){
		Debug.Log("LevelBaseRewardsObserver onSuccess "+message);
		
		
	}
	
	public void onFailure(string message){
		Debug.Log("LevelBaseRewardsObserver onFailure "+message);
		
	}

}





////////       SDK Wrapper Observer classes /////////
public class InitApiObserver : AndroidJavaProxy 
{
	public InitApiObserver(): base("in.co.cc.nsdk.network.observers.InitApiObserver")
	{
		Debug.Log("InitApiObserver constructor");
	}
	
	public delegate void ApiInit(bool success , string message);
	
	/// <summary>
	/// Optional extra listeners. They run after NSDK.instance.onApiInit has returned, so sv and
	/// getNumbers are already filled when they see the result.
	/// </summary>
	public event ApiInit onApiInitCalled;
	
	public void onApiInit(bool success , string message)
	{
			Debug.Log("onAPiInit success:"+success+" message:"+message);
		// Needs NSDK.instance to be set; Start assigns it before requesting permissions, and the
		// API init request only follows from onAskPermission.
		NSDK.instance.onApiInit(success , message);
		if(onApiInitCalled != null)
		{
			onApiInitCalled.Invoke(success , message);
		}
	}
}

public class AskPermissionObserver : AndroidJavaProxy 
{
	public AskPermissionObserver() : base ("in.co.cc.nsdk.network.observers.AskPermissionObserver")
	{
		Debug.Log("AskPermissionObserver constructor");
	}
	
	public delegate void AskPermission(bool success);
	
	/// <summary>
	/// Optional extra listeners, invoked after NSDK has already started API init.
	/// </summary>
	public event AskPermission onAskPermissionCalled;
	
	public void onAskPermission(bool success)
	{
		// Forwards to NSDK first, which starts API init, and then to any attached handlers.
		NSDK.instance.onAskPermission(success);
		if(onAskPermissionCalled != null)
		{
			onAskPermissionCalled.Invoke(success);
		}
	}
}
public class GoogleTokenValidObserver : AndroidJavaProxy 
{
	public GoogleTokenValidObserver() : base("in.co.cc.nsdk.network.observers.GoogleTokenValidObserver")
	{
		Debug.Log("GoogleTokenValidObserver constructor");
	}
	
	/// <summary>
	/// The token check result and error text are only logged.
	/// </summary>
	public void onTokenVerified(bool success , string error)
	{
		Debug.Log("onTokenVerified Success:"+success+"Error:"+error);
	}
}

public class GetNotificaitonObserver : AndroidJavaProxy
{
	public GetNotificaitonObserver() : base("in.co.cc.nsdk.network.observers.GetNotificaitonObserver")
	{
		Debug.Log("GetNotificaitonObserver constructor");
	}
	
	public void onNotificationFetched(bool success , string error)
	{
		Debug.Log("onNotificationFetched success:"+success+" message:"+error);
	}
}

public class IncrementObserver : AndroidJavaProxy 
{
	public IncrementObserver() : base("in.co.cc.nsdk.network.observers.achievemnts.IncrementObserver")
	{
		Debug.Log("IncrementObserver constructor");
	}
	
	/// <summary>
	/// The AndroidJavaObject argument is not read; only the success flag and response text are
	/// logged.
	/// </summary>
	public void onIncremented(bool success , AndroidJavaObject a, string response)
	{
		Debug.Log("onIncremented success:"+success+" response:"+response);
	}
}

public class GCMListener : AndroidJavaProxy
{
	public GCMListener() : base("in.co.cc.nsdk.gcm.GCMListener")
	{	
		Debug.Log("GCMListener constructor");
	}
	
	/// <summary>
	/// Only type and sender are logged; the third argument is not read.
	/// </summary>
	public void onNotificationRecieved(string type , string senderId , AndroidJavaObject b)
	{
		Debug.Log("GCMListener type:"+type+" senderId:"+senderId);
	}
}

public class BeltarixPokktCallBacks : AndroidJavaProxy
{
	public BeltarixPokktCallBacks() : base("in.co.cc.nsdk.ad.pokkt.BeltarixPokktCallBacks")
	{
		Debug.Log("BeltarixPokktCallBacks constructor");
	}
	
	public void onDownloadCompleted(float v)
	{
		Debug.Log("onDownloadCompleted :"+ v);
	}
	
	public void onDownloadFailed(string s)
	{
		Debug.Log("onDownloadFailed :"+s );
	}
	
	public void onVideoClosed(bool b)
	{
		Debug.Log("onVideoClosed :"+b);
	}
	
	public void onVideoCompleted()
	{
		Debug.Log("onVideoCompleted");
	}
	
	public void onVideoDisplayed()
	{
		Debug.Log("onVideoDisplayed");
	}
	
	/// <summary>
	/// The video response object is not read; every callback in this class only logs.
	/// </summary>
	public void onVideoGratified(AndroidJavaObject videoResponse)
	{
		Debug.Log("onVideoGratified");
	}
	
	public void onVideoSkipped()
	{
		Debug.Log("onVideoSkipped :");
	}
}

public class FyberObserver : AndroidJavaProxy
{
	public static AndroidJavaObject ad;
	public FyberObserver() : base("in.co.cc.nsdk.network.observers.FyberObserver")
	{
		Debug.Log("FyberObserver constructor");
	}
	
	public void onFyberCoinsReceived(int fyberCoins)
	{
		Debug.Log("Fyber Coins Received " + fyberCoins);
		// Adds the received coins to the MPWallet singleton, which must exist when the native side
		// calls back; errors are only logged.
		MPWallet.instance.AdjustWalletValue(fyberCoins);
	}
	
	public void onFyberError(string error_message)
	{
		Debug.Log("Fyber Error " + error_message);
	}
}

public class GCMIdObserver : AndroidJavaProxy
{
	/// <summary>
	/// The $ in the name points at a nested Java interface, the same form FirebaseNSDK uses for its
	/// nested class.
	/// </summary>
	public GCMIdObserver() : base("in.co.cc.nsdk.utils.GCMUtil$GCMIdObserver")
	{
		Debug.Log("GCMIdObserver constructor");
	}
	
	public void onGCMIdObtained(bool success , string id)
	{
		Debug.Log("GCMListener success:"+success+" Id:"+id);
	}
}

public class NotificationToggleListener : AndroidJavaProxy
{
	public NotificationToggleListener() : base("in.co.cc.nsdk.network.observers.NotificationToggleListener")
	{
		Debug.Log("NotificationToggleListener constructor");
	}
	
	/// <summary>
	/// Logs the toggle result, the new enabled state and the message.
	/// </summary>
	public void onNotificationToggle(bool success , bool isEnable , string message)
	{
		Debug.Log("onNotificationToggle success:"+success+" isEnable "+isEnable+" message:"+message);
	}
}

public class AppAttributeObserver : AndroidJavaProxy
{
	public AppAttributeObserver() : base("in.co.cc.nsdk.network.observers.AppAttributeObserver")
	{
		Debug.Log("AppAttributeObserver");
	}
	
	public void onAppAttributeFetched(bool success , string error)
	{
		Debug.Log("onAppAttributeFetched success:"+success+" error:"+error);
	}
}

public class NearByObserver : AndroidJavaProxy
{
	public NearByObserver() : base("in.co.cc.nsdk.network.observers.NearByObserver")
	{
		Debug.Log("NearByObserver constructor");
	}
	
	/// <summary>
	/// The nearby data string is only logged and is not parsed.
	/// </summary>
	public void onNearByFetched(bool success , string nearByData)
	{
		Debug.Log("NearByObserver success:"+success+" message:"+nearByData);
	}
}

public class DeleteAppObserver : AndroidJavaProxy
{
	public DeleteAppObserver() : base("in.co.cc.nsdk.network.observers.DeleteAppObserver")
	{
		Debug.Log("DeleteAppObserver constructor");
	}
	
	public void onAppDeleted(bool success , string message)
	{
		Debug.Log("onAppDeleted success:"+success+" message:"+message);
	}
}

public class NotificationUnSubscribeObserver : AndroidJavaProxy
{
	public NotificationUnSubscribeObserver() : base("in.co.cc.nsdk.network.observers.NotificationUnSubscribeObserver")
	{
		Debug.Log("NotificationUnSubscribeObserver constructor");
	}
	
	public void onTopicUnSubscribed(bool success ,string message)
	{
		Debug.Log("onTopicUnSubscribed success:"+success+" message:"+message);
	}
}

public class NotificationSubscribeObserver : AndroidJavaProxy
{
	public NotificationSubscribeObserver() : base("in.co.cc.nsdk.network.observers.NotificationSubscribeObserver")
	{
		Debug.Log("NotificationSubscribeObserver constructor");
	}
	
	/// <summary>
	/// Subscribe and unsubscribe results are only logged; nothing in this file reacts to them.
	/// </summary>
	public void onTopicSubscribed(bool success ,string message)
	{
		Debug.Log("onTopicSubscribed success:"+success+" message:"+message);
	}
}

}
