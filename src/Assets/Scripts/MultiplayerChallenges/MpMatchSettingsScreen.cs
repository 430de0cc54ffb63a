/*
 * Runs the multiplayer match settings screen, where the player picks an over count and an entry
 * fee before matchmaking. show clears any held config and calls generateView, which requests the
 * challenge config over RPC. When that arrives, setData builds one button per allowed over count
 * and one per fee, then preselects the first of each. The choices are written into LoadGameMenu's
 * static fields, and the wallet is refreshed so nextButton can compare the balance with the chosen
 * fee. nextButton runs its guards in order and uses the fetching flag and a timestamp to drop
 * repeat taps, then opens the matchmaking screen, first checking the outbox count when the
 * limited-outbox flag is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using Nakama;
using ReliableNetcode;
using System.Linq;
using UnityEngine.Events;
using Doozy.Engine.Nody;
using JsonFx.Json;

public class MpMatchSettingsScreen : MonoBehaviour
{

    public HorizontalButtonsLayout overLayout, betLayout;
    public static MpMatchSettingsScreen instance;
    public MpChallengeConfig challengeConfig;

    private bool isChallengeConfigRecived;
    private bool fetching;
    private float fetchedCallAtTime;

    bool LIMITED_OUTBOX_ENABLED;
    private void Awake()
    {   
        instance = this;
    }
    public void show()
    {
        challengeConfig = null; //so that it do not find cached config
        gameObject.SetActive(true);
        generateView();
        // Clears the repeat-tap guard so a fresh visit can start matchmaking at once, even if an
        // earlier outbox request never finished.
        fetching = false;
    }
    public void hide()
    {
        gameObject.SetActive(false);
        fetching = false;
    }
    public void generateView()
    {
        // Only a non-null config replaces the field and fills the view. On a null config or an RPC
        // error the button rows are left as they were, and challengeConfig stays null because show
        // cleared it, so nextButton returns early.
        GameRPCs.instance.RPC_GetChallengeConfig(NkSessionMgr.mgr._client, (MpChallengeConfig config) =>
        {
            if(config != null)
            {
                challengeConfig = config;
                setData();
            }

        }, delegate(Nakama.INError error) {
            Debug.Log("ERROR generateView RPC_GetChallengeConfig");
        });
    }
    private void setData()
    {
        Match.mmd.gameMode = GameMode.multiplayer;
        LoadGameMenu.gameMode_ = Match.mmd.gameMode.defaultModeIndex;

        // The default mode index is stored on LoadGameMenu first and then used to pick the mode
        // out of allowedModes.
        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[LoadGameMenu.gameMode_];
        LoadGameMenu.instance.overLimitOfBowler = Match.mmd.gameMode.maxOversPerBowler[Match.mmd.gameMode.defaultOverIndex];

        //OvergLayout
        Match.mmd.gameMode.allowedOvers = challengeConfig.allowed_overs.ToArray();
        // setLayout is given the number of allowed overs and the handler, which later receives the
        // index of the tapped button. The loop below labels each child with the over value at the
        // same index.
        overLayout.setLayout(Match.mmd.gameMode.allowedOvers.Length, selectOversFunction);
        for (int i = 0; i < overLayout.childCount; i++)
        {
            overLayout.setText(i, Match.mmd.gameMode.allowedOvers[i].ToString());
        }
        // The first over and fee are also written directly further down, so the stored values
        // match the preselected buttons whatever ButtonClick does.
        overLayout.ButtonClick(0);

        //BetLayout
        betLayout.setLayout(challengeConfig.challenge_fee.Count, selectBetFunction);
        for (int i = 0; i < betLayout.childCount; i++)
        {
            betLayout.setText(i, challengeConfig.challenge_fee[i].ToString());
        }
        betLayout.ButtonClick(0);
        // The fee list is read with index 0 here, so the config must carry at least one fee.
        LoadGameMenu.betAmount_ = challengeConfig.challenge_fee[0];

        LoadGameMenu.overNo_ = Match.mmd.gameMode.allowedOvers[0];
        // This replaces the bowler limit taken from defaultOverIndex above with the entry for the
        // first allowed over, keeping it paired with overNo_.
        LoadGameMenu.instance.overLimitOfBowler = Match.mmd.gameMode.maxOversPerBowler[0];

        // Starts a wallet fetch. nextButton reads its result and refuses to continue while it is
        // missing.
        MPWallet.instance.fetchMPWallet();
    }

    void selectOversFunction(int index)
    {


        // allowedOvers and maxOversPerBowler are indexed in parallel, so a button index selects
        // both the over count and its bowler limit.
        LoadGameMenu.overNo_ = Match.mmd.gameMode.allowedOvers[index];
        LoadGameMenu.instance.overLimitOfBowler = Match.mmd.gameMode.maxOversPerBowler[index];
    }

    void selectDifficultyFunction(int index)
    {

    }

    void selectBetFunction(int index)
    {

        // The index maps straight onto the fee list held in the config, so the config must still
        // be set when a fee button is tapped.
        LoadGameMenu.betAmount_ = challengeConfig.challenge_fee[index];
    }


    public void backButton()
    {
        // Reports leaving the settings screen to analytics, with the current over and fee choices
        // as strings.
        Adscalls.instance.Multiplayer_Game_Settings("Exit_settings", LoadGameMenu.overNo_.ToString(),LoadGameMenu.betAmount_.ToString());

        hide();
    }

    /// <summary>
    /// The guards run in order: wallet data present, balance at least the chosen fee, config
    /// loaded, then the repeat-tap window. Only after all of them pass is the fetching flag set.
    /// </summary>
    public void nextButton()
    {
        //check for wallet error
        if(MPWallet.instance == null || MPWallet.instance._fetchMPWallet == null)
        {
            ModalPanel.Instance().Alert("Unable to fetch your coins try again",()=>{},"OKAY");
            return;
        }
        if (MPWallet.instance._fetchMPWallet.walletAmount < LoadGameMenu.betAmount_)
        {
            ModalPanel.Instance().Alert("Sorry, you don't have sufficient coins to place bet in multiplayer challenge", () => { }, "OKAY");
            return;
        }
        if (challengeConfig == null)
        {
            Debug.Log("challengeConfig is null");
            return;
        }
        //*****************************PREVENT MULTIPLE CALLS*****************////////////////
        if(fetching)
        {
            // A tap within 5 seconds of the last accepted one is ignored while a request is in
            // flight. For example, a tap 3 s later returns, while a tap 6 s later goes through
            // even if the first request never answered.
            if(Time.realtimeSinceStartup - fetchedCallAtTime < 5)
                return;
        }
        fetching = true;
        fetchedCallAtTime = Time.realtimeSinceStartup;

        //*************Check limited outbox is enabled**********
        if (!LIMITED_OUTBOX_ENABLED)
        {
            // No async call happens on this path, so the guard is cleared at once before the
            // matchmaking screen opens.
            fetching = false;
            InstantiateMpMatchMakingScreen.instance.InstantiatePrefab().show(challengeConfig);
            // Records the open screen so MpModeScreen's back-key handling sends Escape to the
            // matchmaking screen.
            MpModeScreen.instance.currentScreen = screenName.M_MAKING;
        }
        else
        {
            Debug.Log("calledggggg");
            DataStorage.fetchOutboxChallengeIds(
                NkSessionMgr.mgr._client,NkSessionMgr.mgr.userId,
                (List<string> challengIds)=>{
                    fetching = false;
                    // Outbox ids come back from storage, and 20 or more blocks a new challenge.
                    // The analytics event and the screen change happen only below this check.
                    if (challengIds.Count >= 20)
                    {
                        ModalPanel.Instance().Alert("Too many challenges in Outbox. \n Wait for challenges to end",()=>{},"OKAY");
                        return;
                    }

                    Adscalls.instance.Multiplayer_Game_Settings("Match_making", LoadGameMenu.overNo_.ToString(), LoadGameMenu.betAmount_.ToString());

                    InstantiateMpMatchMakingScreen.instance.InstantiatePrefab().show(challengeConfig);
                    MpModeScreen.instance.currentScreen = screenName.M_MAKING;
                },
                (error)=>{
                    Debug.Log("some error occured while fetching outbox challenges");
                    // Clears the guard on failure so the next tap is not held for the 5-second
                    // window. No message is shown.
                    fetching = false;
                }
            );
        }
    }
}
