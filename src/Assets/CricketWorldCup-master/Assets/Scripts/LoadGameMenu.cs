/*
 * Drives the main menu scene. One screen animator is shown at a time. Buttons lead to quick, T20,
 * one-day, test, live-event, tournament and multiplayer setups, and the chosen teams, overs,
 * difficulty and mode are written into Match.mmd before the game scene loads. Start copies remote
 * config into the GameMode presets, decides whether to show an update or tutorial prompt, and
 * restores the saved country indices from PlayerPrefs. It also starts delayed coroutines for the
 * campaign timer, daily bonus, HUD and mailbox badge. Static fields such as yourTeamIndex,
 * overNo_, diffMode_ and gameMode_ are shared state: the selection screens change them and
 * loadToMainGame reads them. Update maps the Escape key to a back action for whichever screen is
 * current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SydaTec;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Awake stores this component in the static instance field, so other scripts (team selection,
/// tournament, live events) can call back into it.
/// </summary>
public class LoadGameMenu : MonoBehaviour
{
    /// <summary>
    /// Mirrors whether AudioListener.volume is 1. SoundOn and Soundff only act when this flag and
    /// the volume agree.
    /// </summary>
    private bool sound;
    /// <summary>
    /// This flag and buyInventoryScreen are kept opposite: Start sets inventory true, and
    /// loadBuyCoinsScreen and loadBuyInventoryScreen swap them together with their GameObjects.
    /// </summary>
    private bool buyCoinScreen;
    private bool buyInventoryScreen;
    /// <summary>
    /// Shared index into the current mode's allowedOvers, maxOversPerBowler, bowlingSequenceArray
    /// and followOnRuns arrays. loadGameSetting resets it to defaultOverIndex and loadOverNxt wraps
    /// it back to 0.
    /// </summary>
    private int oversi;
    private int diffmodei;
    private int matchtypei;
    string mystring = "2018-04-05 00:00:00";
    /// <summary>
    /// Both dates are parsed from the first monthly campaign entry in leaderBoardTimer. endDate is
    /// the target that everyUpdate counts down to.
    /// </summary>
    DateTime startDate = new DateTime();
    DateTime endDate = new DateTime();
    private static float secondsToDegrees;


    //selected team variables for manual selection for all game modes
    public static int yourTeamIndex;
    /// <summary>
    /// Saved under "OpponentCountry" by loadToMainGame and read back first by setOpponetCountry, so
    /// the last opponent is restored on the next visit.
    /// </summary>
    public static int opponentTeamIndex;

    // Game world settings variables that will be set from Team selection screen for all game modes


    public static int overNo_;
    /// <summary>
    /// Number of overs copied into Match.mmd.noOfOvers by loadToMainGame. loadGameSetting forces it
    /// to 1 while any tutorial flag is set, and Start leaves it at 0 until a setting screen picks a
    /// value.
    /// </summary>
    public static int diffMode_;
    /// <summary>
    /// Index into diffModes, so it must stay within 0..2. loadDiffNxt wraps it, and loadToMainGame
    /// turns it into the difficulty string.
    /// </summary>
    public static int gameMode_;
    /// <summary>
    /// Index into Match.mmd.gameMode.allowedModes. Test mode pins it to 0, and loadGameModeNxt
    /// cycles it through the allowed modes.
    /// </summary>
    public static int betAmount_;

    /// <summary>
    /// Taken from maxOversPerBowler at the same oversi as the over count, so the two values always
    /// come from one row of the preset.
    /// </summary>
    public int overLimitOfBowler;


    /// <summary>
    /// Replaced in Start by EASY, MEDIUM and HARD, whatever the inspector held. loadToMainGame
    /// indexes it with diffMode_.
    /// </summary>
    public string[] diffModes;
    public string[] gameModes;
    /// <summary>
    /// Fallback country index used by Start when PlayerPrefs has no "CurrentCountry" entry yet.
    /// </summary>
    public static int conPos;
    /// <summary>
    /// Country index read from PlayerPrefs in Start. setDefaultIndexesAndFlags derives the opponent
    /// from this field.
    /// </summary>
    private int countryIndex;




    /// <summary>
    /// Start passes it both team indices, and Update ticks it every frame after handling Escape.
    /// </summary>
    public MenuAnimation ma;

    [Header("Texts")]
    public Text loadingMessageText;

    [Header("Animators")]
    public Animator mainmenuAnim;
    public Animator teamSelectionAnim;
    public Animator gameSettingAnim;
    public Animator storeScreenAnim;
    public Animator StoreInScreens;
    public Animator settingScreenAnim;
    public Animator liveModeScreen;
    public Animator tournamentModeScreen;
    /// <summary>
    /// The single screen whose GameObject is active. showScreen deactivates it before activating
    /// the next one, and Update compares against it to pick the Escape action.
    /// </summary>
    public Animator currentlyVisible;
    public Animator modeSelectionAnim;
    public Animator helpScreenAnim;
    public Animator splLiveModeScreen;
    public Animator mpDashBoardScreen;
    public Animator mpModeScreen;

    [Header("GameObjects")]
    public GameObject gameSettingScreenGO;
    public GameObject liveModeButtonGo;
    public GameObject myanimator;
    public GameObject yourConFlag;
    public GameObject oppoConFlag;
    public GameObject overStaticText;
    public GameObject bgSound;
    public GameObject btnSound;

    //Back Buttons
    public GameObject backButtonInTeamSelection;
    public GameObject backButtonInGameSettings;
    public GameObject FTUECircleInGameSettings;
    public GameObject FTUEmessageInGameSettings;
    public GameObject FTUEmessageInTeamSelection;
    public GameObject bee7FloatAds;
    public GameObject FTUEsplashGO;


    public GameObject storeScreen;
    public GameObject buyCoinScreenGo;
    public GameObject buyInventoryScreenGo;
    public GameObject splLiveModeButtonGo;
    public GameObject EventDataScreen;
    public GameObject NoDataFoundScreen;
    public GameObject offerWallGO;
    public Sprite[] splashImages;
    public Image splashImage;
    public GameObject timerGO;





    /// <summary>
    /// Set in Awake. Any caller that runs before this scene's Awake would see the previous value.
    /// </summary>
    public static LoadGameMenu instance;

    /// <summary>
    /// String form of currentlyVisible, refreshed at the end of every showScreen call.
    /// </summary>
    public string currentScreen;

    /// <summary>
    /// Swapped among allTeams, odiModeTeams, testModeTeams and liveMatchTeams by the mode loaders.
    /// Every team index field points into whatever array is current, so after a swap the indices
    /// may be out of range; the test loader wraps them for that reason.
    /// </summary>
    public Team[] teamDataArray;
    /// <summary>
    /// Two-slot array that the Team-based loadLiveEventMode fills and then installs as
    /// teamDataArray, so the live teams sit at indices 0 and 1.
    /// </summary>
    public Team[] liveMatchTeams;
    private int splashImageIndex;


    //timer references
    public TimerUI timer_UI;

    public Text giftDetails;
    public Image monthlyGfitImage;
    public Sprite playAndWin;

    /// <summary>
    /// showScreen regenerates the team selection view only when this differs from modeClicked. For
    /// example, backing out of a quick match sets "QuickMatch" here; pressing quick match again
    /// also sets modeClicked to "QuickMatch", so the old view is reused. Pressing T20 sets "T20"
    /// and forces a rebuild.
    /// </summary>
    public string backFromScreen;
    /// <summary>
    /// Set by each mode loader before team selection opens, and compared with backFromScreen in
    /// showScreen.
    /// </summary>
    public string modeClicked;
    int returnCounter = 0;
    /// <summary>
    /// showScreen only regenerates the team selection view while this is true. The mode loaders set
    /// it, and BacktoModeScreen and backToTeamSel clear it.
    /// </summary>
    public bool teamSelectionLoadedFromMenu;
    public bool isLiveMatchPlayBtnClick = false;
    /// <summary>
    /// Stops loadToMainGame from starting the analytics events and the scene load twice. It is
    /// cleared in Awake and Start and set just before the scene load.
    /// </summary>
    private bool runOnlyOnce;
    /// <summary>
    /// Set by both loadLiveEventMode overloads. It routes loadGameSetting and BacktoModeScreen into
    /// their live-event branches until BacktoModeScreen clears it.
    /// </summary>
    public bool isLiveModeBtnClick;
    /// <summary>
    /// Live-event indices into allTeams, set by the index-based loadLiveEventMode. The Team-based
    /// overload sets them to 0 and 1.
    /// </summary>
    private int yourTeamIndexLiveMode;
    private int opponentTeamIndexLiveMode;
    private int eventIndex;
    /// <summary>
    /// Set by loadSplLiveEventMode. While true, loadGameSetting uses the special live indices and
    /// BacktoModeScreen returns to the special live screen.
    /// </summary>
    private bool isSplLiveModeBtnClick;
    private int yourTeamIndexSplLiveMode;
    private int opponentTeamIndexSplLiveMode;
    private int eventIndex1;


    /// <summary>
    /// Awake runs before Start. Publishing the instance, loading the team list and hiding the
    /// secondary screens here means Start's showScreen begins with only the main menu visible.
    /// </summary>
    public void Awake()
    {

        // Starts the runtime agent's event refresh before any other scene setup.
        GreedyGame.Runtime.GreedyGameAgent.Instance.startEventRefresh();

        // Logs the quick-mode preset serialised to JSON. Start later overwrites this preset from
        // remote config.
        Debug.Log("Load Game Menu Quick " + Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(GameMode.quick));

        // Random.Range with ints excludes the upper bound, so the result is in 0..Length-1.
        // splashImages needs at least one sprite for the next lines to index it.
        splashImageIndex = UnityEngine.Random.Range(0, splashImages.Length); 
        // Stored on ScreenManager so that skipToGameWorld2 shows the same splash picture without
        // picking a new one.
        ScreenManager.splashImageIndex = splashImageIndex;
        splashImage.sprite = splashImages[ScreenManager.splashImageIndex];

        teamDataArray = AllTeamData.atd.allTeams;
        instance = this;



        // Each secondary screen starts hidden. showScreen later activates exactly the one asked
        // for.
        teamSelectionAnim.gameObject.SetActive(false);
        gameSettingAnim.gameObject.SetActive(false);
        storeScreenAnim.gameObject.SetActive(false);
        liveModeScreen.gameObject.SetActive(false);
        tournamentModeScreen.gameObject.SetActive(false);
        runOnlyOnce = false;

        liveMatchTeams = new Team[2];

    }
    /// <summary>
    /// Opens the multiplayer store only when there is a session, a wallet instance and a network
    /// connection. If any is missing, the press has no visible effect.
    /// </summary>
    public void mpStoreButtonPressed()
    {

        if (NkSessionMgr.mgr._session != null && MPWallet.instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {

            InstantiateMpStore.instance.InstantiatePrefab();

        }

    }



    /// <summary>
    /// Tutorial fast path: quick mode, 1 over, bowler limit 1, difficulty 0 (EASY), gameMode_ 1,
    /// and teams 1 and 3 of the current team list, saved to PlayerPrefs before loadToMainGame runs.
    /// oversi is not set here, so loadToMainGame uses the value Start left (0).
    /// </summary>
    IEnumerator skipToGameWorld()
    {
        // When started from Start, the code before this yield runs at once and Start continues
        // afterwards, resetting overNo_ to 0 and gameMode_ to 1. Waiting one frame makes the fixed
        // values below land after Start's resets.
        yield return null;
        Match.mmd.gameMode = GameMode.quick;

        overNo_ = 1;
        overLimitOfBowler = 1;
        diffMode_ = 0;

        // loadToMainGame reads allowedModes[1] from this, but while a tutorial flag is set it
        // overrides the mode with FULLGAME anyway.
        gameMode_ = 1;

        yourTeamIndex = 1;
        opponentTeamIndex = 3;
        Match.mmd.yourTeam = teamDataArray[yourTeamIndex];
        Match.mmd.opponentTeam = teamDataArray[opponentTeamIndex];
        // Saving both indices means the next Start and setOpponetCountry restore this pairing.
        PlayerPrefs.SetInt("CurrentCountry", yourTeamIndex);
        PlayerPrefs.SetInt("OpponentCountry", opponentTeamIndex);
        
        loadToMainGame();

    }

    /// <summary>
    /// Synchronous variant that repeats Awake's splash and screen setup. It then applies the same
    /// fixed tutorial settings and calls loadToMainGame without waiting a frame.
    /// </summary>
    public void skipToGameWorld2()
    {
        splashImage.sprite = splashImages[ScreenManager.splashImageIndex];
        teamDataArray = AllTeamData.atd.allTeams;

        teamSelectionAnim.gameObject.SetActive(false);
        gameSettingAnim.gameObject.SetActive(false);
        storeScreenAnim.gameObject.SetActive(false);
        liveModeScreen.gameObject.SetActive(false);
        tournamentModeScreen.gameObject.SetActive(false);
        Match.mmd.gameMode = GameMode.quick;

        overNo_ = 1;
        overLimitOfBowler = 1;
        diffMode_ = 0;

        gameMode_ = 1;

        yourTeamIndex = 1;
        opponentTeamIndex = 3;
        Match.mmd.yourTeam = teamDataArray[yourTeamIndex];
        Match.mmd.opponentTeam = teamDataArray[opponentTeamIndex];
        PlayerPrefs.SetInt("CurrentCountry", yourTeamIndex);
        PlayerPrefs.SetInt("OpponentCountry", opponentTeamIndex);
        loadToMainGame();
    }

    /// <summary>
    /// Callback registered with ServerTime by leaderBoardTimer. It measures the gap between endDate
    /// and the device's local clock. Once that gap is zero or negative the UI is no longer
    /// refreshed, so the last shown value stays.
    /// </summary>
    public void everyUpdate()
    {
        TimeSpan remainingTime = endDate - DateTime.Now;

        if (remainingTime.Ticks > 0)
        {
            timer_UI.refreshBreakTimeUI(remainingTime);
        }

    }

    /// <summary>
    /// Starts the download as a coroutine so the menu is not blocked while the gift image loads.
    /// </summary>
    void setGiftImage(string url)
    {
        StartCoroutine(fetchImage(url));
    }

    /// <summary>
    /// Downloads the image with WWW and turns it into a sprite with a bottom-left pivot. A texture
    /// 10 pixels wide or narrower is ignored and the current sprite stays. An exception while
    /// building the sprite falls back to playAndWin.
    /// </summary>
    IEnumerator fetchImage(string url)
    {

        WWW www = new WWW(url);
        yield return www;

        if (www.isDone && www.texture.width > 10)
        {
            try
            {
                monthlyGfitImage.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
            }
            catch (Exception e)
            {
                Debug.Log("can't apply the loaded sprite, caught exception --> " + e.Message);
                monthlyGfitImage.sprite = playAndWin;
            }

        }
    }

    IEnumerator testIngIEnum()
    {
        yield return new WaitForSeconds(2);
        NotificationMessage.nm.ComeAndShow("Hi There 1!!!!!", true);
        yield return new WaitForSeconds(5);
        NotificationMessage.nm.ComeAndShow("Hi There 2!!!!!", false);
        yield return new WaitForSeconds(6);
        NotificationMessage.nm.ComeAndShow("Hi There 3!!!!!", true);
        yield return new WaitForSeconds(2);
        NotificationMessage.nm.ComeAndShow("Hi There 4!!!!!", true);
        yield return new WaitForSeconds(4);
        NotificationMessage.nm.ComeAndShow("Hi There 5!!!!!", false);
        yield return new WaitForSeconds(1);
        NotificationMessage.nm.ComeAndShow("Hi There 6!!!!!", true);
        yield return new WaitForSeconds(1);
        NotificationMessage.nm.ComeAndShow("Hi There 7!!!!!", false);
        yield return new WaitForSeconds(3);
        NotificationMessage.nm.ComeAndShow("Hi There 8!!!!!", true);
    }

    /// <summary>
    /// Deserialises any available campaign response first, then waits 3 seconds before
    /// leaderBoardTimer reads dataConfig. That gives the parsed data time to be in place before it
    /// is used.
    /// </summary>
    IEnumerator showTimer()
    {
        if (NSDK.instance.isCampaignsAvailable())
        {
            NSDK.instance.deserialiseDataFormString(NSDK.instance.getCampaignsResponse());
        }
        yield return new WaitForSeconds(3);
        leaderBoardTimer();
    }

    /// <summary>
    /// Walks dataConfig and stops at the first entry whose frequency is "Monthly". That entry turns
    /// the timer on, sets both dates, fetches the gift image and registers everyUpdate. Each
    /// earlier non-monthly entry hides the timer and resets the sprite. With entries [Weekly,
    /// Monthly], the first pass hides the timer and the second shows it. If no entry is monthly,
    /// the timer stays hidden.
    /// </summary>
    void leaderBoardTimer()
    {
        if (NSDK.instance.isCampaignsAvailable())
        {

            Debug.Log("LoadGameMenu ::: isCampaignsAvailable() is Sucess");
            for (int i = 0; i < NSDK.instance.dataConfig.Length; i++)
            {
                if (NSDK.instance.dataConfig[i].frequency == "Monthly")
                {
                    if (!timerGO.activeSelf)
                    {
                        timerGO.SetActive(true);
                    }

                    Debug.Log("LoadGameMenu ::: isCampaignsAvailable() is Sucess for Monthly and timerGO will be active");
                    string validFrom = NSDK.instance.dataConfig[i].validfrom;
                    string validTo = NSDK.instance.dataConfig[i].validto;

                    // InvariantCulture makes parsing independent of the device locale.
                    // DateTime.Parse throws FormatException if the server string is not a
                    // recognisable date.
                    startDate = DateTime.Parse(validFrom, System.Globalization.CultureInfo.InvariantCulture);
                    endDate = DateTime.Parse(validTo, System.Globalization.CultureInfo.InvariantCulture);

                    setGiftImage(NSDK.instance.dataConfig[i].giftimage);

                    // Registration happens once per call because of the break that follows. Every
                    // later call that finds a monthly entry registers the callback again.
                    ServerTime.instance.registerForUpdate(everyUpdate);
                    break;
                }
                else
                {
                    timerGO.SetActive(false);
                    monthlyGfitImage.sprite = playAndWin;
                }
            }
        }
        else
        {
            // disabling timer
            timerGO.SetActive(false);
            monthlyGfitImage.sprite = playAndWin;
        }
    }

    /// <summary>
    /// The order matters. Remote presets are copied into GameMode before any mode loader can read
    /// them, the update or tutorial prompt is decided next, and only then are the saved countries,
    /// audio and main menu set up. The delayed coroutines are started last.
    /// </summary>
    private void Start()
    {
        // Started first so its 3-second delay runs while the rest of Start sets up the menu.
        StartCoroutine(showTimer());
        // When the menu is reached from the game scene, the loading message index restarts at the
        // first message and the flag is cleared so it is handled only once.
        if (LoadingScreenMessage.calledFromGamescene)
        {
            LoadingScreenMessage.index = 0;
            LoadingScreenMessage.calledFromGamescene = false;
        }

        // The GameMode statics are replaced by remote config objects. Later assignments such as
        // Match.mmd.gameMode = GameMode.quick then pick up these configured presets.
        GameMode.quick = MlAppConfig.config.quick;
        GameMode.tournamentBlitz = MlAppConfig.config.tournamentBlitz;
        GameMode.testMatch = MlAppConfig.config.testMatch;
        GameMode.t20 = MlAppConfig.config.t20;
        GameMode.oneDay = MlAppConfig.config.oneDay;

        // Gives the tournament manager the full tournament list. TournamentModeButton later sizes
        // its scroll view from this array's length.
        TournamentManager.instance.allTournamentsConfig = MlAppConfig.config.allTournamentsConfig;
        // The update prompt is shown at most once per ScreenManager.sm flag. When it is shown, the
        // tutorial checks in the else branch are skipped for this visit.
        if ((MlAppConfig.config.forceUpdate || MlAppConfig.config.optionalUpdate) && !ScreenManager.sm.hasShwonUpdatePopUp)
        {
            ScreenManager.sm.hasShwonUpdatePopUp = true;
            // If both flags are set, the optional branch wins: a Choice with UPDATE and SKIP. A
            // forced update uses an Alert whose only button opens the store page.
            if (MlAppConfig.config.optionalUpdate)
            {
                ModalPanel.Instance().Choice(MlAppConfig.config.updateMsg, () =>            
               {
                   Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cricketgame");
               }, () =>
               {
                   ModalPanel.Instance().ClosePanel();
               }, "UPDATE", "SKIP");
            }
            else
            {
                if (MlAppConfig.config.forceUpdate)
                {
                    ModalPanel.Instance().Alert(false, MlAppConfig.config.updateMsg, () =>           
                    {
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cricketgame");
                    }, "UPDATE");
                }
            }
        }
        else
        {
            // With a tutorial pending, directTutorial jumps straight into the match behind the
            // splash. forceTutorial shows a start-only alert, and optionalTutorial offers START or
            // SKIP. With none of these, only IsFTUE is cleared.
            if (Prefences.p.IsFTUE ||
                Prefences.p.IsBattingTutorial ||
                Prefences.p.IsBowlingTutorial)
            {
                if (MlAppConfig.config.directTutorial)
                {
                    FTUEsplashGO.SetActive(true);
                    // skipToGameWorld is a coroutine, so it must go through StartCoroutine. The
                    // fixed tutorial settings are applied on the next frame.
                    StartCoroutine(skipToGameWorld());
                }
                else
                {
                    if (MlAppConfig.config.forceTutorial)
                    {
                        ModalPanel.Instance().Alert(false, MlAppConfig.config.tutorialMsg, () =>    
                        {
                            StartCoroutine(skipToGameWorld());
                            eventTutorialPopUpEvent("Player_Selected_Tutorial");
                        }, "START");
                    }
                    else
                    {
                        if (MlAppConfig.config.optionalTutorial)
                        {
                            ModalPanel.Instance().Choice(MlAppConfig.config.tutorialMsg,        
                            () =>
                            {
                                StartCoroutine(skipToGameWorld());
                                eventTutorialPopUpEvent("Player_Selected_Tutorial");
                            },
                          () =>
                          {
                              // Skipping clears only IsFTUE. The batting and bowling tutorial
                              // flags keep their values.
                              Prefences.p.IsFTUE = false;
                              ModalPanel.Instance().ClosePanel();
                              eventTutorialPopUpEvent("Player_Rejected_Tutorial");
                              InstantiateMpLaunchWelcomeScreen.instance.InstantiatePrefab();
                          }
                          , "START", "SKIP");
                        }
                        else
                        {
                            Prefences.p.IsFTUE = false;
                            FTUEsplashGO.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                FTUEsplashGO.SetActive(false);
            }
        }

        // Cleared again here, so a menu that is reloaded can start a match even if the flag was
        // set earlier.
        runOnlyOnce = false;

        if (SwitchKill.IsNcAdsAvailable)
        {
            NeocortexData.Neocortex.onMainMenuG(NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
        }

        // Asks the session manager to refund any draft challenge money for the sender as soon as
        // the menu opens.
        NkSessionMgr.mgr.checkAndRefundDraftChallengeMoneyForSender();

        
        PlayerGOholder.pp.resetPlayerPositions();

        // conPos is only the default. Once a match has started, the saved "CurrentCountry" wins.
        countryIndex = PlayerPrefs.GetInt("CurrentCountry", conPos);
        yourTeamIndex = countryIndex;
        // setOpponetCountry prefers the saved opponent and otherwise uses the arch rival of this
        // country.
        setOpponetCountry(countryIndex);

        // Store sub-screens start on inventory, keeping the two flags opposite as the toggle
        // methods expect.
        buyInventoryScreen = true;
        buyCoinScreen = false;
        buyInventoryScreenGo.SetActive(true);
        buyCoinScreenGo.SetActive(false);

        oversi = 0;
        diffmodei = 0;
        matchtypei = 0;

        // Difficulty names are indexed by diffMode_ 0..2, which is the range loadDiffNxt cycles
        // through.
        diffModes = new string[] { "EASY", "MEDIUM", "HARD" };
        gameModes = new string[] { "BATTING", "FULL MATCH" };
        secondsToDegrees = 108.00001f;
        gameMode_ = 1;

        overNo_ = 0;



        // The crowd music plays in both branches. With volume 0 it is silent but running, so
        // turning sound on later through AudioListener.volume makes it audible without restarting
        // it.
        if (Prefences.p.IsSoundActive())
        {
            AudioListener.volume = 1;
            SfxPlayer.sp.playMusic(SplashAudio.sa.crowdSound);
        }

        else
        {
            AudioListener.volume = 0;
            SfxPlayer.sp.playMusic(SplashAudio.sa.crowdSound);
        }

        // The volume was just set from the preference, so sound ends up true exactly when the
        // preference is on. These blocks restart the crowd music only in that case.
        if (AudioListener.volume == 1)
        {
            sound = true;

            if (Prefences.p.IsSoundActive())
                SfxPlayer.sp.playMusic(SplashAudio.sa.crowdSound);
        }

        if (AudioListener.volume == 0)
        {
            sound = false;

            if (Prefences.p.IsSoundActive())
                SfxPlayer.sp.playMusic(SplashAudio.sa.crowdSound);
        }

        // currentlyVisible may still be null here. showScreen handles that through its null check
        // and then shows only the main menu.
        showScreen(mainmenuAnim);
        setDefaultIndexesAndFlags(countryIndex);
        ma.menuAnimationInit(yourTeamIndex, opponentTeamIndex);

        // Loading messages rotate only while a tutorial flag is set, which covers the splash shown
        // during the direct tutorial jump.
        if (Prefences.p.IsFTUE ||
            Prefences.p.IsBattingTutorial ||
            Prefences.p.IsBowlingTutorial)
            StartCoroutine(loadingScreenMessage());
        bee7FloatAds.SetActive(false);

        // After a live-event match, the flag is consumed so the return is handled once, and the
        // live mode entry is invoked.
        if (LiveSeriesData.instance.isUserPlayingLiveEventMode)
        {
            LiveSeriesData.instance.isUserPlayingLiveEventMode = false;
            LiveModeButton();
        }
        // Refreshes the earliest live match each time the menu starts, whether or not the player
        // came back from a live event.
        LiveButtonData.instance.showEarliestMatch();

        // After a special live match, the flag is consumed and the special live screen replaces
        // the main menu shown above.
        if (SplLiveSeriesData.instance.isUserPlayingSplLiveMode)
        {
            SplLiveSeriesData.instance.isUserPlayingSplLiveMode = false;
            showScreen(splLiveModeScreen);
        }

        SaveMode.instance.isUserPlayingSaveMode = false;

        // Set in the game scene when the player chose to return to tournaments.
        // TournamentModeButton clears it and skips the click sound for this automatic entry.
        if (TournamentManager.instance.isMenuBtnClickedGS)
        {
            TournamentModeButton();
        }
        // First-time event pattern: a PlayerPrefs key defaults to 1, the "first" event is sent and
        // the key is set to 0. The general event is sent on every visit. The same pattern is used
        // for each analytics entry below.
        if (!Prefences.p.IsFTUE)
        {
            if (PlayerPrefs.GetInt("TDHomeScreenLoaded", 1) == 1)
            {
                Adscalls.instance.TDFirstHomescreen("HomeScreenLoaded");
                PlayerPrefs.SetInt("TDHomeScreenLoaded", 0);
            }

            Adscalls.instance.TDHomescreen("HomeScreenLoaded");
        }



        // The mailbox and badge are opened only when the player returns from a multiplayer match.
        // The return flag is then cleared so the next menu load skips this.
        if (ReturningFromGameScene.instance.mpIsReturningFromGameScene && Match.mmd.isMultiplayerMatch)
        {
            showMPMailBox();
            setMailBoxCount();
            ReturningFromGameScene.instance.mpIsReturningFromGameScene = false;
        }
        // Each of these runs after its own delay: daily bonus 0.5 s, mailbox badge 1 s, user HUD 4
        // s.
        fetchMpDailyBonus();

        StartCoroutine(setUserHud());

        StartCoroutine(getMailBoxCount());

        // A team logo that is set and is not "logo-white" means a team has been picked, so the
        // multiplayer first-run guide is marked done.
        if (!string.IsNullOrEmpty(NkSessionMgr.mgr.profile.team_logo) && NkSessionMgr.mgr.profile.team_logo != "logo-white")
        {
            MpMainMenuFTUE.instance.IsFTUE = false;
        }

        if (!Prefences.p.IsFTUE)
        {
            InstantiateMpLaunchWelcomeScreen.instance.InstantiatePrefab();

        }


        // The offer wall button is visible only while an offer is available when the menu starts.
        // It is not rechecked later.
        if (SydaTec.NAZARASDK.Offerwall.isOfferAvailable())
        {
            offerWallGO.SetActive(true);
        }
        else
        {
            offerWallGO.SetActive(false);
        }


    }

    /// <summary>
    /// Wraps the coroutine so it can be started with a plain call.
    /// </summary>
    void fetchMpDailyBonus()
    {
        StartCoroutine(fetchMpBonus());
    }

    /// <summary>
    /// Waits half a second, then fetches the daily bonus only if a session and a user id exist.
    /// Otherwise nothing happens.
    /// </summary>
    IEnumerator fetchMpBonus()
    {
        yield return new WaitForSeconds(0.5f);
        if (NkSessionMgr.mgr._session != null && !string.IsNullOrEmpty(NkSessionMgr.mgr.userId))
        {
            InstantiateMpDailyBonus.instance.fetchDailyBonus();
        }
    }

    /// <summary>
    /// Only the first tutorial decision ever made on this device is reported. The PlayerPrefs key
    /// is set to 0 after that.
    /// </summary>
    void eventTutorialPopUpEvent(string action)
    {
        if (PlayerPrefs.GetInt("eventTutorialPopUp", 1) == 1)
        {
            Adscalls.instance.TDFirst_HasPlayerSelected_Tutorial_OnMenu(action);
            PlayerPrefs.SetInt("eventTutorialPopUp", 0);
        }
    }

    /// <summary>
    /// Endless loop that shows one message every 2 seconds until the coroutine stops or the object
    /// is destroyed. An index past the end is clamped to the last message, so with 3 messages an
    /// index of 5 becomes 2 and the last message stays. loadingMsgs needs at least one entry.
    /// </summary>
    IEnumerator loadingScreenMessage()
    {

        while (true)
        {
            if (LoadingScreenMessage.index >= LoadingScreenMessage.loadingMsgs.Length)
            {
                LoadingScreenMessage.index = LoadingScreenMessage.loadingMsgs.Length - 1;
            }
            loadingMessageText.text = LoadingScreenMessage.loadingMsgs[LoadingScreenMessage.index];

            yield return new WaitForSeconds(2);

            LoadingScreenMessage.index++;
        }
    }

    /// <summary>
    /// Swaps the visible screen, then applies per-screen extras: ad placements, tutorial hints, and
    /// for team selection an optional view rebuild followed by adjustments to both scroll views.
    /// </summary>
    public void showScreen(Animator showAnim)
    {
        // Unity's null check also treats a destroyed animator as absent, so the first call, with
        // nothing visible yet, skips the hide.
        if (currentlyVisible)
        {
            currentlyVisible.gameObject.SetActive(false);
        }
        currentlyVisible = showAnim;
        currentlyVisible.gameObject.SetActive(true);



        if (showAnim == mainmenuAnim)
        {
            if (SwitchKill.IsNcAdsAvailable)
            {
                NeocortexData.Neocortex.onMainMenuG(NeocortexData.Neocortex.AdPlacement.AdPlacementTop);
            }
        }
        else if (showAnim == teamSelectionAnim)
        {
            if (SwitchKill.IsNcAdsAvailable)
            {
                NeocortexData.Neocortex.onCustomEventG("OnCustomTeamSelection", NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
            }
            if (Prefences.p.IsFTUE ||
                Prefences.p.IsBattingTutorial ||
                Prefences.p.IsBowlingTutorial)
            {
                FTUEmessageInTeamSelection.SetActive(true);
            }
            else
            {
                FTUEmessageInTeamSelection.SetActive(false);
            }


            // The view is rebuilt only when entering from a different mode than the one last
            // backed out of, and only if the entry came from the menu rather than from game
            // settings.
            if (modeClicked != backFromScreen)
            {
                if (teamSelectionLoadedFromMenu)
                {
                    TeamSelectionScreen.instance.generateView();
                }
            }
            // Both scroll views are adjusted on every entry to team selection, whether or not the
            // view was rebuilt.
            TeamSelectionScreen.instance.ssvYourTeam.tempAdjustments();
            TeamSelectionScreen.instance.ssvOpponentTeam.tempAdjustments();

        }
        else if (showAnim == settingScreenAnim)
        {
            if (SwitchKill.IsNcAdsAvailable)
            {
                NeocortexData.Neocortex.onCustomEventG("OnCustomSetting", NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
            }

        }
        else if (showAnim == gameSettingAnim)
        {

            if (SwitchKill.IsNcAdsAvailable)
            {
                NeocortexData.Neocortex.onCustomEventG("OnCustomModeSelection", NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
            }
            if (Prefences.p.IsFTUE ||
                Prefences.p.IsBattingTutorial ||
                Prefences.p.IsBowlingTutorial)
            {
                FTUEmessageInGameSettings.SetActive(true);
                FTUECircleInGameSettings.SetActive(true);
            }
            else
            {
                FTUEmessageInGameSettings.SetActive(false);
                FTUECircleInGameSettings.SetActive(false);
            }


        }
        else if (showAnim == storeScreenAnim)
        {
            if (SwitchKill.IsNcAdsAvailable)
            {
                NeocortexData.Neocortex.onCustomEventG("OnCustomStore", NeocortexData.Neocortex.AdPlacement.AdPlacementBottom);
            }

        }
        // Stored as a string for other code to read. Animator.ToString includes the GameObject
        // name.
        currentScreen = currentlyVisible.ToString();
    }


    /// <summary>
    /// The arch rival lookup is passed as the default, so it is evaluated even when a saved
    /// opponent exists. yourConIndex must therefore be a valid index into the current
    /// teamDataArray.
    /// </summary>
    public void setOpponetCountry(int yourConIndex)                   // yournConIndex should be the selected country country index/// same as country index after resetting
    {
        opponentTeamIndex = PlayerPrefs.GetInt("OpponentCountry",
                    teamDataArray[yourConIndex].archRival.indexPos);


    }

    /// <summary>
    /// Escape is ignored during the first-run tutorial. Otherwise the action depends on which
    /// screen is current and which overlay is open. The menu animation is ticked every frame
    /// whether or not Escape was pressed.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !Prefences.p.IsFTUE)
        {
            if (currentlyVisible == mainmenuAnim)
            {
                // Overlays are checked in priority order: exit panel, free coins, modal, then
                // leaderboard or mailbox, then the welcome screens. Only the first non-null
                // leaderboard or mailbox singleton is examined before falling back to the exit
                // prompt. The welcome screens are consulted only when both of those singletons are
                // null.
                if (OnExitClick.instance.ExitPanel.activeSelf)
                {
                    OnExitClick.instance.onNoClicked();
                }
                else if (FreeCoinsPanel.instance != null && FreeCoinsPanel.instance.gameObject.activeSelf)
                {
                    FreeCoinsPanel.instance.backBtn();
                }
                else if (ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                    ModalPanel.Instance().ClosePanel();
                }
                else if (MpLeaderBoardUI.instance != null)
                {
                    if (MpLeaderBoardUI.instance.gameObject.activeSelf)
                    {
                        MpLeaderBoardUI.instance.backButton();
                    }
                    else if (MPMailBoxScreen.instance != null)
                    {
                        if (MPMailBoxScreen.instance.gameObject.activeSelf)
                        {
                            MPMailBoxScreen.instance.hide();
                        }
                        else
                        {
                            OnExitClick.instance.OnExitClicked();
                        }
                    }
                    else
                    {
                        OnExitClick.instance.OnExitClicked();
                    }
                }
                else if (MPMailBoxScreen.instance != null)
                {
                    if (MPMailBoxScreen.instance.gameObject.activeSelf)
                    {
                        MPMailBoxScreen.instance.hide();
                    }
                    else if (MpLeaderBoardUI.instance != null)
                    {
                        if (MpLeaderBoardUI.instance.gameObject.activeSelf)
                        {
                            MpLeaderBoardUI.instance.backButton();
                        }
                        else
                        {
                            OnExitClick.instance.OnExitClicked();
                        }
                    }
                    else
                    {
                        OnExitClick.instance.OnExitClicked();
                    }
                }
                else if (MpWelcomeScreen.instance != null)
                {
                    if (MpWelcomeScreen.instance.gameObject.activeSelf)
                    {
                        MpWelcomeScreen.instance.onClickCancel();
                    }
                    else
                    {
                        OnExitClick.instance.OnExitClicked();
                    }
                }
                else if (MpWelcomeLaunchScreen.instance != null)
                {
                    if (MpWelcomeLaunchScreen.instance.gameObject.activeSelf)
                    {
                        MpWelcomeLaunchScreen.instance.onClickCancel();
                    }
                    else
                    {
                        OnExitClick.instance.OnExitClicked();
                    }
                }
                else
                {
                    OnExitClick.instance.OnExitClicked();
                }
            }
            else if (currentlyVisible == teamSelectionAnim)
            {
                // From team selection, Escape behaves like the back button and returns to the
                // screen the mode was entered from.
                BacktoModeScreen();
            }
            else if (currentlyVisible == settingScreenAnim)
            {
                // In settings, an open modal is closed first, then the terms panel, and only then
                // does Escape leave settings, which also applies them.
                if (ModalPanel.Instance().modalPanelObject.activeSelf)
                {

                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                    ModalPanel.Instance().ClosePanel();
                }
                else if (Settings.instance.termsGO.activeSelf)
                {
                    Settings.instance.onClickCloseSupportPanel();
                }
                else
                {
                    backFromSettingsButton();
                }
            }
            else if (currentlyVisible == gameSettingAnim)
            {
                // From game settings, Escape goes back to team selection. In single-player mode it
                // goes back to the mode screen instead.
                backToTeamSel();
            }
            else if (currentlyVisible == storeScreenAnim)
            {

                // In the store, the free coins panel and modal are closed before leaving for the
                // main menu.
                if (FreeCoinsPanel.instance != null && FreeCoinsPanel.instance.gameObject.activeSelf)
                {
                    FreeCoinsPanel.instance.backBtn();
                }

                else if (ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                    ModalPanel.Instance().ClosePanel();
                }
                else
                    getMenuBack();
            }
            else if (currentlyVisible == helpScreenAnim)
            {
            }
            else if (currentlyVisible == liveModeScreen)
            {


                // On the live screen, the matches panel is closed first. The menu is left only
                // when no modal is open, so Escape does nothing while a modal shows.
                if (LiveEventsUI.instance.matchesPanel.activeSelf)
                {
                    LiveEventsUI.instance.backFromMatchesPanel();

                }
                else if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    getMenuBack();
                }
            }
            else if (currentlyVisible == splLiveModeScreen)
            {
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    getMenuBack();
                }
            }
            else if (currentlyVisible == tournamentModeScreen)
            {
                // Tournament layers unwind innermost first: match select (only if no modal is
                // open), then team selection, then any modal, and finally the tournament screen
                // itself.
                if (TournamentScrollView.instance.matchSelectScreen.gameObject.activeSelf)
                {
                    if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                    {
                        TournamentScrollView.instance.closeTMSScreen();
                    }

                }
                else if (TournamentScrollView.instance.tournamentTeamSelectionScreen.gameObject.activeSelf)
                {
                    TournamentScrollView.instance.closeTSScreen();
                }
                else if (ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().ClosePanel();
                }
                else
                {
                    BackFromTournamentMode();
                }




            }
            else if (currentlyVisible == mpDashBoardScreen)
            {
                if (ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().ClosePanel();
                }
            }

        }
        ma.UpdateMenuAnimation();
    }

    /// <summary>
    /// yourTeamIndex takes the parameter, but the opponent is resolved from the countryIndex field.
    /// Start passes that same field, so both match there. Both flags are then drawn from the
    /// current teamDataArray.
    /// </summary>
    public void setDefaultIndexesAndFlags(int index)                      // index set on loagamemenu.cs
    {
        yourTeamIndex = index;
        setOpponetCountry(countryIndex);

        yourConFlag.GetComponent<Image>().sprite =
            teamDataArray[yourTeamIndex].flag;
        oppoConFlag.GetComponent<Image>().sprite =
            teamDataArray[opponentTeamIndex].flag;


    }
    /// <summary>
    /// The indices are used directly into teamDataArray. The live loaders pass each chosen team's
    /// indexPos, which must be valid in allTeams.
    /// </summary>
    private void setLiveEventTeamIndexAndFlags(int index , int opponentIndex)                      // index set on loagamemenu.cs
    {
        yourConFlag.GetComponent<Image>().sprite =
            teamDataArray[index].flag;
        oppoConFlag.GetComponent<Image>().sprite =
            teamDataArray[opponentIndex].flag;
    }

    /// <summary>
    /// Logs the three pairs of team indices (normal, live and special live) for debugging.
    /// </summary>
    void showPlayers()
    {
        Debug.Log("yourTeamIndex" + yourTeamIndex);
        Debug.Log("yourTeamIndex" + opponentTeamIndex);

        Debug.Log("yourTeamIndexLiveMode" + yourTeamIndexLiveMode);
        Debug.Log("opponentTeamIndexLiveMode" + opponentTeamIndexLiveMode);

        Debug.Log("yourTeamIndexSplLiveMode" + yourTeamIndexSplLiveMode);
        Debug.Log("opponentTeamIndexSplLiveMode" + opponentTeamIndexSplLiveMode);

    }
    /// <summary>
    /// Switches to the ODI-mode team list and the quick-match save key. A saved match with a
    /// version record gives either a discard-only alert, when the app version changed and saves are
    /// not compatible, or a resume or discard choice. Without a save it goes straight to team
    /// selection. The analytics lines at the end run even while a dialog is still waiting for
    /// input.
    /// </summary>
    public void loadQuickMatch()
    {
        teamSelectionLoadedFromMenu = true;
        teamDataArray = AllTeamData.atd.odiModeTeams;

        SaveMode.currentMatchKey = SaveMode.QuickMatchUniqueKey;
        Match.mmd.gameMode = GameMode.quick;

        modeClicked = "QuickMatch";

        // Both the stored match and its version record must exist before the resume path is taken.
        if (RSManager.ContainsKey(SaveMode.currentMatchKey)
            && PlayerPrefs.HasKey(SaveMode.currentMatchKey + "_versionnumber"))
        {
            string versionKey = SaveMode.currentMatchKey + "_versionnumber";

            // A missing version reads as "0", which never equals Application.version. An outdated
            // save can still be resumed when the build marks saves as compatible.
            if (PlayerPrefs.GetString(versionKey, "0") != Application.version && !CustomBuildSettings.isSaveModeCompatible)
            {
                // If a modal is already open, the press does nothing, so dialogs never stack.
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);
                    // Accepting deletes the version record, the stored match and its info key
                    // before opening team selection. Closing keeps the save, so the alert appears
                    // again next time.
                    ModalPanel.Instance().Alert("Sorry, your unfinished game can't be resumed due to game condition changes in this update", () =>
                    {
                        PlayerPrefs.DeleteKey(versionKey);
                        RSManager.Remove(SaveMode.currentMatchKey);
                        string key = SaveMode.currentMatchKey + "_info";
                        PlayerPrefs.DeleteKey(key);
                        Match.mmd.gameMode = GameMode.quick;
                        if (Prefences.p.IsSoundActive())
                        {
                            btnSound.GetComponent<AudioSource>().Play();
                        }


                        showPlayers();

                        showScreen(teamSelectionAnim);

                    }, () =>
                    {
                        ModalPanel.Instance().ClosePanel();

                    });
                }
            }
            else
            {
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);

                    string key = SaveMode.currentMatchKey + "_info";

                    string dialogmsg = string.Empty;
                    if (PlayerPrefs.HasKey(key))
                    {
                        // Saved info fields as used here: [0] and [1] are shown as the two sides,
                        // [2]/[3] as a score, [4] in parentheses, and [5] set to "first" for the
                        // first innings. For ["A","B","120","3","15.2","first"] the line reads "A
                        // v B : A 120/3 (15.2)". Any other [5] shows [4] after "TRG :".
                        string[] data = SaveMode.instance.getSavedMatchData(key);

                        if (data[5] == "first")
                        {
                            dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " " + data[2] + "/" + data[3] + " (" + data[4] + ")" + "\nWould you like to continue?";
                        }
                        else
                        {
                            dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " " + data[2] + "/" + data[3] + " (TRG :" + data[4] + ")" + "\nWould you like to continue?";
                        }
                    }
                    else
                    {
                        dialogmsg = "Would you like to continue with unfinished game?";
                    }
                    // Resume flags save mode and loads the game scene directly, skipping team and
                    // game settings. Discard removes all three save entries and continues as a
                    // fresh quick match. The third callback is empty.
                    ModalPanel.Instance().Choice(dialogmsg, () =>
                    {
                        SaveMode.instance.isUserPlayingSaveMode = true;
                        ScreenManager.sm.LoadGameScene("GameSceneG");
                    }, () =>
                    {
                        RSManager.Remove(SaveMode.currentMatchKey);
                        PlayerPrefs.DeleteKey(SaveMode.currentMatchKey + "_versionnumber");
                        string key1 = SaveMode.currentMatchKey + "_info";
                        PlayerPrefs.DeleteKey(key1);
                        Match.mmd.gameMode = GameMode.quick;
                        if (Prefences.p.IsSoundActive())
                        {
                            btnSound.GetComponent<AudioSource>().Play();
                        }

                        showPlayers();


                        showScreen(teamSelectionAnim);

                    }, () =>
                    {
                    }
                    );
                }
            }
        }
        else
        {

            Match.mmd.gameMode = GameMode.quick;
            if (Prefences.p.IsSoundActive())
            {
                btnSound.GetComponent<AudioSource>().Play();
            }



            showPlayers();
            showScreen(teamSelectionAnim);
        }

        // The first quick match press is reported once under its own key. The general event is
        // sent on every press.
        if (PlayerPrefs.GetInt("TDFirstHomescreen_Quick_match", 1) == 1)
        {
            Adscalls.instance.TDFirstHomescreen("Quick_match", "Quick_Match");
            PlayerPrefs.SetInt("TDFirstHomescreen_Quick_match", 0);
        }

        Adscalls.instance.TDHomescreen("Quick_match");
    }

    public void loadPlayerShowcase()
    {
        ScreenManager.sm.LoadGameScene("PlayerShowcase");
    }

    /// <summary>
    /// Undoes whichever entry path led to team selection. Live and special-live entries restore
    /// allTeams, redraw the flags from the saved normal indices and return to their event screens.
    /// Otherwise the main menu is shown, and a test match resets the mode to quick. All paths clear
    /// teamSelectionLoadedFromMenu and reset both scroll selections to 0.
    /// </summary>
    public void BacktoModeScreen()
    {

        if (isLiveModeBtnClick)
        {


            // Restored before the flags are redrawn, because the live path may have replaced
            // teamDataArray with the two-slot liveMatchTeams.
            teamDataArray = AllTeamData.atd.allTeams;
            isLiveMatchPlayBtnClick = false;
            isLiveModeBtnClick = false;
            eventIndex = 0;
            yourConFlag.GetComponent<Image>().sprite =
                    teamDataArray[yourTeamIndex].flag;
            oppoConFlag.GetComponent<Image>().sprite =
                    teamDataArray[opponentTeamIndex].flag;

            if (Prefences.p.IsSoundActive())
            {
                btnSound.GetComponent<AudioSource>().Play();
            }

            showScreen(liveModeScreen);

            LiveSeriesData.instance.isUserPlayingLiveEventMode = false;

            teamDataArray = AllTeamData.atd.allTeams;
            backFromScreen = "LiveMatch";

        }
        else if (isSplLiveModeBtnClick)
        {


            teamDataArray = AllTeamData.atd.allTeams;
            isSplLiveModeBtnClick = false;
            eventIndex1 = 0;
            yourConFlag.GetComponent<Image>().sprite =
                    teamDataArray[yourTeamIndex].flag;
            oppoConFlag.GetComponent<Image>().sprite =
                    teamDataArray[opponentTeamIndex].flag;

            if (Prefences.p.IsSoundActive())
            {
                btnSound.GetComponent<AudioSource>().Play();
            }

            showScreen(splLiveModeScreen);

            SplLiveSeriesData.instance.isUserPlayingSplLiveMode = false;

            teamDataArray = AllTeamData.atd.allTeams;
            backFromScreen = "SpLiveMatch";

        }
        else
        {

            // Leaving a test match restores the quick preset, with its defaultModeIndex, so the
            // next screen does not start from test settings.
            if (Match.mmd.gameMode.mode == Mode.TEST)
            {
                Match.mmd.gameMode = GameMode.quick;
                gameMode_ = Match.mmd.gameMode.defaultModeIndex;
                Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
                backFromScreen = "TestMatch";
            }
            else
            {
                backFromScreen = "QuickMatch";
            }


            if (Prefences.p.IsSoundActive())
            {
                btnSound.GetComponent<AudioSource>().Play();
            }


            if (Match.mmd.gameMode == GameMode.quick)
            {
                showScreen(mainmenuAnim);
            }
            else
            {
                showScreen(mainmenuAnim);
            }
        }
        if (!Prefences.p.IsFTUE)
        {
            if (PlayerPrefs.GetInt("TDHomeScreenLoaded", 1) == 1)
            {
                Adscalls.instance.TDFirstHomescreen("HomeScreenLoaded");
                PlayerPrefs.SetInt("TDHomeScreenLoaded", 0);
            }

            Adscalls.instance.TDHomescreen("HomeScreenLoaded");
        }
        // Cleared so that a later showScreen of team selection does not rebuild the view unless a
        // mode loader sets it again.
        teamSelectionLoadedFromMenu = false;
        
        // Both scroll panels go back to their first item, so the next team selection opens at the
        // start.
        if (TeamSelectionScreen.instance != null)
        {
            TeamSelectionScreen.instance.ssvYourTeam.selectedPanID = 0;
            TeamSelectionScreen.instance.ssvOpponentTeam.selectedPanID = 0;
        }
    }

    public void loadOption()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        showScreen(modeSelectionAnim);
    }
    /// <summary>
    /// Clears both live-event flags before returning, so loadToMainGame and Start no longer treat
    /// the player as being in a live event. It also hides the store and refreshes the earliest live
    /// match.
    /// </summary>
    public void getMenuBack()
    {


        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        LiveSeriesData.instance.isUserPlayingLiveEventMode = false;
        SplLiveSeriesData.instance.isUserPlayingSplLiveMode = false;
        showScreen(mainmenuAnim);
        storeScreen.SetActive(false);
        LiveButtonData.instance.showEarliestMatch();

    }
    /// <summary>
    /// Unmutes only when the flag and the volume both say muted. The stored sound preference is not
    /// changed here.
    /// </summary>
    public void SoundOn()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        if (sound == false && AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            sound = true;
        }
    }

    /// <summary>
    /// Mutes only when both say sound is on, keeping sound and volume in step.
    /// </summary>
    public void Soundff()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        if (sound == true && AudioListener.volume == 1)
        {
            AudioListener.volume = 0;
            sound = false;
        }
    }

    public void gameExit()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        Application.Quit();
    }

    public void loadMore()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
    }



    /// <summary>
    /// Same flow as loadQuickMatch, but with the full team list and the T20 save key. It also
    /// leaves multiplayer and removes the session disconnect listener before checking for a saved
    /// match.
    /// </summary>
    public void LoadT20()
    {
        teamDataArray = AllTeamData.atd.allTeams;
        teamSelectionLoadedFromMenu = true; modeClicked = "T20";
        SaveMode.currentMatchKey = SaveMode.T20MatchUniqueKey;
        Match.mmd.gameMode = GameMode.t20;
        Match.mmd.isMultiplayerMatch = false;

        NkSessionMgr.mgr.RemoveDisconnectListner();
        // The resume path needs both the stored match and its version record.
        if (RSManager.ContainsKey(SaveMode.currentMatchKey)
            && PlayerPrefs.HasKey(SaveMode.currentMatchKey + "_versionnumber"))
        {
            string versionKey = SaveMode.currentMatchKey + "_versionnumber";

            if (PlayerPrefs.GetString(versionKey, "0") != Application.version && !CustomBuildSettings.isSaveModeCompatible)
            {
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);
                    ModalPanel.Instance().Alert("Sorry, your unfinished game can't be resumed due to game condition changes in this update", () =>
                    {
                        PlayerPrefs.DeleteKey(versionKey);
                        RSManager.Remove(SaveMode.currentMatchKey);
                        string key = SaveMode.currentMatchKey + "_info";
                        PlayerPrefs.DeleteKey(key);
                        if (Prefences.p.IsSoundActive())
                        {
                            btnSound.GetComponent<AudioSource>().Play();
                        }
                        Match.mmd.gameMode = GameMode.t20;
                        showPlayers();
                        showScreen(teamSelectionAnim);
                    }, () =>
                    {
                        ModalPanel.Instance().ClosePanel();
                    });
                }
            }
            else
            {
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);

                    string key = SaveMode.currentMatchKey + "_info";

                    string dialogmsg = string.Empty;
                    if (PlayerPrefs.HasKey(key))
                    {
                        string[] data = SaveMode.instance.getSavedMatchData(key);

                        if (data[5] == "first")
                        {
                            dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " " + data[2] + "/" + data[3] + " (" + data[4] + ")" + "\nWould you like to continue?";
                        }
                        else
                        {
                            dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " " + data[2] + "/" + data[3] + " (TRG :" + data[4] + ")" + "\nWould you like to continue?";
                        }
                    }
                    else
                    {
                        dialogmsg = "Would you like to continue with unfinished game?";
                    }
                    ModalPanel.Instance().Choice(dialogmsg, () =>
                    {
                        SaveMode.instance.isUserPlayingSaveMode = true;
                        ScreenManager.sm.LoadGameScene("GameSceneG");
                    }, () =>
                    {
                        RSManager.Remove(SaveMode.currentMatchKey);
                        PlayerPrefs.DeleteKey(SaveMode.currentMatchKey + "_versionnumber");
                        string key1 = SaveMode.currentMatchKey + "_info";
                        PlayerPrefs.DeleteKey(key1);
                        if (Prefences.p.IsSoundActive())
                        {
                            btnSound.GetComponent<AudioSource>().Play();
                        }
                        Match.mmd.gameMode = GameMode.t20;
                        showPlayers();
                        showScreen(teamSelectionAnim);
                    }, () =>
                    {
                        // Unlike the quick match dialog, the third callback here closes the panel.
                        ModalPanel.Instance().ClosePanel();
                    }
                    );
                }
            }
        }
        else
        {
            if (Prefences.p.IsSoundActive())
            {
                btnSound.GetComponent<AudioSource>().Play();
            }
            Match.mmd.gameMode = GameMode.t20;

            showPlayers();
            showScreen(teamSelectionAnim);
        }
        if (PlayerPrefs.GetInt("TDFirstHomescreen_Twenty_20", 1) == 1)
        {
            Adscalls.instance.TDFirstHomescreen("Twenty_20", "Twenty_20");
            PlayerPrefs.SetInt("TDFirstHomescreen_Twenty_20", 0);
        }

        Adscalls.instance.TDHomescreen("Twenty_20");

    }
    /// <summary>
    /// One-day flow. Only the stored match is checked here. If its version record is missing, the
    /// lookup returns "0", which differs from the app version, so the save is treated as outdated
    /// unless the build marks saves as compatible.
    /// </summary>
    public void Load5050()
    {
        teamDataArray = AllTeamData.atd.allTeams;
        teamSelectionLoadedFromMenu = true; modeClicked = "ODI";
        SaveMode.currentMatchKey = SaveMode.OneDayMatchUniqueKey;
        Match.mmd.gameMode = GameMode.oneDay;
        Match.mmd.isMultiplayerMatch = false;
        NkSessionMgr.mgr.RemoveDisconnectListner();
        if (RSManager.ContainsKey(SaveMode.currentMatchKey))
        {

            string versionKey = SaveMode.currentMatchKey + "_versionnumber";

            if (PlayerPrefs.GetString(versionKey, "0") != Application.version && !CustomBuildSettings.isSaveModeCompatible)
            {
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);
                    ModalPanel.Instance().Alert("Sorry, your unfinished game can't be resumed due to game condition changes in this update", () =>
                    {
                        PlayerPrefs.DeleteKey(versionKey);
                        RSManager.Remove(SaveMode.currentMatchKey);
                        string key = SaveMode.currentMatchKey + "_info";
                        PlayerPrefs.DeleteKey(key);
                        if (Prefences.p.IsSoundActive())
                        {
                            btnSound.GetComponent<AudioSource>().Play();
                        }
                        Match.mmd.gameMode = GameMode.oneDay;
                        showPlayers();
                        showScreen(teamSelectionAnim);
                    }, () =>
                    {
                        ModalPanel.Instance().ClosePanel();
                    });
                }
            }
            else
            {
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);

                    string key = SaveMode.currentMatchKey + "_info";

                    string dialogmsg = string.Empty;
                    if (PlayerPrefs.HasKey(key))
                    {
                        string[] data = SaveMode.instance.getSavedMatchData(key);

                        if (data[5] == "first")
                        {
                            dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " " + data[2] + "/" + data[3] + " (" + data[4] + ")" + "\nWould you like to continue?";
                        }
                        else
                        {
                            dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " " + data[2] + "/" + data[3] + " (TRG :" + data[4] + ")" + "\nWould you like to continue?";
                        }
                    }
                    else
                    {
                        dialogmsg = "Would you like to continue with unfinished game?";
                    }
                    ModalPanel.Instance().Choice(dialogmsg, () =>
                    {
                        SaveMode.instance.isUserPlayingSaveMode = true;
                        ScreenManager.sm.LoadGameScene("GameSceneG");
                    }, () =>
                    {
                        RSManager.Remove(SaveMode.currentMatchKey);
                        PlayerPrefs.DeleteKey(SaveMode.currentMatchKey + "_versionnumber");
                        string key1 = SaveMode.currentMatchKey + "_info";
                        PlayerPrefs.DeleteKey(key1);
                        if (Prefences.p.IsSoundActive())
                        {
                            btnSound.GetComponent<AudioSource>().Play();
                        }
                        Match.mmd.gameMode = GameMode.oneDay;
                        showPlayers();
                        showScreen(teamSelectionAnim);
                    }, () =>
                    {
                    }
                    );
                }
            }
        }
        else
        {
            if (Prefences.p.IsSoundActive())
            {
                btnSound.GetComponent<AudioSource>().Play();
            }
            Match.mmd.gameMode = GameMode.oneDay;

            showPlayers();
            showScreen(teamSelectionAnim);
        }
        if (PlayerPrefs.GetInt("TDFirstHomescreen_One_Day", 1) == 1)
        {
            Adscalls.instance.TDFirstHomescreen("One_Day", "One_Day");
            PlayerPrefs.SetInt("TDFirstHomescreen_One_Day", 0);
        }

        Adscalls.instance.TDHomescreen("One_Day");
    }
    /// <summary>
    /// Test flow: pins gameMode_ to 0 and switches to the test-mode team list. That list may be
    /// shorter, so the shared indices are wrapped into range, and the opponent is moved on if it
    /// lands on the player's team. There is no version-record precondition for the saved match
    /// check.
    /// </summary>
    public void LoadTest()
    {


        teamSelectionLoadedFromMenu = true;
        SaveMode.currentMatchKey = SaveMode.TestMatchUniqueKey;
        Match.mmd.gameMode = GameMode.testMatch;


        gameMode_ = 0;

        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
        NkSessionMgr.mgr.RemoveDisconnectListner();
        Match.mmd.isMultiplayerMatch = false;

        Debug.Log("Application.version" + Application.version);
        Debug.Log("SaveMode.currentMatchKey" + PlayerPrefs.GetString(SaveMode.currentMatchKey + "_versionnumber", "0"));

        teamDataArray = AllTeamData.atd.testModeTeams;

        modeClicked = "TestMatch";

        if (RSManager.ContainsKey(SaveMode.currentMatchKey))
        {

            Debug.Log("===============");
            string versionKey = SaveMode.currentMatchKey + "_versionnumber";

            if (PlayerPrefs.GetString(versionKey, "0") != Application.version && !CustomBuildSettings.isSaveModeCompatible)
            {
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);
                    ModalPanel.Instance().Alert("Sorry, your unfinished game can't be resumed due to game condition changes in this update", () =>
                    {
                        PlayerPrefs.DeleteKey(versionKey);
                        RSManager.Remove(SaveMode.currentMatchKey);
                        string key = SaveMode.currentMatchKey + "_info";
                        PlayerPrefs.DeleteKey(key);
                        if (Prefences.p.IsSoundActive())
                        {
                            btnSound.GetComponent<AudioSource>().Play();
                        }
                        Match.mmd.gameMode = GameMode.testMatch;


                        gameMode_ = 0;

                        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
                        teamDataArray = AllTeamData.atd.testModeTeams;
                        Match.mmd.isMultiplayerMatch = false;
                        // With 8 teams, yourTeamIndex 9 and opponent 1 become 1 and 1, so the
                        // opponent steps to 2. An opponent stepping to 8 wraps to 0. The wrap runs
                        // only when either index is out of range.
                        if (yourTeamIndex >= teamDataArray.Length ||
                            opponentTeamIndex >= teamDataArray.Length)
                        {
                            yourTeamIndex = yourTeamIndex % teamDataArray.Length;
                            opponentTeamIndex = opponentTeamIndex % teamDataArray.Length;

                            if (yourTeamIndex == opponentTeamIndex)
                            {
                                opponentTeamIndex++;
                                if (opponentTeamIndex >= teamDataArray.Length)
                                {
                                    opponentTeamIndex = 0;
                                }
                            }
                        }


                        showPlayers();

                        showScreen(teamSelectionAnim);
                        resetTimerFromList("Normal_Test_Match");
                    }, () =>
                    {
                        ModalPanel.Instance().ClosePanel();
                    });
                }
            }
            else
            {
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);

                    string key = SaveMode.currentMatchKey + "_info";

                    string dialogmsg = string.Empty;
                    if (PlayerPrefs.HasKey(key))
                    {
                        // Test info field [7] selects the summary. [2]/[5] form the score, and [3]
                        // and [4] are compared as integers to give a lead or trail. For [3]=250
                        // and [4]=200 the text shows "LEAD :50". Any [7] other than "0" to "3"
                        // leaves the message empty.
                        string[] data = SaveMode.instance.getTestSavedMatchData(key);
                        if (data[7] == "0")
                        {
                            dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " 1ST " + data[2] + "/" + data[5] + "\nWould you like to continue?";
                        }
                        else if (data[7] == "1")
                        {
                            if (data[6] == "yes")
                            {
                                dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " 1ST " + data[2] + "/" + data[5] + "(" + data[1] + " " + data[4] + "/" + data[8] + "d)" + "\nWould you like to continue?";
                            }
                            else
                            {
                                dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " 1ST " + data[2] + "/" + data[5] + "(" + data[1] + " " + data[4] + ")" + "\nWould you like to continue?";
                            }
                        }
                        else if (data[7] == "2")
                        {
                            // int.Parse throws FormatException if either stored field is not a
                            // plain integer.
                            if (int.Parse(data[3]) > int.Parse(data[4]))
                            {
                                dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " 2ND " + data[2] + "/" + data[5] + "(LEAD :" + ((int.Parse(data[3]) - int.Parse(data[4])).ToString()) + ")" + "\nWould you like to continue?";
                            }
                            else if (int.Parse(data[3]) < int.Parse(data[4]))
                            {
                                dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " 2ND " + data[2] + "/" + data[5] + "(TRAIL :" + ((int.Parse(data[4]) - int.Parse(data[3])).ToString()) + ")" + "\nWould you like to continue?";
                            }
                            else
                            {
                                dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " 2ND " + data[2] + "/" + data[5] + "(LEAD :0)" + "\nWould you like to continue?";
                            }
                        }
                        else if (data[7] == "3")
                        {

                            dialogmsg = "You have an unfinished game!\n" + data[0] + " v " + data[1] + " : " + data[0] + " 1ST " + data[2] + "/" + data[5] + "(TRG :" + data[4] + ")" + "\nWould you like to continue?";
                        }
                    }
                    else
                    {
                        dialogmsg = "Would you like to continue with unfinished game?";
                    }

                    ModalPanel.Instance().Choice(dialogmsg, () =>
                    {
                        SaveMode.instance.isUserPlayingSaveMode = true;
                        ScreenManager.sm.LoadGameScene("GameSceneG");
                    }, () =>
                    {
                        RSManager.Remove(SaveMode.currentMatchKey);
                        PlayerPrefs.DeleteKey(SaveMode.currentMatchKey + "_versionnumber");
                        string key1 = SaveMode.currentMatchKey + "_info";
                        PlayerPrefs.DeleteKey(key1);
                        if (Prefences.p.IsSoundActive())
                        {
                            btnSound.GetComponent<AudioSource>().Play();
                        }
                        Match.mmd.gameMode = GameMode.testMatch;
                        gameMode_ = 0;
                        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
                        teamDataArray = AllTeamData.atd.testModeTeams;
                        Match.mmd.isMultiplayerMatch = false;
                        if (yourTeamIndex >= teamDataArray.Length ||
                            opponentTeamIndex >= teamDataArray.Length)
                        {
                            yourTeamIndex = yourTeamIndex % teamDataArray.Length;
                            opponentTeamIndex = opponentTeamIndex % teamDataArray.Length;

                            if (yourTeamIndex == opponentTeamIndex)
                            {
                                opponentTeamIndex++;
                                if (opponentTeamIndex >= teamDataArray.Length)
                                {
                                    opponentTeamIndex = 0;
                                }
                            }
                        }


                        showPlayers();
                        showScreen(teamSelectionAnim);
                        resetTimerFromList("Normal_Test_Match");
                    }, () =>
                    {
                        ModalPanel.Instance().ClosePanel();
                    }
                    );
                }
            }
        }
        else
        {
            if (Prefences.p.IsSoundActive())
            {
                btnSound.GetComponent<AudioSource>().Play();
            }
            Match.mmd.gameMode = GameMode.testMatch;
            gameMode_ = 0;
            Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
            teamDataArray = AllTeamData.atd.testModeTeams;

            if (yourTeamIndex >= teamDataArray.Length
                || opponentTeamIndex >= teamDataArray.Length)
            {
                yourTeamIndex = yourTeamIndex % teamDataArray.Length;
                opponentTeamIndex = opponentTeamIndex % teamDataArray.Length;

                if (yourTeamIndex == opponentTeamIndex)
                {
                    opponentTeamIndex++;
                    if (opponentTeamIndex >= teamDataArray.Length)
                    {
                        opponentTeamIndex = 0;
                    }
                }
            }
            resetTimerFromList("Normal_Test_Match");


            showPlayers();
            showScreen(teamSelectionAnim);
        }
        if (PlayerPrefs.GetInt("TDFirstHomescreen_Test_match", 1) == 1)
        {
            Adscalls.instance.TDFirstHomescreen("Test_match", "Test_Match");
            PlayerPrefs.SetInt("TDFirstHomescreen_Test_match", 0);
        }

        Adscalls.instance.TDHomescreen("Test_match");

    }

    public void resetTimerFromList(string key)
    {

    }

    /// <summary>
    /// Plays the click sound if enabled and shows the help screen.
    /// </summary>
    public void LoadHelp()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        showScreen(helpScreenAnim);
    }


    /// <summary>
    /// The store GameObject is activated before showScreen, so the store animator's screen has its
    /// content visible.
    /// </summary>
    public void LoadStore()
    {
        storeScreen.SetActive(true);
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        showScreen(storeScreenAnim);
        if (PlayerPrefs.GetInt("TDFirstHomescreen_LoadStore", 1) == 1)
        {
            Adscalls.instance.TDFirstHomescreen("Load_Store");
            PlayerPrefs.SetInt("TDFirstHomescreen_LoadStore", 0);
        }

        Adscalls.instance.TDHomescreen("Load_Store");
    }

    /// <summary>
    /// Does nothing when the coin screen is already showing, so repeated presses do not toggle
    /// back.
    /// </summary>
    public void loadBuyCoinsScreen()
    {
        if (buyInventoryScreen)
        {
            buyInventoryScreen = false;
            buyCoinScreen = true;
            buyInventoryScreenGo.SetActive(false);
            buyCoinScreenGo.SetActive(true);
        }
    }

    public void loadBuyInventoryScreen()
    {
        if (buyCoinScreen)
        {
            buyCoinScreen = false;
            buyInventoryScreen = true;
            buyInventoryScreenGo.SetActive(true);
            buyCoinScreenGo.SetActive(false);
        }
    }
    /// <summary>
    /// Pulls the indices chosen on team selection, resets the mode and over indices to the preset
    /// defaults, sets the overs label, and resolves Match.mmd's two teams by entry path. It then
    /// shows and rebuilds game settings.
    /// </summary>
    public void loadGameSetting()
    {
        if (TeamSelectionScreen.instance != null)
        {
            yourTeamIndex = TeamSelectionScreen.instance.yourTeamSelectedID;
            opponentTeamIndex = TeamSelectionScreen.instance.opponentTeamSelectedID;
        }
        gameMode_ = Match.mmd.gameMode.defaultModeIndex;
        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
        oversi = Match.mmd.gameMode.defaultOverIndex;
        if (Prefences.p.IsFTUE ||
            Prefences.p.IsBattingTutorial ||
            Prefences.p.IsBowlingTutorial)
        {
            // In tutorials the over count is fixed at 1, but the bowler limit below still comes
            // from the default over index.
            overNo_ = 1;
        }

        else
        {
            overNo_ = Match.mmd.gameMode.allowedOvers[oversi];
        }
        overLimitOfBowler = Match.mmd.gameMode.maxOversPerBowler[oversi];
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            // Test matches count overs per day, so the label changes. Every other mode asks for
            // total overs.
            overStaticText.GetComponent<Text>().text = "OVERS PER DAY";
        }
        else
        {
            overStaticText.GetComponent<Text>().text = "SELECT OVERS";
        }
        if (isLiveModeBtnClick == false && isSplLiveModeBtnClick == false)
        {
            Match.mmd.yourTeam = teamDataArray[yourTeamIndex];
            Match.mmd.opponentTeam = teamDataArray[opponentTeamIndex];
        }
        else if (isLiveModeBtnClick)
        {
            // A single-player live event goes straight here from the Team-based loader.
            // teamDataArray then holds just the two live teams, so indices 0 and 1 are used.
            if (!Match.mmd.isSinglePlayerMode)
            {
                Match.mmd.yourTeam = teamDataArray[yourTeamIndex];
                Match.mmd.opponentTeam = teamDataArray[opponentTeamIndex];
            }
            else
            {
                Match.mmd.yourTeam = teamDataArray[0];
                Match.mmd.opponentTeam = teamDataArray[1];
            }
        }
        else if (isSplLiveModeBtnClick)
        {
            // The special live path uses its own indices into allTeams, ignoring what team
            // selection reported.
            Match.mmd.yourTeam = teamDataArray[yourTeamIndexSplLiveMode];
            Match.mmd.opponentTeam = teamDataArray[opponentTeamIndexSplLiveMode];
        }
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        showScreen(gameSettingAnim);
        if (GameSettingScreen.instance != null)
        {
            GameSettingScreen.instance.generateView();
        }
    }

    /// <summary>
    /// Leaves game settings: back to team selection in normal play, or to the mode screen in
    /// single-player flows, which never showed team selection.
    /// </summary>
    public void backToTeamSel()
    {
        teamSelectionLoadedFromMenu = false;
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }




        storeScreen.SetActive(false);
        if (!Match.mmd.isSinglePlayerMode)
        {

            showPlayers();
            showScreen(teamSelectionAnim);
        }
        else
        {
            BacktoModeScreen();
        }


    }

    /// <summary>
    /// Copies the shared selections into Match.mmd: a bowling sequence from oversi, the overs, the
    /// bowler limit, a difficulty name from diffMode_ (1 gives "MEDIUM"), and the mode. A test
    /// match also gets follow-on runs. Tutorials force FULLGAME. The countries are saved and
    /// analytics sent, then the game scene loads once.
    /// </summary>
    public void loadToMainGame()
    {
        Debug.Log("loadToMaingame========" + oversi);
        // Must run with the same oversi that chose the overs. Otherwise the bowling sequence would
        // belong to another over count.
        Match.mmd.gameMode.bowlingSequence = Match.mmd.gameMode.bowlingSequenceArray[oversi];


        Match.mmd.noOfOvers = overNo_;
        Match.mmd.overLimitPerBowler = overLimitOfBowler;
        Debug.Log("overLimitOfBowler::" + overLimitOfBowler);
        Match.mmd.difficulty = diffModes[diffMode_];
        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            Match.mmd.followOnRuns = Match.mmd.gameMode.followOnRuns[oversi];
        }
        if (Prefences.p.IsFTUE ||
            Prefences.p.IsBattingTutorial ||
            Prefences.p.IsBowlingTutorial)
        {
            // Applied after the mode lookup, so the tutorial always plays a full game whatever
            // gameMode_ points to.
            Match.mmd.gameMode.mode = Mode.FULLGAME;
        }
        Match.mmd.isMultiplayerMatch = false;

        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }

        // Saved on every call, even when runOnlyOnce then skips the load. Start and
        // setOpponetCountry read these keys on the next menu visit.
        PlayerPrefs.SetInt("CurrentCountry", yourTeamIndex);
        PlayerPrefs.SetInt("OpponentCountry", opponentTeamIndex);

        BeltarixSDKML.instance.TDPlayStartEvent();

        // Everything inside runs once per menu instance. A second tap while the scene is loading
        // sends no duplicate events and starts no second load.
        if (!runOnlyOnce)
        {

            string modeName = string.Empty;
            // The analytics mode name is "Live_Event" for live events, the mode enum text for test
            // matches, and otherwise the preset's name.
            if (LiveSeriesData.instance.isUserPlayingLiveEventMode)
            {
                modeName = "Live_Event";
                if (Match.mmd.gameMode.mode == Mode.TEST)
                {
                    Adscalls.instance.Test_Match_start(Match.mmd.noOfOvers.ToString(), Match.mmd.gameMode.difficulty, Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName);
                }
                Adscalls.instance.TDLive_Event_Match_start(Match.mmd.gameMode.mode.ToString(), Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName, Match.mmd.noOfOvers.ToString(), LiveSeriesData.instance.selectedSeriesName, LiveSeriesData.instance.selectedMatchName, Prefences.p.hasAdvanceBattingControls());

                if (PlayerPrefs.GetInt("first_Live_Event_Match_Start", 1) == 1)
                {
                    Adscalls.instance.FIRST_Live_Event_Match_Start(Match.mmd.gameMode.mode.ToString(), Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName, Match.mmd.noOfOvers.ToString(), LiveSeriesData.instance.selectedSeriesName, LiveSeriesData.instance.selectedMatchName, Prefences.p.hasAdvanceBattingControls());
                    PlayerPrefs.SetInt("first_Live_Event_Match_Start", 0);
                }

            }
            else
            {
                if (Match.mmd.gameMode.mode == Mode.TEST)
                {
                    modeName = Match.mmd.gameMode.mode.ToString();
                    Adscalls.instance.Test_Match_start(Match.mmd.noOfOvers.ToString(), Match.mmd.gameMode.difficulty, Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName);
                }
                else
                {
                    modeName = Match.mmd.gameMode.name;
                }
            }

            // First-match and first-test events are skipped during the tutorial, so the first real
            // match is the one recorded as first.
            if (!Prefences.p.IsFTUE)
            {

                if (PlayerPrefs.GetInt("First_Mathc_Start", 1) == 1)
                {
                    Adscalls.instance.TDFirst_Match_start(Match.mmd.gameMode.mode.ToString(), Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName, Match.mmd.noOfOvers.ToString(), modeName, Prefences.p.hasAdvanceBattingControls());
                    PlayerPrefs.SetInt("First_Mathc_Start", 0);
                }


                if (Match.mmd.gameMode.mode == Mode.TEST && !Prefences.p.IsFTUE)
                {
                    if (PlayerPrefs.GetInt("first_Test_Match_Start", 1) == 1)
                    {
                        Adscalls.instance.FIRST_Test_Match_Start(Match.mmd.noOfOvers.ToString(), Match.mmd.difficulty, Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName);
                        PlayerPrefs.SetInt("first_Test_Match_Start", 0);
                    }
                }
            }


            Adscalls.instance.TDMatch_start(Match.mmd.gameMode.mode.ToString(), Match.mmd.yourTeam.fullName, Match.mmd.opponentTeam.fullName, Match.mmd.noOfOvers.ToString(), modeName, Prefences.p.hasAdvanceBattingControls());

            runOnlyOnce = true;
            ScreenManager.sm.LoadGameScene("GameSceneG");
        }
    }

    /// <summary>
    /// Cycles through the preset's over options and wraps at the end. With three options the index
    /// goes 0, 1, 2, 0. The bowler limit follows the same index.
    /// </summary>
    public void loadOverNxt()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        oversi++;
        if (oversi >= Match.mmd.gameMode.allowedOvers.Length)
        {
            oversi = 0;
        }
        overNo_ = Match.mmd.gameMode.allowedOvers[oversi];
        overLimitOfBowler = Match.mmd.gameMode.maxOversPerBowler[oversi];
    }


    /// <summary>
    /// Cycles 0, 1, 2, 0, matching the three entries in diffModes.
    /// </summary>
    public void loadDiffNxt()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        diffMode_++;
        if (diffMode_ > 2)
        {
            diffMode_ = 0;
        }
    }
    /// <summary>
    /// Wraps after the last allowed mode and applies it to Match.mmd immediately, so the setting
    /// screen reads the new mode at once.
    /// </summary>
    public void loadGameModeNxt()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        gameMode_++;
        if (gameMode_ > Match.mmd.gameMode.allowedModes.Length - 1)
        {
            gameMode_ = 0;
        }


        Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
    }

    /// <summary>
    /// The settings prefab is instantiated before the screen is shown, so its content exists when
    /// settingScreenAnim becomes visible.
    /// </summary>
    public void settingButton()
    {
        InstantiateSettingScreen.instance.InstantiatePrefab();

        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        showScreen(settingScreenAnim);

        if (PlayerPrefs.GetInt("TDFirstHomescreen_SettingButton", 1) == 1)
        {
            Adscalls.instance.TDFirstHomescreen("Settings");
            PlayerPrefs.SetInt("TDFirstHomescreen_SettingButton", 0);
        }

        Adscalls.instance.TDHomescreen("Settings");
    }
    /// <summary>
    /// Settings are applied after the switch back to the main menu, passing this menu so the
    /// settings code can call back into it.
    /// </summary>
    public void backFromSettingsButton()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        showScreen(mainmenuAnim);
        Settings.instance.ApplySettings(this);
    }
    /// <summary>
    /// Without network the purchase is not attempted. An alert is shown instead and the method
    /// returns.
    /// </summary>
    public void noAdsButton()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("You don't have internet connection.",
            () =>
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            }, "OKAY");
            return;

        }
        StoreManager.sm.buyNoAds();
    }
    public void moreButton()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Sends the screen-abandon analytics event when the application quits from the menu.
    /// </summary>
    void OnApplicationQuit()
    {
        Adscalls.instance.TDFirst_EC_screen_abandon();
    }

    public void LiveModeButton()
    {
    }

    /// <summary>
    /// Tournaments are single player and not multiplayer. When the game scene asked for the return,
    /// its flag is consumed and the click sound is skipped. The scroll view is built with one item
    /// per configured tournament, and the tournament list is initialised from those items.
    /// </summary>
    public void TournamentModeButton()
    {
        Match.mmd.isSinglePlayerMode = true;
        Match.mmd.isMultiplayerMatch = false;
        if (TournamentManager.instance.isMenuBtnClickedGS)
        {
            TournamentManager.instance.isMenuBtnClickedGS = false;
        }
        else
        {
            if (Prefences.p.IsSoundActive())
            {
                btnSound.GetComponent<AudioSource>().Play();
            }
        }

        TournamentManager.instance.isTournamentModeActive = true;

        showScreen(tournamentModeScreen);

        SnapScrolling.instance.generateView(TournamentManager.instance.allTournamentsConfig.Length);

        TournamentScrollView.instance.InitializeNewItem(SnapScrolling.instance.getScrollItems());

        if (PlayerPrefs.GetInt("TDFirstHomescreen_Tournament", 1) == 1)
        {
            Adscalls.instance.TDFirstHomescreen("Tournament");
            PlayerPrefs.SetInt("TDFirstHomescreen_Tournament", 0);
        }

        Adscalls.instance.TDHomescreen("Tournament");
    }

    /// <summary>
    /// Same screen setup as TournamentModeButton, without changing match flags, sound or analytics.
    /// </summary>
    public void TournamentModeButtonAuto()
    {
        TournamentManager.instance.isTournamentModeActive = true;

        showScreen(tournamentModeScreen);

        SnapScrolling.instance.generateView(TournamentManager.instance.allTournamentsConfig.Length);

        TournamentScrollView.instance.InitializeNewItem(SnapScrolling.instance.getScrollItems());
    }

    /// <summary>
    /// Clears the tournament flag and the generated scroll items before the main menu is shown,
    /// then refreshes the mailbox badge.
    /// </summary>
    public void BackFromTournamentMode()
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }

        TournamentManager.instance.isTournamentModeActive = false;
        SnapScrolling.instance.ClearOldElement();

        showScreen(mainmenuAnim);
        instance.setMailBoxCount();
    }

    /// <summary>
    /// Maps "T20", "ODI" and "TEST" to presets; any other string becomes quick. The two given teams
    /// become the whole team list at indices 0 and 1. Multiplayer goes to a freshly generated team
    /// selection, and single player skips straight to game settings.
    /// </summary>
    public void loadLiveEventMode(Team yourTeam, Team opponentTeam, string gameMode)
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        isLiveModeBtnClick = true;
        if (gameMode == "T20")
            Match.mmd.gameMode = GameMode.t20;
        else if (gameMode == "ODI")
            Match.mmd.gameMode = GameMode.oneDay;
        else if (gameMode == "TEST")
        {
            Match.mmd.gameMode = GameMode.testMatch;

            gameMode_ = 0;

            Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
        }
        else
            Match.mmd.gameMode = GameMode.quick;
        liveMatchTeams[0] = yourTeam;
        liveMatchTeams[1] = opponentTeam;

        teamDataArray = liveMatchTeams;
        // Counts live-event entries. BacktoModeScreen resets it to 0.
        eventIndex++;
        yourTeamIndexLiveMode = 0;

        opponentTeamIndexLiveMode = 1;

        teamSelectionLoadedFromMenu = true;

        if (!Match.mmd.isSinglePlayerMode)
        {


            showScreen(teamSelectionAnim);
            TeamSelectionScreen.instance.generateView();
            TeamSelectionScreen.instance.ssvYourTeam.tempAdjustments();
            TeamSelectionScreen.instance.ssvOpponentTeam.tempAdjustments();
        }
        else
        {
            loadGameSetting();
        }
    }


    /// <summary>
    /// The parameters shadow the static fields of the same names, so only the live-mode indices
    /// change. Flags are drawn from each team's indexPos, used again as an index into allTeams.
    /// </summary>
    public void loadLiveEventMode(int yourTeamIndex, int opponentTeamIndex, string gameMode)
    {
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        isLiveModeBtnClick = true;

        if (gameMode == "T20")
            Match.mmd.gameMode = GameMode.t20;
        else if (gameMode == "ODI")
            Match.mmd.gameMode = GameMode.oneDay;
        else if (gameMode == "TEST")
        {
            Match.mmd.gameMode = GameMode.testMatch;

            gameMode_ = 0;

            Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
        }
        else
            Match.mmd.gameMode = GameMode.quick;


        teamDataArray = AllTeamData.atd.allTeams;
        eventIndex++;
        yourTeamIndexLiveMode = yourTeamIndex;
        opponentTeamIndexLiveMode = opponentTeamIndex;

        setLiveEventTeamIndexAndFlags(teamDataArray[yourTeamIndexLiveMode].indexPos, teamDataArray[opponentTeamIndexLiveMode].indexPos);
        showScreen(teamSelectionAnim);
    }


    /// <summary>
    /// Special live variant: same mode mapping and flag drawing, but it sets its own flag and
    /// indices, so loadGameSetting and BacktoModeScreen take the special branches.
    /// </summary>
    public void loadSplLiveEventMode(int yourTeamIndex, int opponentTeamIndex, string gameMode)
    {

        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        isSplLiveModeBtnClick = true;

        if (gameMode == "T20")
            Match.mmd.gameMode = GameMode.t20;
        else if (gameMode == "ODI")
            Match.mmd.gameMode = GameMode.oneDay;
        else if (gameMode == "TEST")
        {
            Match.mmd.gameMode = GameMode.testMatch;

            gameMode_ = 0;

            Match.mmd.gameMode.mode = Match.mmd.gameMode.allowedModes[gameMode_];
        }
        else
            Match.mmd.gameMode = GameMode.quick;


        teamDataArray = AllTeamData.atd.allTeams;
        eventIndex1++;
        yourTeamIndexSplLiveMode = yourTeamIndex;
        opponentTeamIndexSplLiveMode = opponentTeamIndex;

        setLiveEventTeamIndexAndFlags(teamDataArray[yourTeamIndexSplLiveMode].indexPos, teamDataArray[opponentTeamIndexSplLiveMode].indexPos);
        showScreen(teamSelectionAnim);
    }


    /// <summary>
    /// Linear search by teamName in the current team list. It returns -1 when no team matches, and
    /// the first match when names repeat.
    /// </summary>
    public int getTeamIndex(string name)
    {
        for (int i = 0; i < teamDataArray.Length; i++)
        {
            if (teamDataArray[i].teamName == name)
                return i;
        }
        return -1;
    }

    /// <summary>
    ///  MultiPlayer methods
    /// </summary>
    public void showTeamStrategyScreen()
    {
    }

    public void showDailyBonusPopUp()
    {
    }


    public void showMPTeamStats()
    {
    }

    public void showMPJoinRoomSCreen()
    {
    }

    /// <summary>
    /// Offline, it shows an error alert and stops. With a session and user id, it opens the
    /// dashboard, sends a player with no team logo to the team selector, and refreshes the wallet
    /// and store config. Without a session it tries to restore one or to log in. The server time
    /// epoch is copied from the client in both session cases.
    /// </summary>
    public void showMPDashBoardScreen()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("Connection Error", "Please check your internet connection", () =>
            {
            }, "OKAY");
            return;
        }
        if (NkSessionMgr.mgr._session != null && !string.IsNullOrEmpty(NkSessionMgr.mgr.userId))
        {
            showScreen(mpDashBoardScreen);
            InstantiateMpDashboardScreen.instance.InstantiatePrefab();
            LoadMPDashBoardScreen.instance.show();
            if (string.IsNullOrEmpty(NkSessionMgr.mgr.profile.team_logo))
            {
                LoadMPDashBoardScreen.instance.currentScreen = screenNames.E_TEAM;
                InstantiateMpTeamSelector.instance.InstantiatePrefab().show_ForNewUser();
            }
            if (MPWallet.instance != null)
            {
                MPWallet.instance.fetchMPWallet();
            }
            if (IAPStoreManager.instance != null)
            {
                IAPStoreManager.instance.fetchMPStoreConfig();
            }
        }
        else
        {
            NkSessionMgr.mgr.RestorSessionAndConnectElseLoginOrRegister();
        }
        ServerTime.instance.serverTimeEpoc = NkSessionMgr.mgr._client.ServerTime;
    }

    public void showMPModeButton(bool calledFromUI)
    {
    }

    /// <summary>
    /// Calls showMPModeButton first, then asks the mode screen, if one exists, to load its match
    /// settings.
    /// </summary>
    public void loadMpMatchSettings()
    {
        Debug.Log("LoadGameMenu::loadMpMatchSettings()", this);
        showMPModeButton(false);
        if (MpModeScreen.instance != null)
        {
            MpModeScreen.instance.mpLoadMatchSettings();
        }
    }

    /// <summary>
    /// Opens team editing on the mode screen and marks it as called from the menu. The analytics
    /// events are sent even if no mode screen exists.
    /// </summary>
    public void showMpTeamCreation()
    {

        showMPModeButton(false);
        if (MpModeScreen.instance != null)
        {
            MpModeScreen.instance.mpLoadEditTeam();
            MpModeScreen.instance.isEditTeamCalledFromMenu = true;
        }


        if (PlayerPrefs.GetInt("TDFirstHomescreen_Team_Creation", 1) == 1)
        {
            Adscalls.instance.TDFirstHomescreen("Team_Creation");
            PlayerPrefs.SetInt("TDFirstHomescreen_Team_Creation", 0);
        }

        Adscalls.instance.TDHomescreen("Team_Creation");
    }

    /// <summary>
    /// Returns from multiplayer mode to the main menu with the click sound.
    /// </summary>
    public void backFromMpMode()
    {
        Debug.Log("backFromMpMode");
        if (Prefences.p.IsSoundActive())
        {
            btnSound.GetComponent<AudioSource>().Play();
        }
        showScreen(mainmenuAnim);
    }

    public void showMPLeaderboardPanel()
    {
    }

    public void showMPMailBox()
    {
    }

    /// <summary>
    /// Badge on the mailbox button. setMailBoxCount shows it with "!" when challenges are waiting.
    /// </summary>
    public GameObject mailBoxCountGO;

    /// <summary>
    /// No logo, or "logo-white", hides the badge. With a session, the active challenge count is
    /// fetched asynchronously: 0 or an error hides the badge, and any positive count shows "!"
    /// rather than the number. With a logo but no session, the badge is left unchanged.
    /// </summary>
    public void setMailBoxCount()
    {


        Debug.Log("setMailBoxCount");
        if (string.IsNullOrEmpty(NkSessionMgr.mgr.profile.team_logo) || NkSessionMgr.mgr.profile.team_logo == "logo-white")
        {
            mailBoxCountGO.SetActive(false);
        }
        else
        {
            if (NkSessionMgr.mgr._session != null && !string.IsNullOrEmpty(NkSessionMgr.mgr.userId))
            {

                DataStorage.getACtiveChallengesCount(NkSessionMgr.mgr._client, NkSessionMgr.mgr.userId, (count) =>
                {
                    Debug.Log("count is ::: " + count);
                    if (count == 0)
                    {
                        mailBoxCountGO.SetActive(false);

                    }
                    else
                    {
                        if (!mailBoxCountGO.activeSelf)
                        {
                            mailBoxCountGO.SetActive(true);

                        }
                        Text count_T = mailBoxCountGO.GetComponentInChildren<Text>();
                        count_T.text = "!";
                    }
                }, (objError) =>
                {
                    mailBoxCountGO.SetActive(false);
                });
            }            
        }
    }

    /// <summary>
    /// Waits one second after Start before the first badge check.
    /// </summary>
    IEnumerator getMailBoxCount()
    {
        Debug.Log("getMailBoxCount");
        yield return new WaitForSeconds(1);
        setMailBoxCount();
    }

    /// <summary>
    /// Waits four seconds before refreshing the user HUD.
    /// </summary>
    IEnumerator setUserHud()
    {
        yield return new WaitForSeconds(4f);
        UserHudScreen.instance.refresh();
    }

    /// <summary>
    /// Refreshes the HUD at once, and only if the HUD instance exists.
    /// </summary>
    void setUserHudM()
    {
        if (UserHudScreen.instance != null)
        {
            UserHudScreen.instance.refresh();
        }
    }



    /// <summary>
    /// Opens the offer wall with a new observer object, then records the first-time and per-press
    /// analytics events.
    /// </summary>
    public void onClickOfferWall()
    {
        NAZARASDK.Offerwall.showOfferwall(new FyberObserver());

        if (PlayerPrefs.GetInt("TDFirstHomescreen_OfferWall", 1) == 1)
        {
            Adscalls.instance.TDFirstHomescreen("OfferWall", "OfferWall");
            PlayerPrefs.SetInt("TDFirstHomescreen_OfferWall", 0);
        }

        Adscalls.instance.TDHomescreen("OfferWall");
    }
    public void onClickMpButtonInfo()
    {
    }
}
