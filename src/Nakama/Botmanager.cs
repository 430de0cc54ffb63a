/*
 * Sets up bot accounts on the Nakama server and serves bot profiles. instantiatBotClients must run
 * first to build one managed client per bot. RegisterBotsViaBotClients then authenticates each bot
 * with a login id from the bots_profiles resource; for accounts that already exist it logs in,
 * stores the matching bots_strategy entry and adds the bot to bp, which is pushed by RPC 15
 * seconds later. getBots separately returns bots from a PlayerPrefs cache or a fresh server fetch.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Pathfinding.Serialization.JsonFx;
using Nakama;
/// <summary>
/// Shapes for the JSON in the bots_profiles and bots_strategy resources, filled by JsonFx through
/// these properties.
/// </summary>
public class info
{
	public string team_logo {set; get;}
	public string team_name {set; get;}
	public string login_id {set; get;}
}
public class Profiles
{
	public List<info> info{ set; get;}
}
public class BotStrategy
{
	public List<string> bowling_order{set; get;}
	public List<int> field_arrangement{set; get;}
	public List<string> team{set; get;}
}
public class Strategies
{
	public List<BotStrategy> bot_strategy{ set; get;}

}

public class BotManager : MonoBehaviour {

	private Profiles bot_profiles = new Profiles();

	private Strategies strategies = new Strategies();
	private TextAsset bindataBots;
	private StringBuilder botResources;
	private TextAsset bindataStrategy;
	private StringBuilder botsStrategyResources;
	private readonly INClient _client1;

	/// <summary>
	/// Shared with getBots: holds the profiles last fetched or read from cache.
	/// </summary>
	public static BotProfiles botProfiles;
	private BotProfiles bp = new BotProfiles ();
	public string[] userIds;
	public NManagedClient[] botClients;

	public static void getBots(int count,bool enableCaching, System.Action<Bot[]> success)
	{

		Debug.Log ("getBots() count " + count);
		// The cache is used only when caching is on and the stored copy hasn't expired; on a fetch
		// error success is never called.
		if (enableCaching && !fetchedBotsExpired ()) {
			BotProfiles  tempProfile = JsonUtility.FromJson<BotProfiles> (PlayerPrefs.GetString ("nk.fetchedBots"));
			botProfiles = tempProfile;
			Debug.Log ("Returning cached Bots");
			success (botProfiles.getBots (count));
			Debug.Log ("Returning cached Bots");
		}
		else
		{
		DataStorage.fetchBotsProfiles(NkSessionMgr.mgr._client,
				(BotProfiles profiles) => { 
					botProfiles = profiles;
					Debug.Log("profiles::" + JsonUtility.ToJson(profiles));
					if (enableCaching) {
						Debug.Log ("Setting Player Pref nk.fetchedBots  nk.botFetchedTime");
						PlayerPrefs.SetString ("nk.fetchedBots",JsonUtility.ToJson(botProfiles));
						// Stored as DateTime ticks so fetchedBotsExpired can rebuild the time.
						PlayerPrefs.SetString("nk.botFetchedTime", DateTime.Now.Ticks.ToString());
					}
					success(botProfiles.getBots(count));
				},
				(INError err) => { 
					Debug.LogError("bots not returned, unable to proceed");

				});
				}
	}

	public static bool fetchedBotsExpired()
	{

		if (PlayerPrefs.HasKey ("nk.fetchedBots") && PlayerPrefs.HasKey ("nk.botFetchedTime")) 
		{
			Debug.Log ("2323");
			// Expired when either key is missing, more than 24 hours have passed, or the stored
			// time lies over an hour in the future.
			var difference = (DateTime.Now - new System.DateTime( long.Parse(PlayerPrefs.GetString("nk.botFetchedTime")))).TotalHours;
			if (difference > 24 || difference < -1) {
				Debug.Log ("2323 gg");
				return true;
			} else {
				Debug.Log ("2323 gg33");
				return false;
			}
		} else {
			Debug.Log ("2323 gg35553");
			return true;
		}
	}

	void  loadBotProfiles()
	{
		bindataBots = Resources.Load ("bots_profiles",typeof(TextAsset)) as TextAsset;
		botResources = new StringBuilder();
		// Capacity is preset before the text is appended; appending the TextAsset adds its text
		// through ToString.
		botResources.Capacity = 85000;
		botResources.Append(bindataBots);
		bot_profiles =  Pathfinding.Serialization.JsonFx.JsonReader.Deserialize<Profiles>(botResources.ToString());
	}

	void loadBotsStrategy()
	{
		bindataStrategy = Resources.Load ("bots_strategy",typeof(TextAsset)) as TextAsset;
		botsStrategyResources = new StringBuilder();
		botsStrategyResources.Capacity = 85000;
		botsStrategyResources.Append(bindataStrategy);

		strategies =  Pathfinding.Serialization.JsonFx.JsonReader.Deserialize<Strategies>(botsStrategyResources.ToString());


		for(int i = 0;i<strategies.bot_strategy.Count;i++)
		{
			Debug.Log("here " + strategies.bot_strategy[i].team[0]);
		}

	}
		// Use this for initialization
		void Start () {
		// Keeps this GameObject across scene loads, so bot clients and coroutines survive scene
		// changes.
		DontDestroyOnLoad (this);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void instantiatBotClients (int c, string ServerHost, uint ServerPort, bool ServerSsl,string ServerKey) {

		// Replaces any earlier arrays; userIds and bp.bots start empty.
		botClients = new NManagedClient[c];
		userIds = new string [c];
		bp.bots = new List<Bot> ();

		for (int i = 0; i < c; i++) {
				
			NClient client = new NClient.Builder(ServerKey)
				.Host(ServerHost).Port(ServerPort).SSL(ServerSsl)
				.Timeout(20000).ConnectTimeout(20000)
				.Build();

					botClients[i] = new NManagedClient(client);
		}

	}
	public void RegisterBotsViaBotClients()
	{
		loadBotProfiles ();
		loadBotsStrategy ();
		for (int j = 0; j < botClients.Length; j++) {
			// Copy of the loop index, so each callback keeps its own value; capturing j would see
			// its final value.
			int i = j;
			// Bot i uses profile i and strategy i, so both resources need at least as many entries
			// as there are clients.
			NAuthenticateMessage message =  NAuthenticateMessage.Custom(bot_profiles.info [i].login_id);
			botClients[i].Register(message,(INSession session) =>
				{
					Debug.Log("Register Success");

					// A fresh registration only connects; on this path no Bot is recorded and no
					// strategy is stored.
					botClients[i].Connect(session, done =>
						{

						});

				},(INError err) =>
					{
						Debug.LogErrorFormat("Error: code '{0}' with '{1}'.", err.Code, err.Message);
						// Only the account-in-use error leads to a login.
						if(err.Code ==  ErrorCode.UserRegisterInuse){
							botClients[i].Login(message,(INSession session) =>
								{
									userIds[i] = session.Id;
							
									botClients[i].Connect(session, done =>
									{

										// After login the session id becomes the bot's user id,
										// the bot joins bp, its strategy is written and its
										// coroutine starts.
										Bot b = new Bot ();
										b.user_id = session.Id;
										b.login_id = bot_profiles.info [i].login_id;
										bp.bots.Add (b);
										BotStrategy temp = strategies.bot_strategy [i];
										updateBotProfile(botClients[i], bot_profiles.info [i].team_name , bot_profiles.info [i].team_logo, session.Id , temp);
										StartCoroutine(botLifeRoutine(botClients[i],i,b));
									});

								
								},(INError err2) =>
									{
										Debug.LogErrorFormat("Error: code '{0}' with '{1}'. ", err2.Code, err2.Message);

									});

						}



				});
		
		
		}
		// Starts right after the registrations are sent, so bots have only the 15-second wait to
		// reach bp before it is pushed.
		StartCoroutine (pushBotsProfiles());
	}

	public void handleCallbacksOfBots()
	{
		for (int i = 0; i < botClients.Length; i++)
		{
			// Dispatches each bot client's queued results; the register, login and connect
			// callbacks above run from here.
			botClients[i].ExecuteActions();
		}
	}
		IEnumerator pushBotsProfiles()
		{
				yield return new WaitForSeconds (15f);
				Debug.Log ("15 minutes over");
				string jsonString = JsonUtility.ToJson (bp);
					var message = new NRuntimeRpcMessage.Builder ("bots_profile.update_bots_profile")
					.Payload(jsonString)
					.Build();

			NkSessionMgr.mgr._client.Send<INRuntimeRpc>(message,
					rpc =>
					{
						Debug.Log("success");
					},
					err =>
					{
						Debug.Log("RPC_GetChallengeConfig  error" + err.Message);
					}
			);

		}

		void updateBotProfile(INClient client, string team_name , string team_logo, string user_id, BotStrategy bs)
		{

				string bowlingOrderJson = JsonHelper.listToJson (bs.bowling_order);
				string teamJson = JsonHelper.listToJson (bs.team);
				string fieldArrangementJson = JsonHelper.listToJson (bs.field_arrangement);

				
				// Each field is first Init-ed and then Replace-d with the same JSON, with
				// owner-only read and write on the bot's team strategy record.
				var message = new NStorageUpdateMessage.Builder ().Update (
					               NakamaManager.Bucket, NakamaManager.Team_Collection, NakamaManager.Team_Strategy_Record,
					string.Empty,  Nakama.StoragePermissionRead.OwnerRead, Nakama.StoragePermissionWrite.OwnerWrite,
					new NStorageUpdateMessage.StorageUpdateBuilder()
					.Init("/bowling_order", bowlingOrderJson)
					.Init("/team", teamJson)
					.Init("/field_arrangement", fieldArrangementJson)
					.Replace("/bowling_order", bowlingOrderJson)
					.Replace("/team", teamJson)
					.Replace("/field_arrangement", fieldArrangementJson)
					.Build()).Build ();
					



				client.Send<INResultSet<INStorageKey>>(message,
					list =>{

					Debug.Log ("Updated bot strategy============ ");
						},
					err =>
					{
						Debug.Log("error" + err.Message);
					}
				);





		}

		IEnumerator botLifeRoutine(INClient client , int botIndex,Bot b)
			{

			while(true)
			{
				// Waits 5 seconds per turn for as long as the coroutine runs; the loop does
				// nothing else.
				yield return new WaitForSeconds (5f);
			}
			}
}
