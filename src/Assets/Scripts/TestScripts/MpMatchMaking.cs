/*
 * Runs a timed multiplayer matchmaking screen that tries a live match, then a challenge against a
 * leaderboard opponent, then a bot match. It stops as soon as a challenge arrives. show() reads
 * the stage lengths, splits the total wait between the stages, and starts the BeginSearch and
 * showTimer coroutines. The success and error callbacks set shared fields that the search
 * coroutine polls once per second, and back() sets a cancel flag that it checks between stages.
 * With a challenge, the screen shows both teams, fills Match.mmd and loads the game scene; without
 * one it hides and reports a failed attempt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System.Collections;

public class MpMatchMaking : MonoBehaviour
{
    public Coroutine searchRoutine;
    private MpChallengeConfig config;
    [Header("Images")]
    public RawImage myImage, oppImage;
    [Header("Texts")]
    public Text myName, myBet, oppName, oppBet, totalAmount, lookingForOpponent, timeLeft;
    [Header("GameObject")]
    public GameObject poolAmountGO, particlEffect;

    // Singletone
    public static MpMatchMaking instance;
    /// <summary>
    /// show() points this at myImage, so the fallback below keeps the texture the image already
    /// has.
    /// </summary>
    private RawImage localImage;
    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Seconds left for the live search stage, derived in show().
    /// </summary>
    int sec1;
    /// <summary>
    /// Seconds to wait for the server to confirm that live matchmaking was cancelled.
    /// </summary>
    int mmCancelSec2;
    /// <summary>
    /// Seconds to wait for the leaderboard opponent fetch.
    /// </summary>
    int lbFetchTime3 = 3;
    /// <summary>
    /// Seconds to wait after sending the leaderboard challenge request.
    /// </summary>
    float ccWait4 = 3;
    /// <summary>
    /// Seconds to wait for a bot match.
    /// </summary>
    int botMmTime5;
    public MpChallenge challenge;
    string matchMakingType;
    /// <summary>
    /// Set by error() on "storage_failed"; it ends the live stage early and skips the cancel wait.
    /// </summary>
    public bool hasCreateChallengeFailed;
    /// <summary>
    /// Set by back(); polled by the search coroutine.
    /// </summary>
    bool tryToCancel;

    public void show(MpChallengeConfig config)
    {
        localImage = myImage;
        tryToCancel = false;
        this.config = config;

        gameObject.SetActive(true);
        // success and error are registered before any request is sent, so every stage reports
        // through the same two callbacks.
        NkSessionMgr.mgr.SetupMatchmakeListnerChallenge(LoadGameMenu.overNo_, LoadGameMenu.betAmount_, success, error);

        float waitTime = config.waiting_duration;
        mmCancelSec2 = MlAppConfig.config.mmCancelSec2;
        lbFetchTime3 = MlAppConfig.config.lbFetchTime3;
        ccWait4 = MlAppConfig.config.ccWait4;
        botMmTime5 = MlAppConfig.config.botMmTime5;

        // If any one value is below 1, all four fall back to defaults, not only the bad one.
        if (mmCancelSec2 < 1 || lbFetchTime3 < 1 || ccWait4 < 1 || botMmTime5 < 1)
        {
            Debug.Log("ML config giving 0 for mm parameter setting default");
            mmCancelSec2 = 6;
            lbFetchTime3 = 7;
            ccWait4 = 5;
            botMmTime5 = 6;
        }

        // The total is raised to at least the four stages plus 5 seconds. With the defaults
        // 6+7+5+6=24, a waiting_duration of 20 becomes 29 and sec1 becomes 29-24=5. A
        // waiting_duration of 60 stays 60, giving sec1 36. The live stage therefore always gets at
        // least 5 seconds. The 20-second floor only matters when the stages are tiny: four
        // 1-second stages give 9, which is raised to 20, so sec1 is 16.
        if (waitTime < mmCancelSec2 + lbFetchTime3 + ccWait4 + botMmTime5 + 5)
        {
            waitTime = mmCancelSec2 + lbFetchTime3 + ccWait4 + botMmTime5 + 5;
            if (waitTime < 20)
                waitTime = 20;
        }

        UITimer = (int)waitTime;
        waitTime -= (mmCancelSec2 + lbFetchTime3 + ccWait4 + botMmTime5);
        sec1 = (int)waitTime;

        Debug.Log("duration left: " + waitTime + "    mmCancelSec2: " + mmCancelSec2 + "    lbFetchTime3: " + lbFetchTime3 + "    ccWait4: " + ccWait4 + "    botMmTime5: " + botMmTime5 + "  ");

        // Cleared before searching because every stage loop waits on challenge being null.
        challenge = null;
        searchRoutine = StartCoroutine(BeginSearch());
        setUIChallengeDataAtStart(config);
        timerRoutine = StartCoroutine(showTimer());

        if (Social.localUser.image != null)
            myImage.texture = Social.localUser.image;
        else
        {
           myImage.texture = localImage.texture;
        }

        
    }


    public IEnumerator BeginSearch()
    {
        Debug.Log("BeginSearch()1      " + Time.realtimeSinceStartup);
        yield return 0;
        Debug.Log("BeginSearch()2      " + Time.realtimeSinceStartup);
        hasCreateChallengeFailed = false;
        matchMakingType = "Live";
        NkSessionMgr.mgr.DoMatchMakingRequestChallenge(2, error =>
        {
            Debug.Log("DoMatchMakingRequest_error1");
            failedToSetUpMatchMakingRequestGoBack();
        });
        Debug.Log("BeginSearch()3      " + Time.realtimeSinceStartup);
        // Each pass waits one second, so this stage lasts at most sec1 seconds. It ends early on a
        // challenge, a cancel or a storage failure.
        while ( challenge == null && sec1 > 0)
        {
            sec1--;
            if (tryToCancel == true)
            {
                sec1 = -1;
                break;
            }
            if (hasCreateChallengeFailed)
                break;
            yield return new WaitForSeconds(1);
        }
        Debug.Log("BeginSearch()4      " + Time.realtimeSinceStartup);
        if (challenge != null)
        {
            endSearch();
            yield break;
        }
        Debug.Log("BeginSearch()5      " + Time.realtimeSinceStartup);
        if (hasCreateChallengeFailed)
        {
            Debug.Log("he      " + Time.realtimeSinceStartup);
        }
        else
        {
            bool successfullyCancled = false;
            // If back() was pressed, the cancel callback ends the search immediately through
            // searchEnded. Otherwise the loop below waits up to mmCancelSec2 seconds for
            // confirmation. The error callback does nothing, so a failed cancel runs the full
            // wait.
            NkSessionMgr.mgr.CancelMatchMaking(b => { successfullyCancled = true; if (tryToCancel) searchEnded(); }, errr => { });
            while (mmCancelSec2 > 0)
            {
                yield return new WaitForSeconds(1);
                mmCancelSec2--;
                if (successfullyCancled)
                    break;
            }
        }
        Debug.Log("BeginSearch()6      " + Time.realtimeSinceStartup);

        if (tryToCancel == true)
        {
            endSearch();
            yield break;
        }
        if (challenge != null)
        {
            endSearch();
            yield break;
        }
        Debug.Log("BeginSearch()7      " + Time.realtimeSinceStartup);

        LBPlayer player = null;
        string fetch_status = string.Empty;
        bool skipped = false;
        matchMakingType = "Leaderboard";
        // Each callback sets fetch_status once; the loop below polls it because the fetch
        // completes asynchronously.
        getMatchMakingOpponentFromLB(p =>
        {
            if (skipped)
                return;
            player = p;
            fetch_status = "fetched";
            Debug.Log("fetched " + p.owner_id + " " + p.leaderboard_id + "     " + Time.realtimeSinceStartup);
        }, () =>
        {
            if (skipped)
                return;
            fetch_status = "fallbackToBot";
            Debug.Log("fallbackToBot      " + Time.realtimeSinceStartup);
        }, () =>
        {
            if (skipped)
                return;
            fetch_status = "failed";
            Debug.Log("failed      " + Time.realtimeSinceStartup);
        });

        // Ends when a callback has answered, after lbFetchTime3 seconds, or on cancel, which
        // forces the counter negative.
        while (fetch_status == string.Empty && lbFetchTime3 > 0)
        {
            yield return new WaitForSeconds(1);
            lbFetchTime3--;
            if (tryToCancel == true)
                lbFetchTime3 = -3;
        }

        Debug.Log("BeginSearch()7.1      " + Time.realtimeSinceStartup);

        if (tryToCancel == true)
        {
            endSearch();
            yield break;
        }

        // Only a fetched opponent produces a request. "fallbackToBot", "failed" or a timeout still
        // go through the ccWait4 wait and on to the bot stage.
        if (fetch_status == "fetched")
        {
            List<string> userIds = new List<string>();
            userIds.Add(NkSessionMgr.mgr.userId);
            userIds.Add(player.owner_id);
            // The challenge id joins the current ticks with two random numbers. Random.Range's
            // integer upper bound is exclusive, so each number is five digits from 10000 to 99998.
            CreateChallengeRequest challengeRequest = new CreateChallengeRequest(userIds, LoadGameMenu.betAmount_, DateTime.Now.Ticks.ToString() + " - " + UnityEngine.Random.Range(10000, 99999).ToString() + UnityEngine.Random.Range(10000, 99999).ToString(), LoadGameMenu.overNo_, "EASY");
            Debug.Log("ccr: " + JsonUtility.ToJson(challengeRequest));
            matchMakingType = "Leaderboard";
            // Any result arrives through success or error, which the check after the wait picks
            // up.
            GameRPCs.instance.RPC_CreateChallenge(NkSessionMgr.mgr._client, challengeRequest, success, error);
        }
        yield return new WaitForSeconds(ccWait4);
        Debug.Log("BeginSearch()8      " + Time.realtimeSinceStartup);
        if (tryToCancel == true)
        {
            endSearch();
            yield break;
        }
        if (challenge != null)
        {
            endSearch();
            yield break;
        }

        Debug.Log("BeginSearch()9      " + Time.realtimeSinceStartup);
        matchMakingType = "Bot";
        NkSessionMgr.mgr.DoMatchMakingRequestChallenge(1, error =>
        {
            failedToSetUpMatchMakingRequestGoBack();
        });


        // This loop does not check tryToCancel, so back() does not cut the bot stage short.
        while (challenge == null && botMmTime5 > 0)
        {
            botMmTime5--;
            yield return new WaitForSeconds(1);
        }
        // searchEnded decides between starting the match and reporting failure.
        endSearch();
    }

    void endSearch()
    {
        Debug.Log("BeginSearch()end      " + Time.realtimeSinceStartup);
        searchEnded();
    }

    /// <summary>
    /// Also called from the cancel callback, which is why it stops the search coroutine itself.
    /// searchRoutine is not nulled here.
    /// </summary>
    public void searchEnded()
    {
        if (searchRoutine != null)
            StopCoroutine(searchRoutine);

        if (challenge != null)
        {
            StartCoroutine(setUIChallengeData());
            if(PlayerPrefs.GetInt("First_Multiplayer_Tournament_Start", 1)==1)
            {
                PlayerPrefs.SetInt("First_Multiplayer_Tournament_Start", 0);
            }
            Debug.Log(">>>>>>>>>>>>" + JsonUtility.ToJson(AllPlayerData.allPlayerInfos.Keys));
        }
        else
            failedToSetUpMatchMakingRequestGoBack();
    }

    /// <summary>
    /// Setting challenge is what ends the polling loops in BeginSearch. The id is also saved to
    /// PlayerPrefs.
    /// </summary>
    public void success(MpChallenge challenge)
    {
        Debug.Log("Challenge started");
        Debug.Log("success()" + JsonUtility.ToJson(challenge));
        this.challenge = challenge;
        PlayerPrefs.SetString("MultiplayerChallenge_Draft.challengeId", challenge.challenge_id);
        if (MPWallet.instance != null)
            MPWallet.instance.fetchMPWallet();
    }
    /// <summary>
    /// Only two messages get special handling; any other error is just logged and the current stage
    /// keeps waiting.
    /// </summary>
    public void error(Nakama.INError error)
    {
        Debug.Log("error() code" + error.Code + " msg:" + error.Message);
        if (error.Message == "insuffecientBots")
        {
            ModalPanel.Instance().Alert("Server Error", "please try again after some time", () => { }, "OKAY");
        }
        if (error.Message == "storage_failed")
        {
            Debug.Log("storage_failed");
            hasCreateChallengeFailed = true;
        }
    }

    /// <summary>
    /// Stops only the search coroutine, then returns the mode screen to its settings state.
    /// </summary>
    public void hide()
    {
        Debug.Log("hide()");
        if (searchRoutine != null)
        {
            StopCoroutine(searchRoutine);
            searchRoutine = null;
        }
        gameObject.SetActive(false);
        MpModeScreen.instance.currentScreen = screenName.M_SETTING;
    }

    public void failedToSetUpMatchMakingRequestGoBack()
    {
        Debug.Log("failedToSetUpMatchMakingRequestGoBack");
        if (searchRoutine != null)
        {
            StopCoroutine(searchRoutine);
            searchRoutine = null;
        }

        hide();
        // Analytics records a failed attempt with no match type.
        Adscalls.instance.Multiplayer_Match_Making("Failed", string.Empty);
        MpModeScreen.instance.currentScreen = screenName.M_SETTING;
    }

    /// <summary>
    /// Shows the final teams and fee, stops the countdown, and starts the match after 3 seconds.
    /// </summary>
    public IEnumerator setUIChallengeData()
    {
        Debug.Log("setUIChallengeData");
        myName.text = challenge.c_sender.team_name + "";
        myBet.text = challenge.c_config.challenge_fee + "";
        oppName.text = challenge.c_receiver.team_name + "";
        oppBet.text = challenge.c_config.challenge_fee + "";
        totalAmount.text = challenge.c_config.winner_reward + "";
        poolAmountGO.SetActive(true);
        particlEffect.SetActive(false);
        lookingForOpponent.text = string.Empty;
        if (Social.localUser.image != null)
            myImage.texture = Social.localUser.image;
        else
        {
            myImage.texture = localImage.texture;
        }
        if (timerRoutine != null)
        {
            StopCoroutine(timerRoutine);
            timerRoutine = null;
        }
        timeLeft.text = "CREATING MATCH...";
        yield return new WaitForSeconds(3);
        startChallenge();
    }

    void startChallenge()
    {
        // The local player is treated as the sender: BlueTeam and yourTeam. The receiver becomes
        // the RedTeam opponent.
        PlayerInfo[] team1plyr = MpInboxItem.getYourPLayerInfo(challenge.c_sender.strategy.team.ToArray(), "BlueTeam");
        PlayerInfo[] team2plyr = MpInboxItem.getYourPLayerInfo(challenge.c_receiver.strategy.team.ToArray(), "RedTeam");
        Team t1 = new Team(MyMath.trimName(challenge.c_sender.team_name, 3), challenge.c_sender.team_name, team1plyr,
               challenge.c_sender.strategy.bowling_order.ToArray(), LogoUtil.getLogo(challenge.c_sender.team_logo), LogoUtil.getLogo(challenge.c_sender.team_logo));
        Team t2 = new Team(MyMath.trimName(challenge.c_receiver.team_name, 3), challenge.c_receiver.team_name, team2plyr,
            challenge.c_receiver.strategy.bowling_order.ToArray(), LogoUtil.getLogo(challenge.c_receiver.team_logo), LogoUtil.getLogo(challenge.c_receiver.team_logo));
        SaveMode.instance.isUserPlayingSaveMode = false;
        string[] difficulty = { "EASY", "MEDIUM", "HARD" };
        Match.mmd.gameMode = GameMode.multiplayer;
        Match.mmd.difficulty = challenge.c_config.difficulty;
        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[1];
        Match.mmd.noOfOvers = challenge.c_config.no_of_overs;
        Match.mmd.gameMode.bowlingSequence = challenge.c_config.bowling_seq;
        Match.mmd.overLimitPerBowler = challenge.c_config.maxOvers_per_bowler;
        Match.mmd.isMultiplayerMatch = true;
        Match.mmd.mpTournament = null;
        Match.mmd.mimemexChallengeData = this.challenge;

        
        Match.mmd.yourTeam = t1;

        Match.mmd.opponentTeam = t2;
        Match.mmd.yourTeam.preferredFieldArrangements = this.challenge.c_sender.strategy.field_arrangement.ToArray();
                Match.mmd.opponentTeam.preferredFieldArrangements =this.challenge.c_receiver.strategy.field_arrangement.ToArray();
                Match.mmd.matchMakingType = matchMakingType;
        Adscalls.instance.TDMultiplayer_Sender_Start(matchMakingType, challenge.c_config.no_of_overs+"", Match.mmd.yourTeam, this.challenge.c_config.challenge_fee);
         Adscalls.instance.TDFirst_Multiplayer_Sender_Start(matchMakingType, challenge.c_config.no_of_overs+"", Match.mmd.yourTeam, this.challenge.c_config.challenge_fee);
                       // "Live" is reported as "Online"; "Leaderboard" and "Bot" are reported
                       // unchanged.
                       Adscalls.instance.Multiplayer_Match_Making("Matched", matchMakingType=="Live"?"Online":matchMakingType);
                        ScreenManager.sm.LoadGameScene("GameSceneG");
    }

    /// <summary>
    /// Fills in the local side before an opponent exists, leaving the opponent fields blank and
    /// showing the particle effect.
    /// </summary>
    void setUIChallengeDataAtStart(MpChallengeConfig config)
    {
        myName.text = NkSessionMgr.mgr.profile.team_name + "";
        myBet.text = LoadGameMenu.betAmount_ + "";
        oppName.text = string.Empty;
        oppBet.text = string.Empty;
        totalAmount.text = config.winner_reward + "";
        poolAmountGO.SetActive(false);
        particlEffect.SetActive(true);
    }

    /// <summary>
    /// Fewer than 30 entries falls back to a bot. Otherwise a random index from 2 to Count-3 is
    /// picked, since Range's integer upper bound is exclusive. If that entry is the local user, the
    /// next one is used, which is still in range. With 30 players the index is 2..27; landing on
    /// your own entry at 27 picks entry 28. A fetch error calls failedToFetch.
    /// </summary>
    public void getMatchMakingOpponentFromLB(UnityAction<LBPlayer> success, UnityAction fallbackToBot, UnityAction failedToFetch)
    {
        DataStorage.fetchUserCentredLeaderboard(NkSessionMgr.mgr._client, "weekly_based_leaderboard", NkSessionMgr.mgr.userId, lb =>
        {
            List<LBPlayer> ps = lb.LbPlayers;
            if (lb.LbPlayers.Count < 30)
            {
                Debug.Log("lb.LbPlayers.Count < 30");
                fallbackToBot();
            }
            else
            {
                int index1 = UnityEngine.Random.Range(2, ps.Count - 2);
                LBPlayer t = ps[index1];

                if (t.owner_id == NkSessionMgr.mgr.userId)
                    t = ps[++index1];

                success(t);
            }
        }, errr => failedToFetch());
    }

    public void next()
    {
    }
    /// <summary>
    /// Only sets the flag; BeginSearch reacts at its next check.
    /// </summary>
    public void back()
    {
        tryToCancel = true;
    }

    /// <summary>
    /// Whole seconds left on the on-screen countdown; set in show() from the full wait.
    /// </summary>
    int UITimer;
    Coroutine timerRoutine;
    /// <summary>
    /// Counts down before displaying, so a 29-second total first shows "TIME LEFT: 28". It only
    /// updates the text and never ends the search.
    /// </summary>
    IEnumerator showTimer()
    {
        while (UITimer > 0)
        {
            UITimer--;
            timeLeft.text = "TIME LEFT: " + UITimer;
            yield return new WaitForSeconds(1);
        }

        if (timerRoutine != null)
        {
            StopCoroutine(timerRoutine);
            timerRoutine = null;
        }
    }
}
