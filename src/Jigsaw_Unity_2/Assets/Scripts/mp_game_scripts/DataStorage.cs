/*
 * Wraps the Nakama client calls a multiplayer game needs: storage reads and writes for the team
 * strategy, tournaments, the wallet, user stats, bot profiles and the challenge inbox and outbox,
 * plus updates to the user's own profile metadata and leaderboard listing. Each Nakama-facing
 * method builds a message, sends it through the given INClient and reports back only through its
 * callback and error delegates, never through a return value. The team strategy record's version
 * lives in NakamaManager.instance.team_strategy_version: a fetch stores it and an update sends it
 * and stores the new one. Profile metadata changes first fetch the user, change one field in the
 * fetched metadata JSON and send the whole object back. Leaderboard results are cached per
 * leaderboard id in four static dictionaries, with a 30000-unit reuse window measured in
 * client.ServerTime.
 */
using UnityEngine;
using Nakama;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// Every member is static, so none of the methods here depend on a component instance or scene
/// object.
/// </summary>
public class DataStorage : MonoBehaviour {

    /// <summary>
    /// Per leaderboard id, the client.ServerTime at which the last successful list was handled; the
    /// cache window in fetchLeaderboard is measured from this value. The capacity of 3 is only an
    /// initial size.
    /// </summary>
    public static Dictionary<string, long> lastFetchedLBAt = new Dictionary<string, long>(3);
    /// <summary>
    /// Per leaderboard id, the last leaderboard built by fetchLeaderboard; it is handed back
    /// unchanged on a cache hit.
    /// </summary>
    public static Dictionary<string, MpLeaderboard> lastRecivedLB = new Dictionary<string, MpLeaderboard>(3);
    /// <summary>
    /// Per leaderboard id, the current user's own entry, taken from the top-20 page or from the
    /// rank RPC. It can hold null when the RPC found no rank.
    /// </summary>
    public static Dictionary<string, LBPlayer> lastRecivedLBPlayer = new Dictionary<string, LBPlayer>(3);
    /// <summary>
    /// Per leaderboard id, whether the cached leaderboard must be refetched. A missing key counts
    /// as dirty, because fetchLeaderboard reads it with a default of true. Within this class it is
    /// only ever set to false.
    /// </summary>
    public static Dictionary<string, bool> leaderboardDirty = new Dictionary<string, bool>(3);
    #region save-team-and-strategy

    /// <summary>
    /// Serializes the three lists to JSON and writes them as one patch to the user's team strategy
    /// record. Each path gets both an Init and a Replace op, so the same patch covers a record that
    /// lacks the fields and one that already has them.
    /// </summary>
    public static void updateTeamAndStrategy(INClient client,List<string> bowling_order,List<string> team,List<int> field_arrangement, Action<INError> error) {
        var serialized_bowling_order = JsonHelper.listToJson(bowling_order);
        var serialized_team = JsonHelper.listToJson(team);
        var serialized_field_arrangement = JsonHelper.listToJson(field_arrangement);
        // The stored team_strategy_version ties this write to the version seen by the last fetch
        // or update. Calling fetchTeamAndStrategy first is what sets that value.
        var update_tx_message = new NStorageUpdateMessage.Builder()
            .Update(
                    NakamaManager.Bucket, NakamaManager.Team_Collection, NakamaManager.Team_Strategy_Record, 
                    NakamaManager.instance.team_strategy_version, StoragePermissionRead.OwnerRead, StoragePermissionWrite.OwnerWrite,
                    new NStorageUpdateMessage.StorageUpdateBuilder()
                        .Init("/bowling_order", serialized_bowling_order)
                        .Init("/team", serialized_team)
                        .Init("/field_arrangement", serialized_field_arrangement)
                        .Replace("/bowling_order", serialized_bowling_order)
                        .Replace("/team", serialized_team)
                        .Replace("/field_arrangement", serialized_field_arrangement)
                        .Build()
                    ).Build();
        // Saving the returned version keeps the next update in step with the record. With a single
        // record written, the loop runs once; if there were several keys, the last one's version
        // would win.
        client.Send(update_tx_message, (INResultSet<INStorageKey> list) =>
        {
            foreach (var k in list.Results) {
                NakamaManager.instance.team_strategy_version = k.Version;
            }
        }, error);
    }

    /// <summary>
    /// Reads the team strategy record owned by userId. The callback receives the deserialized
    /// Strategy, or null when no record exists yet.
    /// </summary>
    public static void fetchTeamAndStrategy(INClient client, string userId, Action<Strategy> callback, Action<INError> error)
    {
        var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Team_Collection, NakamaManager.Team_Strategy_Record, userId).Build();
        client.Send(message, (INResultSet<INStorageData> data) =>
        {
            if (data.Results.Count > 0) {
                // The version is stored before deserializing, so a later updateTeamAndStrategy
                // call carries the version this read saw.
                NakamaManager.instance.team_strategy_version = data.Results[0].Version;
                Strategy strategy = JsonReader.Deserialize<Strategy>(data.Results[0].Value);
                callback(strategy);
            }
            else
            {
                callback(null);
            }
        }, error);
    }
    #endregion


    #region Tournament data
    /// <summary>
    /// Lists every record in the active tournament collection owned by userId and returns only
    /// their record keys, not their values. When the user has no records, the callback gets an
    /// empty list rather than null.
    /// </summary>
    public static void fetchActiveTournamentsList(INClient client,  string userId, Action<List<string>> callback, Action<INError> error)
    {
        var message = new NStorageListMessage.Builder()
                        .Bucket(NakamaManager.Bucket)
                        .Collection(NakamaManager.Active_Tournament_Collection)
                        .UserId(userId)
                        .Build();
        
        client.Send(message, (list) => 
            {
                var tournaments = new List<string>();
                foreach(var k in list.Results)
                {
                    tournaments.Add(k.Record);
                }
                callback(tournaments);

            }, error);

    }

    /// <summary>
    /// Fetches one tournament record by key, with no user id, and sorts its leaderboard by
    /// combined_points from highest to lowest before returning it. For example, points 120, 300 and
    /// 90 come back ordered 300, 120, 90. The callback gets null when the record is absent.
    /// </summary>
    public static void fetchTournament(string tournament_id, INClient client, Action<MpTournament> callback, Action<INError> error){
        var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Tournament_Collection, tournament_id).Build();
        client.Send( message, (data) => {
            if (data.Results.Count > 0) {
                var tour =  JsonReader.Deserialize<MpTournament>(data.Results[0].Value);
                // Comparing p2 against p1 reverses the natural ascending order, which gives the
                // descending sort.
                tour.leaderboard.Sort((p1, p2) => p2.combined_points.CompareTo(p1.combined_points));
                callback(tour);
            } else {
                callback(null);
            }
        }, error);
    }

   /// <summary>
   /// Lists and deserializes every tournament history record owned by userId. Unlike the active
   /// views, each leaderboard here is sorted by reward, highest first. An empty history yields an
   /// empty list.
   /// </summary>
   public static void fetchTournamentHistory(INClient client,  string userId, Action<List<MpTournament>> callback, Action<INError> error)
    {
        var message = new NStorageListMessage.Builder()
                        .Bucket(NakamaManager.Bucket)
                        .Collection(NakamaManager.Tournament_History_Collection)
                        .UserId(userId)
                        .Build();
        
        client.Send(message, (list) => 
            {
                var tournaments = new List<MpTournament>();
                foreach(var k in list.Results)
                {
                    var tour = JsonReader.Deserialize<MpTournament>(k.Value);
                    tour.leaderboard.Sort((p1, p2) => p2.reward.CompareTo(p1.reward));
                    tournaments.Add(tour);
                }
                callback(tournaments);

            }, error);

    }
    #endregion

    #region user-wallet-stats

    /// <summary>
    /// Fetches the user's wallet record and passes the "coins" field to the callback as text, or
    /// null when no wallet record exists. The error wrapper logs the code and message before
    /// forwarding the same error object.
    /// </summary>
    public static void fetchWallet(INClient client, string user_id, Action<string> callback, Action<INError> error)
	{
		var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Wallet_Collection, NakamaManager.Wallet_Record, user_id).Build();
        client.Send(message,
		(list) =>
		{
            foreach(var k in list.Results) {
                Debug.LogFormat("Record value '{0}'", k.Value);
            }
            if (list.Results.Count > 0) {
                JSONObject wallet = new JSONObject(list.Results[0].Value);
                // ToString on the JSON field yields the number's text, for example "250", so
                // callers must parse it themselves.
                string coin = wallet.GetField("coins").ToString();
                callback(coin);
            }
            else
            {
                callback(null);
            }
		}, 
		(err) =>
		{
            Debug.Log("fetchWallet() userid:"+user_id+" error "+ err.Code + " " + err.Message);
			error(err);
		});
	}

    /// <summary>
    /// Fetches the user's stats record. Unlike the other single-record fetchers, a missing record
    /// gives UserHistory.getEmpty() instead of null, so callers always receive an object.
    /// </summary>
    public static void fetchUserStats(INClient client, string userId, Action<UserHistory> callback, Action<INError> error){
        var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Users_Stats_Collection, NakamaManager.User_Stats_Record, userId).Build();
        client.Send( message, (data) => {
            if (data.Results.Count > 0) {
                Debug.Log("userId"+data.Results[0].UserId+"     "+data.Results[0].Value);
                var user_histoy = JsonReader.Deserialize<UserHistory>(data.Results[0].Value);
                callback(user_histoy);
            } else {
                callback( UserHistory.getEmpty());
            }
        }, error);
    }

    #endregion
    
    #region fetch-user-profile

    /// <summary>
    /// Fetches the signed-in user's own account and passes the raw INSelf through. Request, success
    /// and error are each logged with realtimeSinceStartup so round-trip time can be read from the
    /// console.
    /// </summary>
    public static void fetchUserProfile(INClient client, Action<INSelf> callback, Action<INError> error)
	{
        var message = NSelfFetchMessage.Default();
        DLog("DataStorage:: fetchUserProfile() INSelf request " + message.Payload + " Time: " + Time.realtimeSinceStartup);
        client.Send(message, (INSelf user) => {
            DLog("DataStorage:: fetchUserProfile() INSelf success " + message.Payload +" Time: "+Time.realtimeSinceStartup);
            callback(user);
        }, (err) => {
            DLog("DataStorage:: fetchUserProfile() INSelf error " + err.Code + err.Message +" Time: "+Time.realtimeSinceStartup);
			error(err);
        });
    }

    /// <summary>
    /// Fetches the signed-in user and converts the handle and selected metadata fields into a
    /// LocalUserProfile, passing it along with the raw INSelf. A field absent from the metadata
    /// keeps its default: is_bot false, an empty logo and an empty advert id list.
    /// </summary>
    public static void fetchUserProfile(INClient client, Action<LocalUserProfile, INSelf> callback, Action<INError> error){
        var message = NSelfFetchMessage.Default();
        DLog("DataStorage:: fetchUserProfile() request Time: "+Time.realtimeSinceStartup+" request "+message.Payload);
        client.Send(message, (INSelf user) => {
            bool isBot = false;
            string team_name = user.Handle;
            string team_logo = string.Empty;
            List<string> google_advert_ids = new List<string>();
            DLog("DataStorage:: fetchUserProfile() success " + user.ToString() + " Time: "+Time.realtimeSinceStartup);
            // The metadata string is parsed as JSON, and each optional field is read only after
            // HasField confirms it is present.
            JSONObject metaData = new JSONObject(user.Metadata);
            if(metaData.HasField("team_logo"))
            {
                team_logo = metaData.GetField("team_logo").str;
            }
            if(metaData.HasField("is_bot"))
            {
                // The explicit cast relies on JSONObject's conversion to bool for a boolean field.
                isBot = (bool)metaData.GetField("is_bot");
            }
            if(metaData.HasField("google_advert_ids"))
            {
                // Every entry of the stored array is copied in order, so duplicates stored in the
                // metadata also appear in the profile.
                foreach(JSONObject obj in metaData["google_advert_ids"].list)
                {
                    google_advert_ids.Add(obj.str);
                }
            }
            Debug.Log("team log in fetch"+team_logo);
            LocalUserProfile profile = new LocalUserProfile(isBot, team_name, team_logo, google_advert_ids, user.CreatedAt);
            callback(profile, user);

        }, (err) => {
            DLog("DataStorage:: fetchUserProfile() INSelf error " + err.Code + err.Message +" Time: "+Time.realtimeSinceStartup);
			error(err);
        });
    }

    /// <summary>
    /// Wraps the message in Unity rich-text tags, so it shows as bold blue text in the editor
    /// console.
    /// </summary>
    public static void DLog(string l){
        Debug.Log("<color=blue><b>" + l + "</b></color>");
    }

    /// <summary>
    /// Convenience form that first fetches the current user and then runs the four-argument
    /// overload on the result. There is no caller callback: a failed profile fetch is only logged.
    /// </summary>
    public static void addGoogleAdvertId(INClient client, string advertId, string fcmTokenId)
    {
        fetchUserProfile(client, (INSelf user) => {
            addGoogleAdvertId(client, advertId, fcmTokenId ,user);
        }, (err) => {
            Debug.Log("Error fetching user profile " + err.Message);
        });
    }
    
    /// <summary>
    /// Merges advertId into the google_advert_ids metadata array without duplicates, sets
    /// firebase_fcm_token, and writes the full metadata back. For example, stored ["a","b","a"]
    /// with advertId "c" becomes ["a","b","c"], while advertId "b" gives ["a","b"]. The outcome of
    /// the update is only logged.
    /// </summary>
    public static void addGoogleAdvertId(INClient client, string advertId, string fcmTokenId, INSelf user) {
        JSONObject metaData = new JSONObject(user.Metadata);
        if(!metaData.HasField("google_advert_ids"))
        {
            // When the field is missing, a new array is created holding advertId if it is
            // non-null. A null id therefore still produces an empty array field.
            JSONObject advert_ids = new JSONObject(JSONObject.Type.ARRAY);
            if(advertId != null)
            {
                advert_ids.Add(advertId);
            }
            metaData.AddField("google_advert_ids", advert_ids);
        }
        else
        {
            JSONObject idlist = metaData.GetField("google_advert_ids");
            List<string> advertIdlist = new List<string>();
            JSONObject arr = new JSONObject(JSONObject.Type.ARRAY);
            foreach(JSONObject item in idlist.list)
            {

                // Duplicates already stored are dropped while first-seen order is kept, because
                // each id goes into both the lookup list and the rebuilt array only on its first
                // appearance.
                if(!advertIdlist.Contains(item.str))
                {
                    advertIdlist.Add(item.str);
                    arr.Add(item.str);
                }
            }
            if(advertId != null && !advertIdlist.Contains(advertId))
            {
                arr.Add(advertId);
            }
            // Removing and then re-adding the field replaces its value. The same pattern replaces
            // the FCM token, is_bot and team_logo elsewhere in this class.
            metaData.RemoveField("google_advert_ids");
            metaData.AddField("google_advert_ids", arr);
            Debug.Log("ggggggggg" + arr.ToString());
        }
        // The token is written only when it is non-null and non-empty; otherwise any token already
        // stored stays as it was.
        if(fcmTokenId != string.Empty && fcmTokenId != null)
        {
            if(!metaData.HasField("firebase_fcm_token"))
            {
                metaData.AddField("firebase_fcm_token", fcmTokenId);
            }else{
                metaData.RemoveField("firebase_fcm_token");
                metaData.AddField("firebase_fcm_token", fcmTokenId);
            }
        }else{
            Debug.Log("Either FCM token is null or empty");
        }
        // The full metadata object built from the fetched copy is sent, so fields not touched here
        // are written back with the values read a moment earlier.
        string meta_json = metaData.ToString();
        var message = new NSelfUpdateMessage.Builder()
                        .Metadata(meta_json)
                        .Build();
        client.Send(message, (bool done) => {
            Debug.Log("Advertising id and FCM token added in user's metadata");
        }, (err) => {
            Debug.Log("Error in updating user's metadata " + err.Message);
        });
    }

    /// <summary>
    /// Read-modify-write of the is_bot metadata flag, using two requests: a profile fetch, then a
    /// metadata update. A failure in either request reaches the caller's error delegate, and
    /// success passes along the server's done flag.
    /// </summary>
    public static void updateUserProfile(INClient client, bool isBot, Action<bool> callback, Action<INError> error)
    {
        fetchUserProfile(client, (INSelf user) => {
            Debug.Log("meta" + user.Metadata);
            JSONObject metaData = new JSONObject(user.Metadata);
            if(!metaData.HasField("is_bot"))
            {
                metaData.AddField("is_bot", isBot);
            }else{
                metaData.RemoveField("is_bot");
                metaData.AddField("is_bot", isBot);
            }
            string meta_json = metaData.ToString();
            Debug.Log("meta" + meta_json);
            var message = new NSelfUpdateMessage.Builder()
                            .Metadata(meta_json)
                            .Build();
            client.Send(message, (bool done) => {
                callback(done);
            }, (err) => {
                error(err);
            });
        }, (err) => {
            error(err);
        });
    }

    /// <summary>
    /// Sets the account handle directly without fetching first, because the handle is a separate
    /// account field and not part of the metadata. It is the same handle that fetchUserProfile
    /// reports as the team name.
    /// </summary>
    public static void updateUserName(INClient client, string team_name,  Action<bool> callback, Action<INError> error)
    {   
        var message = new NSelfUpdateMessage.Builder()
                            .Handle(team_name)
                            .Build();
        DLog("DataStorage:: updateUserName() request " + message.Payload +" Time: "+Time.realtimeSinceStartup );
        client.Send(message, (bool done) => {
            DLog("DataStorage:: updateUserName() success "+" Done : "+done.ToString()+" Time: "+Time.realtimeSinceStartup);
            callback(done);
        }, (err) => {
            DLog("DataStorage:: updateUserName() error "+" Time: "+Time.realtimeSinceStartup);
            error(err);
        });
    }

    /// <summary>
    /// Read-modify-write of the team_logo metadata field, following the same fetch-then-update
    /// order as updateUserProfile, so other metadata fields are kept.
    /// </summary>
    public static void updateTeamLogo(INClient client, string team_logo,  Action<bool> callback, Action<INError> error)
    {
        fetchUserProfile(client, (INSelf user) => {
            JSONObject metaData = new JSONObject(user.Metadata);
            if(!metaData.HasField("team_logo"))
            {
                metaData.AddField("team_logo", team_logo);
            }else{
                metaData.RemoveField("team_logo");
                metaData.AddField("team_logo", team_logo);
            }
            string meta_json = metaData.ToString();
            var message = new NSelfUpdateMessage.Builder()
                            .Metadata(meta_json)
                            .Build();
            client.Send(message, (bool done) => {
                callback(done);
            }, (err) => {
                error(err);
            });
        }, (err) => {
            error(err);
        });
    }

    #endregion

    #region parent lobby

    /// <summary>
    /// Batches one fetch per tournament id into a single request, then deserializes each returned
    /// record and sorts its leaderboard by combined_points, highest first. The callback list
    /// follows the order of list.Results. An empty id list still sends a request containing no
    /// keys.
    /// </summary>
    public static void fetchMultipleTournaments(INClient client,  List<string> tournamentsIds, Action<List<MpTournament>> callback, Action<INError> error)
    {
        NStorageFetchMessage.Builder builder = new NStorageFetchMessage.Builder();
        for (int i = 0; i < tournamentsIds.Count; i++)
        {
            builder.Fetch(NakamaManager.Bucket, NakamaManager.Tournament_Collection, tournamentsIds[i]);
        }
        var message = builder.Build();
        client.Send(message, (list) => 
            {
                var tournaments = new List<MpTournament>();
                foreach(var k in list.Results)
                {
                    var tour = JsonReader.Deserialize<MpTournament>(k.Value);
                    tour.leaderboard.Sort((p1, p2) => p2.combined_points.CompareTo(p1.combined_points));
                    tournaments.Add(tour);
                }
                callback(tournaments);

            }, error);
    }

    /// <summary>
    /// Fetches the bot profiles record, which has no user id. The callback receives null when the
    /// record is missing.
    /// </summary>
    public static void fetchBotsProfiles(INClient client, Action<BotProfiles> callback, Action<INError> error)
    {
        
        var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Bots_Collection, NakamaManager.Bots_Record).Build();
        client.Send(message, (data) => 
        {
            if(data.Results.Count>0)
            {
                Debug.Log("fetchBotsProfiles bot profiles" + data.Results[0].Value);
                var bot_profiles = JsonReader.Deserialize<BotProfiles>(data.Results[0].Value);
                callback(bot_profiles);
            }
            else
            {
                callback(null);
            }
        }, error);
    
    }
    #endregion



    #region parent challenges

    /// <summary>
    /// Fetches one challenge record by key and deserializes it. The callback receives null when the
    /// record is missing.
    /// </summary>
    public static void fetchChallenge(string challenge_id, INClient client, Action<MpChallenge> callback, Action<INError> error){
        var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Challenge_Collection, challenge_id).Build();
        client.Send(message, (data) => {
            if (data.Results.Count > 0) {
                Debug.Log("challenge record " + data.Results[0].Value);
                var challenge = JsonReader.Deserialize<MpChallenge>(data.Results[0].Value);
                callback(challenge);
            } else {
                callback(null);
            }
        }, error);
    }

    /// <summary>
    /// Reads the user's inbox record and returns the challenge ids stored in its "c_list" array, in
    /// stored order. The callback gets an empty list when there is no inbox record. The result is
    /// meant to be passed to fetchInboxFromIds.
    /// </summary>
    public static void fetchAllInboxChallengeIds(INClient client, string user_id,  Action<List<string>> callback, Action<INError> error)
    {
        var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Inbox_Collection, NakamaManager.Inbox_Record, user_id).Build();
        client.Send(message, (data) => {
            if (data.Results.Count > 0) {
                JSONObject myObject = new JSONObject(data.Results[0].Value);
                JSONObject c_list = myObject.GetField("c_list");
                List<string> cids = new List<string>(c_list.Count);
                for (int i = 0; i < c_list.Count; i++)
                {
                    cids.Add(c_list[i].str);
                }
                callback(cids);
            } else {
                Debug.Log(" result challenges" + 0);
                callback(new List<string>());
            }
        }, error);
    }

    /// <summary>
    /// Loads the given challenge ids in one batched fetch. For an empty id list, no request is sent
    /// and the callback runs at once with an empty list.
    /// </summary>
    public static void fetchInboxFromIds(INClient client, string user_id, List<string> challenge_ids,  Action<List<MpChallenge>> callback, Action<INError> error)
    {
        if(challenge_ids.Count > 0)
        {
            NStorageFetchMessage.Builder cBuilder = new NStorageFetchMessage.Builder();
            for (int i = 0; i < challenge_ids.Count; i++)
            {
                cBuilder.Fetch(NakamaManager.Bucket, NakamaManager.Challenge_Collection, challenge_ids[i]);
            }
            var cMessage = cBuilder.Build();
            client.Send(cMessage,  (list) => {
                var inChallenges = new List<MpChallenge>();
                foreach(INStorageData k in list.Results)
                {
                    Debug.Log(" Inbox challenges" + k.Value);
                    var challenge = JsonReader.Deserialize<MpChallenge>(k.Value);
                    inChallenges.Add(challenge);
                }
                callback(inChallenges);
            }, error);
        }else{
            Debug.Log(" Inbox challenges" + 0);
            callback(new List<MpChallenge>());
        }
    }

    /// <summary>
    /// Reads the inbox ids and loads their challenges in one chained call. Unlike the split pair
    /// above, the callback gets null, not an empty list, when the record is missing or holds no
    /// ids.
    /// </summary>
    public static void fetchInboxChallenges(INClient client, string user_id,  Action<List<MpChallenge>> callback, Action<INError> error)
    {
        var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Inbox_Collection, NakamaManager.Inbox_Record, user_id).Build();
        client.Send(message, (data) => {
            if (data.Results.Count > 0) {
                JSONObject myObject = new JSONObject(data.Results[0].Value);
                JSONObject c_list = myObject.GetField("c_list");
                List<string> cids = new List<string>(c_list.Count);
                for (int i = 0; i < c_list.Count; i++)
                {
                    cids.Add(c_list[i].str);
                }
                // Only the first 20 ids are fetched. For example, 35 stored ids load only the
                // entries at indexes 0 through 19.
                if(cids.Count > 20){
                    cids = cids.GetRange(0,20);
                }
                if(cids.Count > 0){
                    NStorageFetchMessage.Builder cBuilder = new NStorageFetchMessage.Builder();
                    for (int i = 0; i < cids.Count; i++)
                    {
                        cBuilder.Fetch(NakamaManager.Bucket, NakamaManager.Challenge_Collection, cids[i]);
                    }
                    var cMessage = cBuilder.Build();
                    client.Send(cMessage,  (list) => {
                        var inChallenges = new List<MpChallenge>();
                        foreach(INStorageData k in list.Results)
                        {
                            Debug.Log(" Inbox challenges" + k.Value);
                            var challenge = JsonReader.Deserialize<MpChallenge>(k.Value);
                            inChallenges.Add(challenge);
                        }
                        callback(inChallenges);
                    }, error);
                } else {
                    Debug.Log(" Inbox challenges" + 0);
                    callback(null);
                }
            } else {
                Debug.Log(" result challenges" + 0);
                callback(null);
            }
        }, error);
    }

    /// <summary>
    /// Outbox counterpart of fetchAllInboxChallengeIds: it returns the outbox record's "c_list"
    /// ids, or an empty list when the record is missing.
    /// </summary>
    public static void fetchOutboxChallengeIds(INClient client, string user_id, Action<List<string>> callback, Action<INError> error)
    {
        var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Outbox_Collection, NakamaManager.Outbox_Record, user_id).Build();
        client.Send(message, (data) => {
            if (data.Results.Count > 0) {
                JSONObject myObject = new JSONObject(data.Results[0].Value);
                JSONObject c_list = myObject.GetField("c_list");
                List<string> cids = new List<string>(c_list.Count);
                for (int i = 0; i < c_list.Count; i++)
                {
                    cids.Add(c_list[i].str);
                }
                callback(cids);
            } else {
                callback(new List<string>());
            }
        }, error);
    }

    /// <summary>
    /// Outbox counterpart of fetchInboxFromIds. An empty id list skips the request and returns an
    /// empty list at once.
    /// </summary>
    public static void fetchOutboxFromIds(INClient client, string user_id, List<string> challenge_ids, Action<List<MpChallenge>> callback, Action<INError> error)
    {
        if(challenge_ids.Count > 0)
        {
            NStorageFetchMessage.Builder cBuilder = new NStorageFetchMessage.Builder();
            for (int i = 0; i < challenge_ids.Count; i++)
            {
                cBuilder.Fetch(NakamaManager.Bucket, NakamaManager.Challenge_Collection, challenge_ids[i]);
            }
            var cMessage = cBuilder.Build();
            client.Send(cMessage,  (list) => {
                var outChallenges = new List<MpChallenge>();
                foreach(INStorageData k in list.Results)
                {
                    Debug.Log(" outbox challenge=====" + k.Value);
                    var challenge = JsonReader.Deserialize<MpChallenge>(k.Value);
                    outChallenges.Add(challenge);
                }
                callback(outChallenges);
            }, error);
        }else{
            Debug.Log(" outbox challenge=====" + 0);
            callback(new List<MpChallenge>());
        }
    }

    /// <summary>
    /// Reads the outbox ids and loads their challenges in one chained call. Unlike
    /// fetchInboxChallenges, there is no 20-id cap. The callback gets null when the record is
    /// missing or empty.
    /// </summary>
    public static void fetchOutboxChallenges(INClient client, string user_id, Action<List<MpChallenge>> callback, Action<INError> error)
    {
        var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Outbox_Collection, NakamaManager.Outbox_Record, user_id).Build();
        client.Send(message, (data) => {
            if (data.Results.Count > 0) {
                JSONObject myObject = new JSONObject(data.Results[0].Value);
                JSONObject c_list = myObject.GetField("c_list");
                List<string> cids = new List<string>(c_list.Count);
                for (int i = 0; i < c_list.Count; i++)
                {
                    cids.Add(c_list[i].str);
                }
                if(cids.Count > 0)
                {
                    NStorageFetchMessage.Builder cBuilder = new NStorageFetchMessage.Builder();
                    for (int i = 0; i < cids.Count; i++)
                    {
                        cBuilder.Fetch(NakamaManager.Bucket, NakamaManager.Challenge_Collection, cids[i]);
                    }
                    var cMessage = cBuilder.Build();
                    client.Send(cMessage,  (list) => {
                        var outChallenges = new List<MpChallenge>();
                        foreach(INStorageData k in list.Results)
                        {
                            Debug.Log(" outbox challenge=====" + k.Value);
                            var challenge = JsonReader.Deserialize<MpChallenge>(k.Value);
                            outChallenges.Add(challenge);
                        }
                        callback(outChallenges);
                    }, error);
                }
                else
                {
                    Debug.Log(" outbox challenge=====" + 0);
                    callback(null);
                }
                
            } else {
                Debug.Log(" result out challenges" + 0);
                callback(null);
            }
        }, error);
    }
    #endregion


    #region leaderboard

    /// <summary>
    /// Returns def when the key is absent. The leaderboard cache check uses this to treat a
    /// never-seen leaderboard id as dirty and long out of date.
    /// </summary>
    public static T getFromDic<T>(Dictionary<string, T> dic, string key, T def ){
        if(dic.ContainsKey(key)){
            return dic[key];
        }else{
            return def;
        }
    }

    /// <summary>
    /// Returns the top 20 records of a leaderboard through callback, and the current user's own
    /// entry through playerLb, reusing cached results when possible. On a fresh fetch, playerLb
    /// fires during the loop if the user is in the top 20; otherwise it fires later from a rank
    /// RPC.
    /// </summary>
    public static void fetchLeaderboard(INClient client, string leaderboard_id, Action<MpLeaderboard> callback, Action<LBPlayer> playerLb, Action<INError> error)
    {
        // The default of -10000000 makes a missing timestamp look far in the past. For example,
        // with the last fetch at 1,000,000 and ServerTime now 1,025,000, the difference of 25,000
        // is under 30000, so the cache is used; at 1,031,000 a new fetch is made.
        if (!getFromDic(leaderboardDirty, leaderboard_id, true) && client.ServerTime - getFromDic(lastFetchedLBAt, leaderboard_id , (long)-10000000) < 30000) { //if leaderboard in same chacke and last fetched not 30 secs back 
            DLog("DataStorage:: fetchLeaderboard() CACHED RETURN ");
            // On a cache hit both delegates run right away with the stored values, and either
            // value may be null if it was never stored.
            callback(getFromDic(lastRecivedLB, leaderboard_id, null));
            playerLb(getFromDic(lastRecivedLBPlayer, leaderboard_id, null));
            return;
        }
        DLog("DataStorage:: fetchLeaderboard() request ");
		var message = new NLeaderboardRecordsListMessage.Builder(leaderboard_id).Limit(20).Build();
		client.Send(message,
		(list) =>
		{
            DLog("DataStorage:: fetchLeaderboard() success");
			if (list.Results.Count > 0) {
                
                var player_rank_exists = false;

                var lb = new MpLeaderboard();
                var lb_players = new List<LBPlayer>(1);
                for (int i=0;i<list.Results.Count;i++)
                {
                    var rec = list.Results[i];
                    var expires_at = rec.ExpiresAt;
                    // Rank is the 1-based position within this page, not the server's rec.Rank, so
                    // it is correct only because the page starts at the top of the board.
                    long rank = i + 1 ;
                    // The player sent to playerLb is a separate LBPlayer instance from the one
                    // added to lb_players, built from the same values.
                    var player = new LBPlayer(rec.Handle, rec.Lang, rec.LeaderboardId, rec.Location, expires_at,
                        rec.Score, rank, rec.Metadata, rec.OwnerId);
                    lb_players.Add(new LBPlayer(rec.Handle, rec.Lang, rec.LeaderboardId, rec.Location, expires_at,
                            rec.Score, rank, rec.Metadata, rec.OwnerId));
                    // The current user is matched by comparing OwnerId with
                    // NkSessionMgr.mgr.userId. A match stores and reports the entry before
                    // callback(lb) runs.
                    if(rec.OwnerId == NkSessionMgr.mgr.userId ) {
                        lastRecivedLBPlayer[leaderboard_id] = player;
                        playerLb(player);
                        player_rank_exists = true;
                    }
                }
                lb.LbPlayers = lb_players;
                lastRecivedLB[leaderboard_id] = lb;
                // The cache entry is stored and the dirty flag cleared before the callback runs,
                // so a fetchLeaderboard call made from inside the callback within the time window
                // is answered from the cache.
                leaderboardDirty[leaderboard_id] = false;
                callback(lb);

                if(!player_rank_exists)
                {
                    // When the user is not in the top 20, the rank RPC supplies the entry, or null
                    // when it finds none, and the result is also cached. An RPC error is only
                    // logged, so playerLb is not called in that case.
                    GameRPCs.instance.RPC_GetMyLbRank(client, leaderboard_id, (data) => {
                        if (data != null)
                        {
                            Debug.Log("MyRank" + data.rank);
                            lastRecivedLBPlayer[leaderboard_id] = data;
                            playerLb(data);
                        }
                        else
                        {
                            lastRecivedLBPlayer[leaderboard_id] = null;
                            playerLb(null);
                        }
                    }, (err) => {
                        UnityEngine.Debug.LogErrorFormat("Error: code '{0}' with '{1}'.", err.Code, err.Message);
                    });
                }
                // The timestamp is set right after the RPC is sent, not when it answers. A cache
                // hit before the RPC replies can therefore return a player entry that is null or
                // left over from an earlier fetch.
                lastFetchedLBAt[leaderboard_id] = client.ServerTime;
			} else {
                // An empty leaderboard is reported as an error, and both this branch and the
                // send-failure branch pass null instead of an INError object.
                Debug.LogError("Leaderboard is not setup ");
                error(null);
			}
		},
		(err) =>
		{
            DLog("DataStorage:: fetchLeaderboard() error");
			UnityEngine.Debug.LogErrorFormat("Error: code '{0}' with '{1}'.", err.Code, err.Message);
			error(null);
		});
    }

    /// <summary>
    /// Fetches up to 100 records in the page that contains ownerId, keeping the server-supplied
    /// rank for each entry. Nothing is cached. The callback gets null for an empty page, and send
    /// errors are forwarded unchanged.
    /// </summary>
    public static void fetchUserCentredLeaderboard(INClient client, string leaderboard_id, string ownerId, Action<MpLeaderboard> callback, Action<INError> error)
    {
		var message = new NLeaderboardRecordsListMessage.Builder(leaderboard_id).FilterByPagingToOwnerId(ownerId).Limit(100).Build();
		client.Send(message,
		(list) =>
		{
            Debug.Log("here" + list.Results.Count);
            Debug.Log("here" + JsonUtility.ToJson(list));
			if (list.Results.Count > 0) {
                Debug.Log("here" + list.Results.Count);
                var lb = new MpLeaderboard();
                var lb_players = new List<LBPlayer>(1);
                for (int i = 0; i < list.Results.Count; i++)
                {
                    var rec = list.Results[i];
                    var expires_at = rec.ExpiresAt;
                    long rank = rec.Rank;
                    Debug.Log(rec.OwnerId);
                    lb_players.Add(new LBPlayer(rec.Handle, rec.Lang, rec.LeaderboardId, rec.Location, expires_at,
                        rec.Score, rank, rec.Metadata, rec.OwnerId));
                }
                lb.LbPlayers = lb_players;
                callback(lb);

			} else {
                callback(null);
			}
		},
		(err) =>
		{
			UnityEngine.Debug.LogErrorFormat("Error: code '{0}' with '{1}'.", err.Code, err.Message);
			error(err);
		});
    }

    #endregion

    #region get-players-scene

        /// <summary>
        /// Fetches the outbox and inbox records in one request and adds up their
        /// "active_challenges" fields. For example, an outbox value of 2 and an inbox value of 3
        /// give 5. A record without the field adds nothing, and the result is 0 when neither record
        /// exists.
        /// </summary>
        public static void getACtiveChallengesCount(INClient client, string user_id, Action<int> callback, Action<INError> error)
        {
            var message = new NStorageFetchMessage.Builder().Fetch(NakamaManager.Bucket, NakamaManager.Outbox_Collection, NakamaManager.Outbox_Record, user_id)
                .Fetch(NakamaManager.Bucket, NakamaManager.Inbox_Collection, NakamaManager.Inbox_Record, user_id).Build();
                client.Send(message, (data) => 
                {
                    int count = 0;
                    if(data.Results.Count>0)
                    {
                        for(int i=0;i<data.Results.Count;i++)
                        {
                            JSONObject gameCount = new JSONObject(data.Results[i].Value);
                            if(gameCount.HasField("active_challenges"))
                            {
                                // The field's JSON text is parsed back to an int, which works when
                                // the stored value is an integer.
                                string val = gameCount.GetField("active_challenges").ToString();
                                count = count + int.Parse(val);
                            }
                        }
                        callback(count);
                    }
                    else
                    {
                        callback(0);
                    }
                }, error);
        }

    #endregion

}
