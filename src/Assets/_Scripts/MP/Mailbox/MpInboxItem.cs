/*
 * Shows one multiplayer challenge from the mailbox as a list row and moves it through its
 * lifecycle from the row's buttons. setData fills the texts. For the just-received challenge, or
 * an accepted one that has not yet expired, it first fetches a fresh copy through
 * RPC_QuitChallenge and draws from the reply. resetUI maps the challenge state, the receiver's
 * match result and the claim status to the visible buttons and the status text. While a challenge
 * runs, setTimer is registered with the ServerTime ticker to count down to expired_at and ask the
 * server to expire it. For a won, unclaimed challenge, setClaimTimer counts down to
 * claim_expires_at instead. Accepting writes both teams into Match.mmd and loads the game scene,
 * while rejecting and claiming go through RPCs whose replies redraw the row.
 */
using System.Collections.Generic;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.UI;
using Nakama;

using SydaTec;

public class MpInboxItem : MonoBehaviour
{
    [Header ("Images")]
    public Image profileImg;

    [Header ("Texts")]
    public Text profileNameTxt;
    public Text noOfOversTxt;
    public Text entryFeeTxt;
    public Text timeLeftTxt;
    public Text statusTxt;

    [Header ("Buttons")]
    public Button yesBtn;
    public Button cancelBtn;
    public Button claimBtn;

    /// <summary>
    /// The challenge this row shows. Each successful RPC reply that carries a newer copy replaces
    /// it, and the timers, buttons and startChallenge all read from it.
    /// </summary>
    MpChallenge challengeData;
    string android_id;
    /// <summary>
    /// Filled only by startChallenge, from the receiver's and the sender's strategy teams.
    /// </summary>
    public PlayerInfo[] YourRosterPLayerInfos;
    public PlayerInfo[] aiRosterPLayerInfos;
    public Team yourTeam;
    public Team oppoTeam;

    /// <summary>
    /// Reads the Android secure-settings "android_id" through JNI: UnityPlayer's current activity
    /// gives the content resolver that Settings.Secure.getString needs. The value is used later in
    /// claimButton for the score submission and analytics.
    /// </summary>
    void Start ()
    {
        Debug.Log ("android_id (device id From BeltaRix) is :: " + NAZARASDK.Util.getUserId ());
        AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject> ("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject> ("getContentResolver");
        AndroidJavaClass secure = new AndroidJavaClass ("android.provider.Settings$Secure");

        android_id = secure.CallStatic<string> ("getString", contentResolver, "android_id");
        Debug.Log ("android_id (device id) is :: " + android_id);
    }

    /// <summary>
    /// All three buttons are hidden and made interactable first, so whatever resetUI or the refresh
    /// callback shows starts from a clean state.
    /// </summary>
    public void setData (MpChallenge data)
    {
        challengeData = data;
        profileNameTxt.text = data.c_sender.team_name;
        noOfOversTxt.text = data.c_config.no_of_overs.ToString ();
        entryFeeTxt.text = data.c_config.challenge_fee.ToString ();
        yesBtn.gameObject.SetActive (false);
        cancelBtn.gameObject.SetActive (false);
        claimBtn.gameObject.SetActive (false);
        yesBtn.interactable = true;
        cancelBtn.interactable = true;
        claimBtn.interactable = true;
        // If no challenge id is saved, the default "nil" is compared instead.
        string challengeID = PlayerPrefs.GetString ("MultiplayerChallenge_Received.challengeId", "nil");
        // expired_at is multiplied by 1000 to match serverTimeEpoc's milliseconds. For example,
        // expired_at 500 and serverTimeEpoc 440,000 give 60,000 ms left.
        long expiresIn = challengeData.expired_at * 1000 - ServerTime.instance.serverTimeEpoc;
        // The refresh only happens while time remains. An expired or unrelated challenge falls
        // through and is drawn straight from the passed data.
        if (challengeID == challengeData.challenge_id || challengeData.state == "accepted")
        {
            if (expiresIn > 0)
            {
                statusTxt.text = "FETCHING DATA...";
                // The early return means resetUI and the timer registration run only inside the
                // success callback, from the refreshed copy. The saved id is deleted only on
                // success, so after a failure it is still there for the next setData.
                GameRPCs.instance.RPC_QuitChallenge (
                    NkSessionMgr.mgr._client,
                    challengeData.challenge_id,
                    (MpChallenge responseData) =>
                    {
                        challengeData = responseData;
                        resetUI (challengeData);
                        // The countdown is started only while the challenge is live and no reward
                        // is waiting. The claim countdown is started by resetUI instead.
                        if (challengeData.state != "expired" && challengeData.c_receiver.claim_status != "available")
                        {
                            if (data.state == "started" || challengeData.state == "accepted")
                            {
                                //start timer
                                ServerTime.instance.registerForUpdate (setTimer);
                            }
                        }
                        PlayerPrefs.DeleteKey ("MultiplayerChallenge_Received.challengeId");
                    },
                    (Nakama.INError error) =>
                    {
                        statusTxt.text = "CAN'T FIND DATA.....";
                        Debug.LogError ("MultiplayerChallenge_Received  3  " + error.Message);
                    }
                );
                return;
            }
        }
        // Same rule as in the refresh callback, applied to the data passed in.
        if (data.state != "expired" && data.c_receiver.claim_status != "available")
        {
            if (data.state == "started" || challengeData.state == "accepted")
            {
                //start timer
                ServerTime.instance.registerForUpdate (setTimer);
            }
        }
        resetUI (data);
    }

    /// <summary>
    /// Checks the wallet before starting. A wallet that was never fetched gives one alert, and a
    /// balance below the fee gives another. For example, a balance of 400 against a fee of 500 is
    /// refused, while 500 against 500 passes because the test is strictly less-than. Both buttons
    /// are disabled before startChallenge so a second tap can't start it again.
    /// </summary>
    public void yesButton () //do accept
    {
        Debug.Log ("yes clicked");
        GameRPCs.instance.set_MMBox_UIDirty = true;
        GameRPCs.instance.set_AllLLB_UIDirty = true;
        SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
        if (MPWallet.instance == null || MPWallet.instance._fetchMPWallet == null)
        {
            ModalPanel.Instance ().Alert ("Unable to fetch your coins try again", delegate
                {
                    SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
                }, "OKAY");
            return;
        }
        if (MPWallet.instance._fetchMPWallet.walletAmount < challengeData.c_config.challenge_fee)
        {
            ModalPanel.Instance ().Alert ("Sorry, you don't have sufficient coins to accept multiplayer challenge", delegate
                {
                    SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
                }, "OKAY");
            return;
        }
        yesBtn.interactable = false;
        cancelBtn.interactable = false;
        startChallenge ();
    }

    /// <summary>
    /// Both buttons are disabled before the RPC. A non-null reply redraws the row and passes the
    /// updated challenge to MpMailFetcher. A null reply or an error leaves the buttons disabled.
    /// </summary>
    public void cancelButton ()
    {
        GameRPCs.instance.set_MMBox_UIDirty = true;
        GameRPCs.instance.set_AllLLB_UIDirty = true;
        SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
        yesBtn.interactable = false;
        cancelBtn.interactable = false;
        Debug.Log ("cancel clicked");
        GameRPCs.instance.RPC_RejectChallenge (
            NkSessionMgr.mgr._client,
            challengeData.challenge_id,
            (MpChallenge challengeCallback) =>
            {
                if (challengeCallback != null)
                {
                resetUI (challengeCallback);
                MpMailFetcher.fetcher.recivedUpdatedInboxChallenge (challengeCallback);
                Adscalls.instance.TDMailbox("Reject");
            }
            else
            {
                }
            },
            (Nakama.INError error) =>
            {
            }
        );
    }

    /// <summary>
    /// Tick handler registered with ServerTime. It unregisters itself once the row or the mailbox
    /// screen is inactive or the claim button is showing, and only setData registers it again.
    /// </summary>
    void setTimer ()
    {
        if (gameObject.activeSelf && !claimBtn.gameObject.activeSelf && MPMailBoxScreen.instance.gameObject.activeSelf)
        {
            System.TimeSpan timeSpan;
            long expiresIn = challengeData.expired_at * 1000 - ServerTime.instance.serverTimeEpoc;

            if (expiresIn > 0)
            {
                // One second is taken off before formatting. For example, 60,500 ms left becomes
                // 59,500, which shows as "59 SECS LEFT". Anything up to 1,000 ms drops to zero or
                // below and reaches the expire branch.
                expiresIn -= 1000;
                // TimeSpan ticks are 100 ns, so milliseconds times 10,000 gives ticks.
                timeSpan = new System.TimeSpan (expiresIn * 10000);
                if (timeSpan.Days > 0)
                {
                    // With a day or more left, the text shows total hours. For example, 1 day 3
                    // hours shows "27 HOURS LEFT".
                    timeLeftTxt.text = timeSpan.Days * 24 + timeSpan.Hours + " HOURS LEFT";
                }
                else if (timeSpan.Hours > 0)
                {
                    // Singular and plural wording is chosen per unit, here and in the minute and
                    // second branches below.
                    if (timeSpan.Hours > 1)
                    {
                        timeLeftTxt.text = timeSpan.Hours + " HOURS LEFT";
                    }
                    else
                    {
                        timeLeftTxt.text = timeSpan.Hours + " HOUR LEFT";
                    }
                }
                else if (timeSpan.Minutes > 0)
                {
                    if (timeSpan.Minutes > 1)
                    {
                        timeLeftTxt.text = timeSpan.Minutes + " MINS LEFT";
                    }
                    else
                    {
                        timeLeftTxt.text = timeSpan.Minutes + " MIN LEFT";
                    }
                }
                else if (timeSpan.Seconds > 0)
                {
                    if (timeSpan.Seconds > 1)
                    {
                        timeLeftTxt.text = timeSpan.Seconds + " SECS LEFT";
                    }
                    else
                    {
                        timeLeftTxt.text = timeSpan.Seconds + " SEC LEFT";
                    }
                }
                else
                { //send expireChallenge rpc
                    // The countdown has reached zero. Expiry is requested only if the local copy
                    // isn't already expired, and the text is blank until the reply sets "EXPIRED"
                    // and redraws.
                    if (challengeData.state != "expired")
                    {
                        timeLeftTxt.text = string.Empty;
                        GameRPCs.instance.RPC_ExpireChallenge (
                            NkSessionMgr.mgr._client,
                            challengeData.challenge_id,
                            (MpChallenge challengeCallback) =>
                            {
                                if (challengeCallback != null)
                                {
                                    timeLeftTxt.text = "EXPIRED";
                                    resetUI (challengeCallback);
                                    GameRPCs.instance.set_MMBox_UIDirty = true;
                                    GameRPCs.instance.set_AllLLB_UIDirty = true;
                                }
                            },
                            (Nakama.INError error) =>
                            {
                                Debug.LogError ("EXPIRED " + error.Message);
                            }
                        );
                    }
                    // The ticker is removed whatever happens to the RPC, so a failed expiry
                    // request is not retried by this row.
                    ServerTime.instance.deRegisterForUpdate (setTimer);
                }
            }
            else
            {
                // The deadline had already passed at this tick. "EXPIRED" shows at once unless the
                // local copy still needs the server-side expiry, which is then requested as above.
                timeLeftTxt.text = "EXPIRED";
                if (challengeData.state != "expired")
                {
                    timeLeftTxt.text = string.Empty;
                    GameRPCs.instance.RPC_ExpireChallenge (
                        NkSessionMgr.mgr._client,
                        challengeData.challenge_id,
                        (MpChallenge challengeCallback) =>
                        {
                            if (challengeCallback != null)
                            {
                                timeLeftTxt.text = "EXPIRED";
                                resetUI (challengeCallback);
                                GameRPCs.instance.set_MMBox_UIDirty = true;
                                GameRPCs.instance.set_AllLLB_UIDirty = true;
                            }
                        },
                        (Nakama.INError error) =>
                        {
                            Debug.LogError ("EXPIRED " + error.Message);
                        }
                    );
                }
                ServerTime.instance.deRegisterForUpdate (setTimer);
            }
        }
        else
        {
            // Row or screen hidden, or claim button showing: stop ticking.
            ServerTime.instance.deRegisterForUpdate (setTimer);
        }
    }

    /// <summary>
    /// "started" is the only state that shows accept and reject. For other states the status checks
    /// run in sequence and later ones overwrite earlier text. For example, a rejected challenge
    /// whose receiver result is "lose" ends with "YOU LOST", not "REJECTED".
    /// </summary>
    void resetUI (MpChallenge data)
    {
        if (data.state == "started")
        {
            yesBtn.gameObject.SetActive (true);
            yesBtn.interactable = true;
            cancelBtn.gameObject.SetActive (true);
            cancelBtn.interactable = true;
            statusTxt.text = string.Empty;
        }
        else
        {
            yesBtn.gameObject.SetActive (false);
            cancelBtn.gameObject.SetActive (false);
            if (data.state == "rejected")
            {
                statusTxt.text = "REJECTED";
            }
            if (data.c_receiver.challenge_match.result == "lose" || data.state == "forfeited")
            {
                statusTxt.text = "YOU LOST";
            }
            else if (data.c_receiver.challenge_match.result == "won")
            {
                // The claim window is open. Any earlier setClaimTimer registration is removed
                // before it is added again, so the claim countdown takes over timeLeftTxt.
                if (data.c_receiver.claim_status == "available" && challengeData.c_receiver.claim_expires_at * 1000 - ServerTime.instance.serverTimeEpoc > 0)
                {
                    claimBtn.gameObject.SetActive (true);
                    claimBtn.interactable = true;
                    timeLeftTxt.text = string.Empty;
                    ServerTime.instance.deRegisterForUpdate (setClaimTimer);
                    ServerTime.instance.registerForUpdate (setClaimTimer);
                    statusTxt.text = string.Empty;
                }
                else if (data.c_receiver.claim_status == "available" && challengeData.c_receiver.claim_expires_at * 1000 - ServerTime.instance.serverTimeEpoc <= 0)
                {
                    claimBtn.gameObject.SetActive (false);
                    statusTxt.text = "NOT CLAIMED";
                }
                // Checked separately from the availability branches, so a "claimed" status always
                // ends with "CLAIMED" and a hidden button.
                if (data.c_receiver.claim_status == "claimed")
                {
                    timeLeftTxt.text = string.Empty;
                    claimBtn.gameObject.SetActive (false);
                    statusTxt.text = "CLAIMED";
                }
            }
            else if (data.state == "expired")
            {
                statusTxt.text = "EXPIRED";
            }
            else if (data.c_receiver.challenge_match.result == "tie")
            {
                statusTxt.text = "MATCH DRAW";
            }
        }
    }

    /// <summary>
    /// Same countdown format as setTimer, but counting to claim_expires_at. Unlike setTimer, it
    /// skips the tick while the row or mailbox is hidden instead of unregistering.
    /// </summary>
    void setClaimTimer ()
    {
        if (gameObject.activeSelf && MPMailBoxScreen.instance.gameObject.activeSelf)
        {
            System.TimeSpan claimTimeSpan;
            long expiresIn = challengeData.c_receiver.claim_expires_at * 1000 - ServerTime.instance.serverTimeEpoc;
            if (expiresIn > 0)
            {
                expiresIn -= 1000;
                claimTimeSpan = new System.TimeSpan (expiresIn * 10000);
                if (claimTimeSpan.Days > 0)
                {
                    timeLeftTxt.text = claimTimeSpan.Days * 24 + claimTimeSpan.Hours + " HOURS LEFT";
                }
                else if (claimTimeSpan.Hours > 0)
                {
                    if (claimTimeSpan.Hours > 1)
                    {
                        timeLeftTxt.text = claimTimeSpan.Hours + " HOURS LEFT";
                    }
                    else
                    {
                        timeLeftTxt.text = claimTimeSpan.Hours + " HOUR LEFT";
                    }
                }
                else if (claimTimeSpan.Minutes > 0)
                {
                    if (claimTimeSpan.Minutes > 1)
                    {
                        timeLeftTxt.text = claimTimeSpan.Minutes + " MINS LEFT";
                    }
                    else
                    {
                        timeLeftTxt.text = claimTimeSpan.Minutes + " MIN LEFT";
                    }
                }
                else if (claimTimeSpan.Seconds > 0)
                {
                    if (claimTimeSpan.Seconds > 1)
                    {
                        timeLeftTxt.text = claimTimeSpan.Seconds + " SECS LEFT";
                    }
                    else
                    {
                        timeLeftTxt.text = claimTimeSpan.Seconds + " SEC LEFT";
                    }
                }
                else
                {
                    // When the countdown runs out, claimButton sends the claim automatically and
                    // the row is redrawn. Unregistering is left to claimButton's success callback.
                    timeLeftTxt.text = "CLAIM EXPIRED";
                    claimButton();
                    resetUI(challengeData);
                }
            }
            else
            {
                // The deadline was already past at this tick. The handler unregisters first and
                // then sends the claim.
                expiresIn -= 1000;
                System.TimeSpan claimTimeSpan2 = new System.TimeSpan(expiresIn * 10000);
                ServerTime.instance.deRegisterForUpdate (setClaimTimer);
                claimButton();
                timeLeftTxt.text = "EXPIRED";                
            }
        }
    }

    /// <summary>
    /// Both handlers are removed so ServerTime stops calling into a destroyed row. The null check
    /// covers ServerTime itself no longer being there.
    /// </summary>
    void OnDestroy ()
    {
        if (ServerTime.instance != null)
        {
            ServerTime.instance.deRegisterForUpdate (setTimer);
            ServerTime.instance.deRegisterForUpdate (setClaimTimer);
        }
    }

    /// <summary>
    /// Sends the claim with every leaderboard id from NSDK.dataConfig, or an empty list when that
    /// is null. setClaimTimer also calls this method. On a non-null reply it redraws, submits the
    /// reward as a score with the device id and user id, stops the claim timer, refreshes the
    /// wallet and logs one analytics event per data config. An error leaves the button disabled.
    /// </summary>
    public void claimButton ()
    {
        SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
        claimBtn.interactable = false;
        List<string> dataConfigs;
        if (NSDK.instance.dataConfig != null)
        {
            // The list is built in the same order as dataConfig, so dataConfigs[i] is the id just
            // added.
            dataConfigs = new List<string> (NSDK.instance.dataConfig.Length);
            for (int i = 0; i < NSDK.instance.dataConfig.Length; i++)
            {
                dataConfigs.Add (NSDK.instance.dataConfig[i].leaderboard_id);
                Debug.Log ("ids are :: " + dataConfigs[i]);
            }

        }
        else
        {
            dataConfigs = new List<string> ();
        }
        GameRPCs.instance.RPC_ClaimReward (
            NkSessionMgr.mgr._client,
            challengeData.challenge_id,
            dataConfigs,
            (MpChallenge data) =>
            {
                if (data != null)
                {
                Debug.Log ("RPC_ClaimReward");
                challengeData = data;
                resetUI (challengeData);
                NSDK.instance.submitScore(NSDK.instance.MIMEMEX_EPIC_RM_ID, data.c_receiver.reward.ToString(), android_id, NkSessionMgr.mgr.userId);
                Debug.Log ("Device id :: " + android_id);
                ServerTime.instance.deRegisterForUpdate (setClaimTimer);
                MPWallet.instance.fetchMPWallet ();
                Adscalls.instance.TDMailbox("Claim_Inbox");
                if (NSDK.instance.dataConfig != null)
                    foreach (NSDK.DataConfig data_config in NSDK.instance.dataConfig)
                        Adscalls.instance.TDReward_Score_Post_ (android_id, NkSessionMgr.mgr.userId, data_config.frequency, data_config.leaderboard_id, data.c_receiver.reward.ToString (), data.challenge_id);
                    GameRPCs.instance.set_MMBox_UIDirty = true;
                    GameRPCs.instance.set_AllLLB_UIDirty = true;
                }
            },
            (Nakama.INError error) =>
            {
            }
        );
        Debug.Log ("claim clicked");
    }

    /// <summary>
    /// Returns one PlayerInfo per name, in the same order, each taken from getCopy on
    /// AllPlayerData.allPlayerInfos. Its model prefab name is set to "LowEndDev/" plus the suffix,
    /// for example "LowEndDev/BlueTeam".
    /// </summary>
    public static PlayerInfo[] getYourPLayerInfo (string[] names, string prefabSuffix)
    {
        PlayerInfo[] ps = new PlayerInfo[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            ps[i] = AllPlayerData.allPlayerInfos[names[i]].getCopy ();
            ps[i].modelDefinationPrefabName = "LowEndDev/" + prefabSuffix;
        }
        return ps;
    }

    /// <summary>
    /// The receiver is the local side (blue, yourTeam) and the sender is the opponent (red). Every
    /// match setting goes into Match.mmd before GameSceneG is loaded.
    /// </summary>
    void startChallenge ()
    {
        YourRosterPLayerInfos = getYourPLayerInfo (challengeData.c_receiver.strategy.team.ToArray (), "BlueTeam");
        aiRosterPLayerInfos = getYourPLayerInfo (challengeData.c_sender.strategy.team.ToArray (), "RedTeam");
        yourTeam = new Team (MyMath.trimName (challengeData.c_receiver.team_name, 3), challengeData.c_receiver.team_name, YourRosterPLayerInfos, challengeData.c_receiver.strategy.bowling_order.ToArray (), LogoUtil.getLogo (challengeData.c_receiver.team_logo), LogoUtil.getLogo (challengeData.c_receiver.team_logo), 0, numPitches.torontoZX, 0, 0, 0);
        oppoTeam = new Team (MyMath.trimName (challengeData.c_sender.team_name, 3), challengeData.c_sender.team_name, aiRosterPLayerInfos, challengeData.c_sender.strategy.bowling_order.ToArray (), LogoUtil.getLogo (challengeData.c_sender.team_logo), LogoUtil.getLogo (challengeData.c_sender.team_logo), 0, numPitches.torontoZX, 0, 0, 0);
        SaveMode.instance.isUserPlayingSaveMode = false;
        string[] difficulties =
        {
            "EASY",
            "MEDIUM",
            "HARD",
        };
        // gameMode is assigned first because the next lines write mode and bowlingSequence into
        // that same object.
        Match.mmd.gameMode = GameMode.multiplayer;
        Match.mmd.difficulty = challengeData.c_config.difficulty;
        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[0];
        Match.mmd.noOfOvers = challengeData.c_config.no_of_overs;
        Match.mmd.gameMode.bowlingSequence = challengeData.c_config.bowling_seq;
        Match.mmd.overLimitPerBowler = challengeData.c_config.maxOvers_per_bowler;
        Match.mmd.isMultiplayerMatch = true;
        Match.mmd.mpTournament = null;
        Match.mmd.mimemexChallengeData = challengeData;
        Match.mmd.yourTeam = yourTeam;
        Match.mmd.opponentTeam = oppoTeam;
        // Field arrangements are set through Match.mmd after the teams are assigned, so they land
        // on the same Team objects built above.
        Match.mmd.yourTeam.preferredFieldArrangements = challengeData.c_receiver.strategy.field_arrangement.ToArray ();
        Match.mmd.opponentTeam.preferredFieldArrangements = challengeData.c_sender.strategy.field_arrangement.ToArray ();
        ScreenManager.sm.LoadGameScene ("GameSceneG");
        Adscalls.instance.TDMailbox("Accept");
    }

    /// <summary>
    /// Sends a completion request with fixed values and a "lose" result for the receiver's match,
    /// then redraws the row from a non-null reply.
    /// </summary>
    void completeChallenge () //FOR TESTING        
    {
        CompleteChallengeRequest completeChallengeRequest = new CompleteChallengeRequest (
            10000,
            10,
            challengeData.c_receiver.user_id,
            4,
            5,
            4,
            5,
            4,
            "lose",
            challengeData.challenge_id,
            challengeData.c_receiver.challenge_match.match_id
        );
        GameRPCs.instance.RPC_CompleteChallenge (
            NkSessionMgr.mgr._client,
            completeChallengeRequest,
            (MpChallenge data) =>
            {
                if (data != null)
                {
                    resetUI (data);
                }
            },
            (Nakama.INError error) =>
            {
            },
            null
        );
    }
}
