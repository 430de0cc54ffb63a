/*
 * Sends named server RPCs through a Nakama INClient for tournaments, challenges, leaderboards, the
 * coin wallet, daily rewards, the store config and live-match results, and hands each parsed
 * response or INError to the caller's callbacks. Requests are built as JSON, either by JsonUtility
 * from a request object or field by field with JSONObject. Responses are parsed with JsonFx's
 * JsonReader, with JsonUtility or with JSONObject, depending on the method. The challenge config,
 * the inbox/outbox info and the all-leaderboard ranks are cached against client.ServerTime.
 * Sending and completing a challenge can also start a coroutine that fires a timeout callback when
 * no reply has arrived after a fixed count of seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nakama;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// Each method takes the INClient as an argument and does not keep it. The state kept between calls
/// is the singleton reference, three caches with their fetch times, the public dirty flags and the
/// two sets of timeout fields.
/// </summary>
public class GameRPCs : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it stays null until this component has woken. If several GameRPCs
    /// components wake, the last one to run Awake is kept.
    /// </summary>
    public static GameRPCs instance;
    /// <summary>
    /// Filled only from a non-empty reply in RPC_GetChallengeConfig. While it is null, every call
    /// to that method sends a request, whatever the time.
    /// </summary>
    MpChallengeConfig cachedMpChallengeConfig;
    /// <summary>
    /// Starts far in the past so that the age check in RPC_GetChallengeConfig does not pass before
    /// a real fetch has set it.
    /// </summary>
    long challengeConfig_cachedAt = -10000000;

    void Awake()
    {
        instance = this;
    }

    #region Tournament
    /// <summary>
    /// The request is serialized with JsonUtility, so only the fields JsonUtility writes are sent.
    /// The reply is parsed by JsonReader into an MpTournament, and its leaderboard is re-sorted
    /// before the callback sees it.
    /// </summary>
    public void RPC_JoinTournament(INClient client, TournamentJoinRequest obj, System.Action<MpTournament> callback, System.Action<INError> error)
    {
        DLog("RPC_JoinTournament()");
        var joinString = JsonUtility.ToJson(obj);
        var joinRequest = new NRuntimeRpcMessage.Builder("tournament_rpc.join_tournament").Payload(joinString).Build();
        client.Send(joinRequest, (rpc) =>
        {
            DLog("join_tournament_  success" +rpc.Payload);
            MpTournament result = JsonReader.Deserialize<MpTournament>(rpc.Payload);
            // The lambda names its first argument p2 and its second p1, so the comparison is
            // reversed and the order is descending by combined_points. For 5 and 9 it computes
            // 9.CompareTo(5) > 0, which puts 9 first.
            result.leaderboard.Sort((p2, p1) => p1.combined_points.CompareTo(p2.combined_points));
            callback(result);

        }, (err) =>
        {
            DLog("join_tournament_  error");
            error(err);
        });
    }
    /// <summary>
    /// Sends no payload; the server's reply is passed to the callback as parsed, with no caching.
    /// </summary>
    public void RPC_TournamentConfig(INClient client, System.Action<MpTournamentConfig> callback, System.Action<INError> error)
    {
        DLog("RPC_TournamentConfig()");
        var rpcRequest = new NRuntimeRpcMessage.Builder("tournament_config_rpc.get_config").Build();
        client.Send(rpcRequest, (rpc) =>
        {
            DLog("RPC_TournamentConfig_success");
            MpTournamentConfig result = JsonReader.Deserialize<MpTournamentConfig>(rpc.Payload);
            callback(result);

        }, (err) =>
        {
            DLog("RPC_TournamentConfig_error");
            error(err);
        });
    }
    /// <summary>
    /// Same reply handling as RPC_JoinTournament: the updated tournament comes back with its
    /// leaderboard sorted highest combined_points first.
    /// </summary>
    public void RPC_PostToLeaderboard(INClient client, PostToLeaderboard obj, System.Action<MpTournament> callback, System.Action<INError> error)
    {
        var requestString = JsonUtility.ToJson(obj);
        DLog("<<<RPC_PostToLeaderboard>>" + requestString);
        var rpcRequest = new NRuntimeRpcMessage.Builder("tournament_rpc.post_to_leaderboard").Payload(requestString).Build();
        client.Send(rpcRequest, (rpc) =>
        {
            MpTournament result = JsonReader.Deserialize<MpTournament>(rpc.Payload);
            result.leaderboard.Sort((p2, p1) => p1.combined_points.CompareTo(p2.combined_points));
            callback(result);

        }, (err) =>
        {
            error(err);
        });
    }

    /// <summary>
    /// The payload is a single-field object, {"tournament_id": tournament_id}, built with
    /// JSONObject instead of a request class.
    /// </summary>
    public void RPC_FinishTournament(INClient client,string tournament_id, System.Action<MpTournament> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("tournament_id", tournament_id);
        var retString = json_obj.ToString();
        var rpcRequest = new NRuntimeRpcMessage.Builder("tournament_rpc.finish_tournament").Payload(retString).Build();
        client.Send(rpcRequest, (rpc) =>
        {
            MpTournament result = JsonReader.Deserialize<MpTournament>(rpc.Payload);
            result.leaderboard.Sort((p2, p1) => p1.combined_points.CompareTo(p2.combined_points));
            callback(result);

        }, (err) =>
        {
            error(err);
        });
    }

    #endregion
    
    #region Challenge

    /// <summary>
    /// The send and receive log lines both carry Time.realtimeSinceStartup, so the two entries give
    /// the round trip in seconds.
    /// </summary>
    public void RPC_CreateChallenge(INClient client, CreateChallengeRequest obj, System.Action<MpChallenge> callback, System.Action<INError> error)
    {
        var requestString = JsonUtility.ToJson(obj);
        DLog("RPC_CreateChallenge request===="+ requestString+ " Time Started" + Time.realtimeSinceStartup + "seconds");
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.create_challenge").Payload(requestString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_CreateChallenge success" + rpc.Payload +" Time when recived : " + Time.realtimeSinceStartup + "seconds");
            MpChallenge result = JsonReader.Deserialize<MpChallenge>(rpc.Payload);
            callback(result);

        }, (err) =>
        {
            DLog("RPC_CreateChallenge  error" + err.Message + " Time when recived : " + Time.realtimeSinceStartup + "seconds");
            error(err);
        });
    }

    /// <summary>
    /// Returns the cached config without a request while it is younger than 180000 ServerTime
    /// units. Otherwise it fetches, and a successful parse refreshes both the cache and its
    /// timestamp.
    /// </summary>
    public void RPC_GetChallengeConfig(INClient client, System.Action<MpChallengeConfig> callback, System.Action<INError> error)
    {
        // For example, cached at ServerTime 1000000: a call at 1150000 sees 150000 < 180000 and
        // gets the cached copy synchronously. A call at 1200000 sees 200000 and sends a new
        // request.
        if(client.ServerTime - challengeConfig_cachedAt < 180000 && cachedMpChallengeConfig != null)
        {
            DLog("RETURNING CACHED COPY OF MpChallengeConfig : " + (JsonUtility.ToJson(cachedMpChallengeConfig)));
            callback(cachedMpChallengeConfig);
            return;
        }
        var rpcRequest = new NRuntimeRpcMessage.Builder("challenge_config_rpc.get_config").Build();
        client.Send(rpcRequest, (rpc) =>
        {
            DLog("RPC_GetChallengeConfig response ====" + rpc.Payload);
            MpChallengeConfig result = JsonReader.Deserialize<MpChallengeConfig>(rpc.Payload);
            // An empty or unparsable reply is still passed to the callback, but it does not
            // replace the cache or reset its age.
            if(result != null && rpc != null && !string.IsNullOrEmpty(rpc.Payload))
            {
                cachedMpChallengeConfig = result;
                challengeConfig_cachedAt = client.ServerTime;
            }
            callback(result);

        }, (err) =>
        {
            DLog("RPC_GetChallengeConfig  error" + err.Message);
            error(err);
        });
    }
    #region Challenge timeout
    /// <summary>
    /// These fields are shared by RPC_SendChallenge and the sc coroutine. Each call to
    /// RPC_SendChallenge resets them, so only the most recent send is tracked.
    /// </summary>
    private bool isCompleted_sc;
    private bool hasTimedOut_sc;
    private float waitFor_sc;
    private System.Action timedOut_sc;
    private Coroutine coroutine_sc;
    /// <summary>
    /// Counts down waitFor_sc in one-second steps until a reply marks isCompleted_sc or the count
    /// runs out. If no reply came, it sets hasTimedOut_sc and invokes timedOut_sc.
    /// </summary>
    public IEnumerator sc()
    {
        // Waits one frame before the first check.
        yield return 0;
        // With waitFor_sc set to 13, the loop makes at most 13 passes, each waiting on
        // WaitForRealSeconds(1) and then subtracting one.
        while (!isCompleted_sc && waitFor_sc > 0)
        {
            yield return new WaitForRealSeconds(1);
            waitFor_sc--;
        }
        if (isCompleted_sc)
        {
            //nothing to do (already executed callback on action was passed)
        }
        else
        {
            // The flag is set before the callback runs, so a reply arriving later sees the timeout
            // and skips its completion handling.
            hasTimedOut_sc = true;
            timedOut_sc();
            DLog("<<<RPC_PostToLeaderboard>> timedout");
        }
    }
    #endregion
    /// <summary>
    /// Sends the challenge and, when timedOut is given, races the reply against the sc countdown. A
    /// late success still reaches callback. A late error is dropped after a timeout, so the caller
    /// hears either timedOut or error, not both.
    /// </summary>
    public void RPC_SendChallenge(INClient client, SendChallengeRequest obj, System.Action<MpChallenge> callback, System.Action<INError> error, System.Action timedOut = null)
    {
        #region Challenge timeout
        isCompleted_sc = false;
        hasTimedOut_sc = false;
        // The countdown length in passes of the sc loop.
        waitFor_sc = 13;
        timedOut_sc = timedOut;
        #endregion
        var requestString = JsonUtility.ToJson(obj);
        DLog("RPC_SendChallenge request"+ requestString);
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.send_challenge").Payload(requestString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_SendChallenge success" + rpc.Payload);

            #region Challenge timeout
            // Stopping the coroutine here ends the countdown so timedOut is not called after a
            // reply.
            if(!hasTimedOut_sc)
            {
                isCompleted_sc = true;
                StopCoroutine(coroutine_sc);
            }
            #endregion
            MpChallenge result = JsonReader.Deserialize<MpChallenge>(rpc.Payload);
            callback(result);

        }, (err) =>
        {
            DLog("RPC_SendChallenge  error" + err.Message);

            #region Challenge timeout
            // After a timeout, the error is swallowed, because the caller has already been told
            // through timedOut.
            if (!hasTimedOut_sc)
            {
                isCompleted_sc = true;
                StopCoroutine(coroutine_sc);
                error(err);
            }
            #endregion
        });

        #region Challenge timeout
        // The coroutine is started after Send, and only when a timeout callback was supplied.
        // Without one, no countdown runs.
        if (timedOut != null)
        {
            coroutine_sc = StartCoroutine(sc());
        }
        #endregion
    }

    /// <summary>
    /// Same race as RPC_SendChallenge, using the separate _cc fields and the cc coroutine. A send
    /// and a complete can therefore be timed at once without sharing state.
    /// </summary>
    public void RPC_CompleteChallenge(INClient client, CompleteChallengeRequest obj, System.Action<MpChallenge> callback, System.Action<INError> error, System.Action timedOut = null)
    {
        #region Challenge timeout
        isCompleted_cc = false;
        hasTimedOut_cc = false;
        waitFor_cc = 13;
        timedOut_cc = timedOut;
        #endregion
        var requestString = JsonUtility.ToJson(obj);
        DLog("RPC_CompleteChallenge request" + requestString);
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.complete_challenge").Payload(requestString).Build();
        client.Send(createRequest, (rpc) =>
        {
            #region Challenge timeout
            if (!hasTimedOut_cc)
            {
                isCompleted_cc = true;
                StopCoroutine(coroutine_cc);
            }
            #endregion
            DLog("RPC_CompleteChallenge success" + rpc.Payload);
            MpChallenge result = JsonReader.Deserialize<MpChallenge>(rpc.Payload);
            callback(result);
        }, (err) =>
        {
            DLog("RPC_CompleteChallenge  error" + err.Message);
            #region Challenge timeout
            if (!hasTimedOut_cc)
            {
                isCompleted_cc = true;
                StopCoroutine(coroutine_cc);
                error(err);
            }
            #endregion
        });
        #region Challenge timeout
        if (timedOut != null)
        {
            coroutine_cc = StartCoroutine(cc());
        }
        #endregion
    }

    #region Challenge timeout
    /// <summary>
    /// These fields are shared by RPC_CompleteChallenge and the cc coroutine, and each call to
    /// RPC_CompleteChallenge resets them.
    /// </summary>
    private bool isCompleted_cc;
    private bool hasTimedOut_cc;
    private float waitFor_cc;
    private System.Action timedOut_cc;
    private Coroutine coroutine_cc;
    /// <summary>
    /// Same countdown as sc, over the _cc fields. It gives up to 13 one-second waits, then sets
    /// hasTimedOut_cc and calls timedOut_cc if no reply arrived.
    /// </summary>
    public IEnumerator cc()
    {
        yield return 0;
        while (!isCompleted_cc && waitFor_cc > 0)
        {
            yield return new WaitForRealSeconds(1);
            waitFor_cc--;
        }
        if (isCompleted_cc)
        {
            //nothing to do (already executed callback on action was passed)
        }
        else
        {
            hasTimedOut_cc = true;
            timedOut_cc();
            DLog("<<<RPC_PostToLeaderboard>> timedout");
        }
    }
    #endregion
    /// <summary>
    /// Sends {"challenge_id": challenge_id} and passes the updated MpChallenge from the reply to
    /// the callback. Reject, expire and quit use this same shape with a different RPC name.
    /// </summary>
    public void RPC_AcceptChallenge(INClient client, string challenge_id, System.Action<MpChallenge> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("challenge_id", challenge_id);
        var retString = json_obj.ToString();

        DLog("RPC_AcceptChallenge request" + retString);
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.accept_challenge").Payload(retString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_AcceptChallenge success" + rpc.Payload);
            MpChallenge result = JsonReader.Deserialize<MpChallenge>(rpc.Payload);
            callback(result);

        }, (err) =>
        {
            DLog("RPC_AcceptChallenge  error" + err.Message);
            error(err);
        });
    }

    /// <summary>
    /// Same payload and reply handling as RPC_AcceptChallenge, sent to reject_challenge.
    /// </summary>
    public void RPC_RejectChallenge(INClient client, string challenge_id, System.Action<MpChallenge> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("challenge_id", challenge_id);
        var retString = json_obj.ToString();

        DLog("RPC_RejectChallenge request" + retString);
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.reject_challenge").Payload(retString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_RejectChallenge success" + rpc.Payload);
            MpChallenge result = JsonReader.Deserialize<MpChallenge>(rpc.Payload);
            callback(result);

        }, (err) =>
        {
            DLog("RPC_RejectChallenge  error" + err.Message);
            error(err);
        });
    }
    /// <summary>
    /// Same payload and reply handling as RPC_AcceptChallenge, sent to expire_challenge.
    /// </summary>
    public void RPC_ExpireChallenge(INClient client, string challenge_id, System.Action<MpChallenge> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("challenge_id", challenge_id);
        var retString = json_obj.ToString();

        DLog("RPC_ExpireChallenge request" + retString);
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.expire_challenge").Payload(retString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_ExpireChallenge success" + rpc.Payload);
            MpChallenge result = JsonReader.Deserialize<MpChallenge>(rpc.Payload);
            callback(result);

        }, (err) =>
        {
            DLog("RPC_ExpireChallenge  error" + err.Message);
            error(err);
        });
    }

    /// <summary>
    /// Same as RPC_AcceptChallenge, sent to quit_challenge, except that the error log also includes
    /// the error code.
    /// </summary>
    public void RPC_QuitChallenge(INClient client, string challenge_id, System.Action<MpChallenge> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("challenge_id", challenge_id);
        var retString = json_obj.ToString();

        DLog("RPC_QuitChallenge request" + retString);
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.quit_challenge").Payload(retString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_QuitChallenge success" + rpc.Payload);
            MpChallenge result = JsonReader.Deserialize<MpChallenge>(rpc.Payload);
            callback(result);

        }, (err) =>
        {
            DLog("RPC_QuitChallenge error"+ err.Code.ToString() + " \n " + err.Message);
            error(err);
        });
    }

    /// <summary>
    /// Sends the challenge id with an array of leaderboard ids, for example
    /// {"challenge_id":"c1","leaderboard_ids":["a","b"]}.
    /// </summary>
    public void RPC_ClaimReward(INClient client, string challenge_id, List<string> leaderboard_ids, System.Action<MpChallenge> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("challenge_id", challenge_id);
        var lbs = new JSONObject(JSONObject.Type.ARRAY);
        // Each listed leaderboard is flagged in DataStorage.leaderboardDirty before the request
        // goes out, so the flags are set whether or not the claim succeeds.
        foreach (var i in leaderboard_ids)
        {
            lbs.Add(i);
            DataStorage.leaderboardDirty[i] = true;
        }
        json_obj.AddField("leaderboard_ids", lbs);
        var retString = json_obj.ToString();

        DLog("RPC_ClaimReward request" + retString +" time stamp "+ Time.realtimeSinceStartup);
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.claim_reward").Payload(retString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_ClaimReward success" + rpc.Payload + " time stamp " + Time.realtimeSinceStartup);
            MpChallenge result = JsonReader.Deserialize<MpChallenge>(rpc.Payload);
            callback(result);

        }, (err) =>
        {
            DLog("RPC_ClaimReward error" + err.Code.ToString() + " \n " + err.Message + " time stamp " + Time.realtimeSinceStartup);
            error(err);
        });
    }

    /// <summary>
    /// The reply payload is not read; any successful reply is reported as success(true).
    /// </summary>
    public void RPC_DoNudge(INClient client, string challenge_id, string receiver_id, System.Action<bool> success, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("challenge_id", challenge_id);
        json_obj.AddField("receiver_id", receiver_id);
        var retString = json_obj.ToString();

        DLog("RPC_DoNudge request" + retString);
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.nudge").Payload(retString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_DoNudge success");
            success(true);

        }, (err) =>
        {
            DLog("RPC_DoNudge error" + err.Code.ToString() + " \n " + err.Message);
            error(err);
        });
    }

    /// <summary>
    /// Shows the leaderboard UI's loading object while the request is in flight. This needs
    /// MpLeaderBoardUI.instance to exist when the method is called.
    /// </summary>
    public void RPC_GetMyLbRank(INClient client,string leaderboard_id, System.Action<LBPlayer> callback, System.Action<INError> error)
    {
        MpLeaderBoardUI.instance.loadingGO.SetActive(true);
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("leaderboard_id", leaderboard_id);
        
        var retString = json_obj.ToString();

        DLog("RPC_GetMyLbRank request" + retString);
        var createRequest = new NRuntimeRpcMessage.Builder("leaderboard_rpc.get_rank").Payload(retString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_GetMyLbRank success" + rpc.Payload);
            // This reply is parsed with JsonUtility, unlike the challenge and tournament replies,
            // so LBPlayer is filled by JsonUtility's field rules.
            LBPlayer result = JsonUtility.FromJson<LBPlayer>(rpc.Payload);
            callback(result);
            // The loading object is hidden after the callback on success and after the error
            // callback on failure. If a callback throws, it stays visible.
            MpLeaderBoardUI.instance.loadingGO.SetActive(false);

        }, (err) =>
        {
            DLog("RPC_GetMyLbRank error" + err.Code.ToString() + " \n " + err.Message);
            error(err);
            MpLeaderBoardUI.instance.loadingGO.SetActive(false);
        });
    }

    /// <summary>
    /// Sends {"name":"coins","amount":amount}. The callback gets the reply's coins field as the
    /// text JSONObject produces for it, not as a number.
    /// </summary>
    public void RPC_Adjust_Wallet(INClient client, int amount, System.Action<string> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("name", "coins");
        json_obj.AddField("amount", amount);
        var requestString = json_obj.ToString();
        var request = new NRuntimeRpcMessage.Builder("wallet_rpc.adjust_wallet").Payload(requestString).Build();
        client.Send(request, (rpc) =>
        {
            JSONObject json_res = new JSONObject(rpc.Payload);
            var coins = json_res.GetField("coins").ToString();
            callback(coins);

        }, (err) =>
        {
            error(err);
        });
    }

    /// <summary>
    /// Sends only the product id. The callback gets the reply's coins field as text, like the other
    /// wallet calls.
    /// </summary>
    public void RPC_AddPurchase(INClient client, string productid, System.Action<string> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("product_id", productid);
        var requestString = json_obj.ToString();
        var request = new NRuntimeRpcMessage.Builder("wallet_rpc.add_purchase").Payload(requestString).Build();
        client.Send(request, (rpc) =>
        {
            JSONObject json_res = new JSONObject(rpc.Payload);
            var coins = json_res.GetField("coins").ToString();
            callback(coins);

        }, (err) =>
        {
            error(err);
        });
    }
    /// <summary>
    /// Same request shape as RPC_Adjust_Wallet but with a long amount, sent to charge_amount. The
    /// callback gets the reply's coins field as text.
    /// </summary>
    public void RPC_ChargeAmount(INClient client, long amount, System.Action<string> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("name", "coins");
        json_obj.AddField("amount", amount);
        var requestString = json_obj.ToString();
        var request = new NRuntimeRpcMessage.Builder("wallet_rpc.charge_amount").Payload(requestString).Build();
        client.Send(request, (rpc) =>
        {
            JSONObject json_res = new JSONObject(rpc.Payload);
            var coins = json_res.GetField("coins").ToString();
            callback(coins);

        }, (err) =>
        {
            error(err);
        });
    }

    /// <summary>
    /// Sends {"reward": reward}. The callback gets the reply's coins field as text.
    /// </summary>
    public void RPC_CollectDailyReward(INClient client, int reward, System.Action<string> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("reward", reward);
        var request_string = json_obj.ToString();

        var request = new NRuntimeRpcMessage.Builder("daily_reward_rpc.collect_daily_reward").Payload(request_string).Build();
        client.Send(request, (rpc) =>
        {
            JSONObject json_res = new JSONObject(rpc.Payload);
            var coins = json_res.GetField("coins").ToString();
            callback(coins);

        }, (err) =>
        {
            error(err);
        });
    }

    /// <summary>
    /// Sends no payload; the reply is parsed by JsonReader into a CheckDailyReward.
    /// </summary>
    public void RPC_CheckDailyReward(INClient client, System.Action<CheckDailyReward> callback, System.Action<INError> error)
    {
        var request = new NRuntimeRpcMessage.Builder("daily_reward_rpc.check_daily_reward").Build();
        client.Send(request, (rpc) =>
        {
            CheckDailyReward result = JsonReader.Deserialize<CheckDailyReward>(rpc.Payload);
            callback(result);

        }, (err) =>
        {
            error(err);
        });
    }

    /// <summary>
    /// Sends no payload. Unlike the challenge config, the store config is not cached, so each call
    /// sends a request.
    /// </summary>
    public void RPC_StoreConfig(INClient client, System.Action<StoreConfig> callback, System.Action<INError> error)
    {
        var request = new NRuntimeRpcMessage.Builder("store_config_rpc.get_config").Build();
        client.Send(request, (rpc) =>
        {
            StoreConfig result = JsonReader.Deserialize<StoreConfig>(rpc.Payload);
            callback(result);
        }, (err) =>
        {
            error(err);
        });
    }   

    /// <summary>
    /// Sends the four match fields as one JSON object. The callback gets the reply's reward field
    /// as text.
    /// </summary>
    public void RPC_PostLiveMatchResult(INClient client, string match_key, int no_of_overs, string difficulty, string gamemode, System.Action<string> callback, System.Action<INError> error)
    {
        JSONObject json_obj = new JSONObject();
        json_obj.AddField("match_key", match_key);
        json_obj.AddField("no_of_overs", no_of_overs);
        json_obj.AddField("difficulty", difficulty);
        json_obj.AddField("gamemode", gamemode);
        var retString = json_obj.ToString();

        DLog("RPC_PostLiveMatchResult request" + retString);
        var createRequest = new NRuntimeRpcMessage.Builder("live_events_rpc.post_live_match_result").Payload(retString).Build();
        client.Send(createRequest, (rpc) =>
        {
            DLog("RPC_PostLiveMatchResult success" + rpc.Payload);

            JSONObject json_res = new JSONObject(rpc.Payload);
            var reward = json_res.GetField("reward").ToString();
            callback(reward);

         }, (err) =>
        {
            DLog("RPC_PostLiveMatchResult  error" + err.Code.ToString() + " \n " + err.Message);
            error(err);
        });
    }

    /// <summary>
    /// Wraps the message in Unity rich-text tags so these entries show blue and bold in the
    /// console. Static, so the nested class below can call it.
    /// </summary>
    public static void DLog(string l)
    {
        Debug.Log("<color=blue><b>" + l + "</b></color>");
    }

    /// <summary>
    /// A static form of complete_challenge, callable without the component. It has no timeout
    /// tracking and touches none of the _cc fields.
    /// </summary>
    public static class RPC_CompleteChallengeC
    {
        public static void RPC_CompleteChallenge(INClient client, CompleteChallengeRequest obj, System.Action<MpChallenge> callback, System.Action<INError> error)
        {
            var requestString = JsonUtility.ToJson(obj);
            DLog("RPC_CompleteChallenge request" + requestString);
            var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.complete_challenge").Payload(requestString).Build();
            client.Send(createRequest, (rpc) =>
            {
                DLog("RPC_CompleteChallenge success" + rpc.Payload);
                MpChallenge result = JsonReader.Deserialize<MpChallenge>(rpc.Payload);
                callback(result);
            }, (err) =>
            {
                DLog("RPC_CompleteChallenge  error" + err.Message);
                error(err);
            });
        }
    }
    #endregion

    #region Left menu

    /// <summary>
    /// Public so other code can force the next fetch to go to the server. A successful fetch clears
    /// the flag again.
    /// </summary>
    public bool set_MMBox_UIDirty;
    public bool set_AllLLB_UIDirty;
    /// <summary>
    /// Starts far in the past so the first RPC_GetInboxOutboxInfo call is outside the 10000-unit
    /// window and fetches.
    /// </summary>
    long last_MMB_Fetched = -1000000000;
    InboxOutboxInfo obj_MMB = new InboxOutboxInfo();

    /// <summary>
    /// Starts far in the past so the first RPC_GetRankInAllLB call is outside the 10000-unit window
    /// and fetches.
    /// </summary>
    long last_AllLLB_Fetched = -1000000000;
    MpLeaderboard obj_AllLLB = new MpLeaderboard();

    /// <summary>
    /// Answers from obj_MMB when the data is not marked dirty and was fetched less than 10000
    /// ServerTime units ago. For example, fetched at 50000: a call at 55000 is served from the
    /// cache, while a call at 61000 sends a request.
    /// </summary>
    public void RPC_GetInboxOutboxInfo(INClient client, System.Action<InboxOutboxInfo> callback, System.Action<INError> error)
    {
        if (!set_MMBox_UIDirty && (client.ServerTime - last_MMB_Fetched) < 10000)
        {
            callback(obj_MMB);
            return;
        }
        Debug.Log("RPC_GetInboxOutboxInfo request");
        var createRequest = new NRuntimeRpcMessage.Builder("challenge_rpc.get_inbox_outbox_info").Build();
        client.Send(createRequest, (rpc) =>
        {
            Debug.Log("RPC_GetInboxOutboxInfo success" + rpc.Payload);
            InboxOutboxInfo result = JsonUtility.FromJson<InboxOutboxInfo>(rpc.Payload);
            // The callback runs before the fetch time, dirty flag and cached object are updated.
            // If it throws, the cache keeps its old state.
            callback(result);
            last_MMB_Fetched = client.ServerTime;
            set_MMBox_UIDirty = false;
            obj_MMB = result;
        }, (err) =>
        {
            Debug.Log("RPC_GetInboxOutboxInfo error" + err.Message);
            error(err);
        });
    }

    /// <summary>
    /// Same 10000-unit cache and dirty flag pattern as the inbox call. The cache is not keyed by
    /// leaderboard_ids, so within the window any list of ids gets the last result.
    /// </summary>
    public void RPC_GetRankInAllLB(INClient client, List<string> leaderboard_ids, System.Action<MpLeaderboard> callback, System.Action<INError> error)
    {
        if (!set_AllLLB_UIDirty && (client.ServerTime - last_AllLLB_Fetched) < 10000)
        {
            callback(obj_AllLLB);
            return;
        }
        JSONObject json_obj = new JSONObject();
        var lbs = new JSONObject(JSONObject.Type.ARRAY);
        foreach (var i in leaderboard_ids)
        {
            lbs.Add(i);
        }
        json_obj.AddField("leaderboard_ids", lbs);
        var retString = json_obj.ToString();

        Debug.Log("RPC_GetRankInAllLB request" + retString);
        var createRequest = new NRuntimeRpcMessage.Builder("leaderboard_rpc.get_rank_all").Payload(retString).Build();
        client.Send(createRequest, (rpc) =>
        {
            JSONObject json_res = new JSONObject(rpc.Payload);
            MpLeaderboard result = new MpLeaderboard();
            List<LBPlayer> lbplayers = new List<LBPlayer>(1);
            // The reply is read as a JSON array. Each element is turned back into text and parsed
            // by JsonUtility into an LBPlayer, in the server's order. The initial capacity of 1
            // only sizes the list.
            for (int i = 0; i < json_res.Count; i++)
            {
                var d = JsonUtility.FromJson<LBPlayer>(json_res[i].ToString());
                lbplayers.Add(d);
            }
            result.LbPlayers = lbplayers;
            callback(result);
            last_AllLLB_Fetched = client.ServerTime;
            set_AllLLB_UIDirty = false;
            obj_AllLLB = result;
        }, (err) =>
        {
            Debug.Log("RPC_GetRankInAllLB error" + err.Message);
            error(err);
        });
    }

    /// <summary>
    /// Returns the stored value when the key is present and def otherwise. A null dictionary or
    /// null key throws from ContainsKey instead of returning def.
    /// </summary>
    public static T getFromDic<T>(Dictionary<string,T> dic, string key, T def)
    {
        if (dic.ContainsKey(key))
        {
            return dic[key];
        }
        else
        {
            return def;
        }
    }
    #endregion
}
