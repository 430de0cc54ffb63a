/*
 * Drives one outbox row, showing a challenge the local user sent. setData fills the text fields
 * and calls resetUI, which picks the status text and whether the nudge or claim button shows,
 * based on the challenge state and the sender's claim status. setTimer and setClaimTimer register
 * with ServerTime and count down, respectively, to the challenge expiry and to the end of the
 * claim window. When the expiry passes, an RPC marks the challenge expired and the row is redrawn
 * from the reply. The nudge and claim buttons call their own RPCs, and a static list shared by all
 * rows remembers which challenges were nudged. Start reads the Android device id, which the claim
 * flow passes on with the score submission and analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine.UI;
using Nakama;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;
using System;

public class MpOutboxItem : MonoBehaviour
{

    [Header("Images")]
    public Image profileImg;

    [Header("Texts")]
    public Text profileNameTxt;
    public Text noOfOversTxt, entryFeeTxt, timeLeftTxt, statusTxt;
    
    [Header("Buttons")]
    public Button nudgeBtn;
    public Button claimBtn, deleteBtn;
    
    private MpChallenge challengeData;
    /// <summary>
    /// Per-row flag. It is cleared after a successful nudge, or in resetUI when the id is already
    /// in the shared list.
    /// </summary>
    private bool canNudge = true;
    private string android_id;

    /// <summary>
    /// Static, so every row shares it and it outlives individual rows. It holds the challenge ids
    /// already nudged, letting a rebuilt row grey out its nudge button.
    /// </summary>
    static List<string> nudgedItemsList = new List<string>();

    void Start()
    {
        // Uses the Android Java bridge to fetch the current activity's content resolver, then
        // reads the Settings.Secure android_id value from it.
        AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");

        AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
 
       android_id = secure.CallStatic<string>("getString", contentResolver, "android_id");
        Debug.Log("android_id (device id) is :: " + android_id);
    }

    public void setData(MpChallenge data)
    {
        challengeData = data;
        profileNameTxt.text = data.c_receiver.team_name;
        noOfOversTxt.text = data.c_config.no_of_overs.ToString();
        entryFeeTxt.text = data.c_config.challenge_fee.ToString();
        // Both buttons are hidden before resetUI runs. Its completed branch writes a result only
        // when neither button is visible.
        nudgeBtn.gameObject.SetActive(false);
        claimBtn.gameObject.SetActive(false);
        claimBtn.interactable = true;
        resetUI(data);
        // The expiry countdown runs only for started or accepted challenges whose sender reward is
        // not already available to claim.
        if(data.state == "started" || challengeData.state=="accepted")
        {
           if(data.c_sender.claim_status != "available")
            ServerTime.instance.registerForUpdate(setTimer);
        }
    }
    void setTimer()
    {
        // The countdown runs only while this row is active, no claim button shows and the mailbox
        // screen is open. Otherwise the else branch unregisters it, and it restarts only through
        // setData.
        if(gameObject.activeSelf && !claimBtn.gameObject.activeSelf && MPMailBoxScreen.instance.gameObject.activeSelf)
        {
            // expired_at is in seconds, and multiplying by 1000 lets it be compared with the
            // server epoch in milliseconds. For example, expired_at 1,000,000 with server time
            // 999,990,500 ms leaves 9,500 ms.
            long leftinMilisec = challengeData.expired_at*1000 - ServerTime.instance.serverTimeEpoc;
            if(leftinMilisec > 0)
            { 
               // One second is taken off before display. The 9,500 ms example becomes 8,500 ms,
               // which shows "8 SECS LEFT". With 1 s or less remaining the span drops to zero or
               // below, so it falls through to the expired branch.
               leftinMilisec -= 1000;
            
                // A TimeSpan tick is 100 ns, so 10,000 ticks make one millisecond.
                TimeSpan ts = new TimeSpan(leftinMilisec*10000);

                if(ts.Days > 0)
                {
                    // Whole days are folded into hours. For example, 1 day 5 hours shows "29 HOURS
                    // LEFT".
                    timeLeftTxt.text = ts.Days*24 + ts.Hours + " HOURS LEFT";
                }
                else if(ts.Hours > 0)
                {
                    if(ts.Hours > 1)
                        timeLeftTxt.text = ts.Hours + " HOURS LEFT";
                    else
                        timeLeftTxt.text = ts.Hours + " HOUR LEFT";
                }
                else if(ts.Minutes > 0)
                {
                    if(ts.Minutes > 1)
                        timeLeftTxt.text = ts.Minutes + " MINS LEFT";
                    else
                        timeLeftTxt.text = ts.Minutes + " MIN LEFT";
                }
                else if(ts.Seconds > 0)
                {
                    if(ts.Seconds > 1)
                        timeLeftTxt.text = ts.Seconds + " SECS LEFT";
                    else
                        timeLeftTxt.text = ts.Seconds + " SEC LEFT";
                }
                else
                {                  
                     // The expire RPC is sent only if the local copy is not already expired. The
                     // callback is then unregistered, so the request goes out once per
                     // registration.
                     if(challengeData.state != "expired")
                    {
                        timeLeftTxt.text = "EXPIRED"; 

                        ///call rpc in outbox challenges to change state to expired
                        GameRPCs.instance.RPC_ExpireChallenge(NkSessionMgr.mgr._client,challengeData.challenge_id,(MpChallenge challengeCallback)=>{
                            if(challengeCallback!=null){
                                // The server's updated challenge replaces the fetcher's copy and
                                // this row's data, then the mailbox and leaderboard screens are
                                // flagged for a redraw.
                                MpMailFetcher.fetcher.recivedUpdatedOutboxChallenge(challengeCallback);
                                challengeData = challengeCallback;
                                resetUI(challengeCallback);
                                GameRPCs.instance.set_MMBox_UIDirty = true;

                                GameRPCs.instance.set_AllLLB_UIDirty = true;
                            }
                        },delegate(INError error) {
                            Debug.LogError("EXPIRED " + error.Message);
                        });
                    }
                    ServerTime.instance.deRegisterForUpdate(setTimer);
                }
            }
            
            else
            {
                // The expiry had already passed before the one-second trim. This branch is handled
                // the same way as the one above.
                timeLeftTxt.text = "EXPIRED";
                
                if (challengeData.state != "expired")
                {

                ///call rpc in outbox challenges to change state to expired
                    GameRPCs.instance.RPC_ExpireChallenge(NkSessionMgr.mgr._client,challengeData.challenge_id,(MpChallenge challengeCallback)=>{
                            if(challengeCallback!=null){
                                MpMailFetcher.fetcher.recivedUpdatedOutboxChallenge(challengeCallback);
                                challengeData = challengeCallback;
                                resetUI(challengeCallback);
                                GameRPCs.instance.set_MMBox_UIDirty = true;
                                GameRPCs.instance.set_AllLLB_UIDirty = true;
                            }
                        },delegate(INError error) {
                            Debug.LogError("EXPIRED " + error.Message);
                        });
                }

                ServerTime.instance.deRegisterForUpdate(setTimer);
            }
        }
        else
        {
            ServerTime.instance.deRegisterForUpdate(setTimer);
        }
        
    }

    /// <summary>
    /// Maps the challenge state onto the buttons and the status line. Nudge shows only while the
    /// state is "started". Result text shows for completed matches, and the claim button or claim
    /// status shows for completed, forfeited and expired challenges.
    /// </summary>
    void resetUI(MpChallenge data)
    {
        Debug.LogError("resetUI");
        if(data.state == "started")
        {
                    Debug.Log("nudge show");
            nudgeBtn.gameObject.SetActive(true);
            statusTxt.text = string.Empty;
            // Greys out and blocks nudging if this challenge id was already nudged this session,
            // even from a row that has since been rebuilt.
            if(nudgedItemsList.Count > 0)
            {
                for(int i=0;i<nudgedItemsList.Count;i++)
                {
                    if(nudgedItemsList[i] == challengeData.challenge_id)
                    {
                        canNudge = false;
                        nudgeBtn.GetComponent<Image>().color = Color.gray;
                    }
                }
            }
            Debug.LogError(data.state + " started");
        }
        else
        {
            Debug.LogError("nudge hide");
            nudgeBtn.gameObject.SetActive(false);
        }

        if(data.state == "completed")
        {
            if (!nudgeBtn.gameObject.activeSelf && !claimBtn.gameObject.activeSelf)
            {
                Debug.LogError(data.state + " completed");
                // The result field belongs to the receiver, and this row belongs to the sender, so
                // the text is inverted: a receiver "won" shows "YOU LOST" here.
                if (data.c_receiver.challenge_match.result == "won")
                {
                    statusTxt.text = "YOU LOST";
                }
                else if (data.c_receiver.challenge_match.result == "lose")
                {
                    statusTxt.text = "YOU WON";
                }
                else if (data.c_receiver.challenge_match.result == "tie")
                {
                    statusTxt.text = "MATCH DRAW";
                }
                else
                {
                    statusTxt.text = string.Empty;
                }
            }
        }
        else if(data.state == "forfeited")
        {
            Debug.LogError(data.state + " forfeited");
            statusTxt.text = "RECEIVER FORFEITED";
        }
       
        else if(data.state == "rejected")
        {
            Debug.LogError(data.state + " rejected");
            statusTxt.text = "RECEIVER REJECTED";
        }

        if(data.state == "completed" || data.state == "forfeited" || data.state == "expired")
        {
            // The claim window is compared in milliseconds, like the expiry. While it is still
            // open the claim button shows, and setClaimTimer counts it down in the time text.
            if(data.c_sender.claim_status == "available" && challengeData.c_sender.claim_expires_at*1000 - ServerTime.instance.serverTimeEpoc > 0)
            {
                claimBtn.gameObject.SetActive(true);
                claimBtn.interactable = true;
                timeLeftTxt.text = string.Empty;
                ServerTime.instance.registerForUpdate(setClaimTimer);
                statusTxt.text = string.Empty;
                Debug.LogError(data.c_sender.claim_status + " available");
            } 
            else if(data.c_sender.claim_status == "available" && challengeData.c_sender.claim_expires_at*1000 - ServerTime.instance.serverTimeEpoc <= 0)
            {
                claimBtn.gameObject.SetActive(false);
                statusTxt.text = "NOT CLAIMED";
                Debug.LogError(data.c_sender.claim_status + " expired");
            }
            
            if(data.c_sender.claim_status == "claimed") 
            {
                timeLeftTxt.text = string.Empty;
                claimBtn.gameObject.SetActive(false);
                statusTxt.text = "CLAIMED";
                Debug.LogError(data.c_sender.claim_status + " claimed");
            }
                Debug.LogError(data.c_sender.claim_status + " empty");
           
        }
    }

    /// <summary>
    /// Counts down the claim window the same way setTimer counts down expiry, trimming one second
    /// and folding days into hours. It runs only while the row and the mailbox screen are active.
    /// </summary>
    void setClaimTimer()
    {
        Debug.LogError("set timer claim");
        if(gameObject.activeSelf && MPMailBoxScreen.instance.gameObject.activeSelf)
        {
            long leftinMilisec = challengeData.c_sender.claim_expires_at*1000 - ServerTime.instance.serverTimeEpoc;
            if(leftinMilisec > 0)
            { 
                leftinMilisec -= 1000;
                TimeSpan ts = new TimeSpan(leftinMilisec*10000);

                Debug.LogError(ServerTime.instance.serverTimeEpoc + "    " + ts);
                if(ts.Days > 0)
                {
                    timeLeftTxt.text = ts.Days*24 + ts.Hours + " HOURS LEFT";
                }
                else if(ts.Hours > 0)
                {
                    if(ts.Hours > 1)
                        timeLeftTxt.text = ts.Hours + " HOURS LEFT";
                    else
                        timeLeftTxt.text = ts.Hours + " HOUR LEFT";
                }
                else if(ts.Minutes > 0)
                {
                    if(ts.Minutes > 1)
                        timeLeftTxt.text = ts.Minutes + " MINS LEFT";
                    else
                        timeLeftTxt.text = ts.Minutes + " MIN LEFT";
                }
                else if(ts.Seconds > 0)
                {
                    if(ts.Seconds > 1)
                        timeLeftTxt.text = ts.Seconds + " SECS LEFT";
                    else
                        timeLeftTxt.text = ts.Seconds + " SEC LEFT";
                }
                else
                {                  
                    // With 1 s or less left, the claim is sent automatically and the row is
                    // redrawn. Unregistering happens in claimButton's success callback.
                    timeLeftTxt.text = "CLAIM EXPIRED";

                    claimButton();
                    resetUI(challengeData);
                }
            }
            
            else
            {
                // Here the window has already passed, so the callback is removed before the
                // automatic claim is sent.
                ServerTime.instance.deRegisterForUpdate(setClaimTimer);
                claimButton();
                timeLeftTxt.text = "EXPIRED";
            }
            
        }
    }

    /// <summary>
    /// Removes both countdown callbacks so ServerTime stops calling into a destroyed row. The null
    /// check covers ServerTime being gone first.
    /// </summary>
    void OnDestroy()
    {
        if(ServerTime.instance != null)
        {
            ServerTime.instance.deRegisterForUpdate(setTimer);
            ServerTime.instance.deRegisterForUpdate(setClaimTimer);
        }
    }

    /// <summary>
    /// Allows one nudge per challenge per session. A blocked tap shows an alert instead of calling
    /// the server.
    /// </summary>
    public void nudgeButton()
    {

        if(!canNudge)
        {
            ModalPanel.Instance().Alert("You can nudge an opponent only once per session",()=>{
                ModalPanel.Instance().ClosePanel();
            },"OKAY");

            return;
        }
        // The id is recorded and the button greyed only when the server reports success. A failed
        // or false result leaves the row nudgeable.
        GameRPCs.instance.RPC_DoNudge(NkSessionMgr.mgr._client,challengeData.challenge_id,challengeData.c_receiver.user_id,(bool success)=>{
            if(success)
            {
                Debug.Log("RPC_DoNudge");
                Adscalls.instance.TDMailbox("Nudge");
                nudgedItemsList.Add(challengeData.challenge_id);
                canNudge = false;
                nudgeBtn.GetComponent<Image>().color = Color.gray;
            }
        },delegate(INError error) {
            
        });
        Debug.Log("nudge clicked");
    }

    public void claimButton()
    {
        // The button is disabled at once so repeat taps send no second claim. resetUI re-enables
        // it only if the claim button is shown again.
        claimBtn.interactable = false;
        List<string> idList;
        if(NSDK.instance.dataConfig != null)
        {
            // Collects the leaderboard id of every NSDK data config entry and sends them with the
            // claim. When there is no config, an empty list is sent.
            idList = new List<string>(NSDK.instance.dataConfig.Length);
           
            for (int i = 0; i < NSDK.instance.dataConfig.Length; i++)
            {
               idList.Add(NSDK.instance.dataConfig[i].leaderboard_id);
               Debug.Log("ids are :: " + idList[i]);
            }
            
        }
        else
        {
            idList = new List<string>();
        }
      
        GameRPCs.instance.RPC_ClaimReward(NkSessionMgr.mgr._client,challengeData.challenge_id,idList,(MpChallenge data)=>{
            if(data != null)
            {
                Debug.Log("RPC_ClaimReward");
                // The server's reply replaces the row's data. The sender's reward from it is then
                // submitted as a score, along with the device id and user id.
                challengeData = data;
                resetUI(challengeData);
                NSDK.instance.submitScore(NSDK.instance.MIMEMEX_EPIC_RM_ID,data.c_sender.reward.ToString(),android_id, NkSessionMgr.mgr.userId);
                Debug.Log("Device id :: " + android_id);
                ServerTime.instance.deRegisterForUpdate(setClaimTimer);
                MPWallet.instance.fetchMPWallet();
                MpMailFetcher.fetcher.recivedUpdatedOutboxChallenge(data);
                Adscalls.instance.TDMailbox("Claim_Outbox");
                if(NSDK.instance.dataConfig != null)
                {
                     // Sends one reward analytics event per configured leaderboard entry, with
                     // that entry's frequency and id.
                     foreach (NSDK.DataConfig item in NSDK.instance.dataConfig)
                    {
                        Adscalls.instance.TDReward_Score_Post_(android_id,NkSessionMgr.mgr.userId,item.frequency,item.leaderboard_id,data.c_sender.reward.ToString(),data.challenge_id);
                    } 
                }
               

                //UPDATE MAIL BOX AND LEADERBOARD UI
                GameRPCs.instance.set_MMBox_UIDirty = true;

                GameRPCs.instance.set_AllLLB_UIDirty = true;
                }
            },delegate(INError error) {
          
            });
        Debug.Log("claim clicked");
    }
}
