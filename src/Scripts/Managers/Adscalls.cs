/*
 * Runs as a scene singleton that turns rewarded-ad completion into in-game rewards and forwards
 * session, match and multiplayer telemetry to two event sinks, Analytics.TDLogEvent and
 * appICE.tagEvent. Start launches a one-shot connectivity probe whose result lands in the static
 * internetStatus through the isInternetConnected delegate. Many event methods return without
 * sending while that flag is false, including before the probe has finished. An ad that finishes
 * on another thread only raises a flag; Update then runs the reward dispatch on the main thread,
 * keyed by the placement string on BeltarixSDKML.instance. Each event method builds a fresh string
 * dictionary, and each sink is called only when its own TestingManager switch is on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Threading;

using SydaTec;
using static SydaTec.NAZARASDK;
using semusi;
using UnityEngine.Events;

/// <summary>
/// Other scripts reach this component through the static instance, so it has to be awake before any
/// of them call in. Because internetStatus starts false and is only set when the probe coroutine
/// completes, events raised in the first moments after Start are dropped by the methods that check
/// it. Some methods also keep state across calls: the session start time and control-scheme strings
/// live in fields, and one-time flags live in PlayerPrefs.
/// </summary>
public class Adscalls : MonoBehaviour
{
    /// <summary>
    /// Multicast callback invoked once with the probe result, true when the request finished
    /// without an error. checkInternetConnection adds internetcallback to it before sending, and
    /// any other handler subscribed before the request completes is called as well.
    /// </summary>
    public Action<bool> isInternetConnected;
    
    /// <summary>
    /// Singleton reference assigned in Awake. If two instances exist, every caller sees the one
    /// whose Awake ran last.
    /// </summary>
    public static Adscalls instance = null;

    /// <summary>
    /// Static connectivity flag read by the event methods. It keeps its default of false until
    /// internetcallback stores the probe result. Nothing in this class probes again afterwards, so
    /// that one result holds for the rest of the run unless other code writes this public field.
    /// </summary>
    public static bool internetStatus;

    /// <summary>
    /// Name of the Application.installMode value captured in Start. It is sent only with
    /// First_EPIC_screen_Open, as Installation_Source.
    /// </summary>
    string installationSource;

    /// <summary>
    /// Set in Start to the thread Unity runs Start on, which is its main thread.
    /// </summary>
    public Thread mainThread = null;
    /// <summary>
    /// Hand-off flag between OnAdFinished_OnSomeOtherThread and Update. Setting it queues one run
    /// of OnAdFinished_OnMainThread for the next frame. Several sets before that frame collapse
    /// into a single run, because this is a bool and not a counter.
    /// </summary>
    public bool runOnAdFinishedInNextUpdate;

    /// <summary>
    /// Seconds between TDStart_session and TDEnd_Session, formatted as text by TDEnd_Session and
    /// sent as session_Time.
    /// </summary>
    string totalSessionTime;
    /// <summary>
    /// Stamped with local time by TDStart_session. If TDEnd_Session runs with no earlier start,
    /// this still holds the default DateTime, and the computed session length is the whole span
    /// since that default, a very large number.
    /// </summary>
    DateTime sessionStartTime;
    /// <summary>
    /// Public flag that TDEnd_Session reports as Yes or No. TDStart_session resets it to false, so
    /// it covers only changes made after the latest session start.
    /// </summary>
    public bool didPLayerChangeControlScheme = false;

    /// <summary>
    /// Last control-scheme text, WithPowerBar or Normal. Every method that takes
    /// advanceControlScheme writes it, and it is written before the connectivity check, so it
    /// updates even when the event itself is not sent.
    /// </summary>
    string controlScheme;
    /// <summary>
    /// Yes or No text form of didPLayerChangeControlScheme, filled in by TDEnd_Session just before
    /// the payload is built.
    /// </summary>
    string didPlayerChangedControlScheme;

    void Awake()
    {
        // Registering in Awake rather than in Start makes instance available to the Start methods
        // of other components loaded with the same scene, because Unity runs their Awake calls
        // before any Start.
        Adscalls.instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Starts the connectivity probe. It runs across several frames, so internetStatus is still
        // false when Start returns.
        StartCoroutine(checkInternetConnection());
        // Captured here because Unity always calls Start on its main thread.
        mainThread = Thread.CurrentThread;
        // ToString gives the enum member name, which is stored as text for the first-screen event.
        installationSource = Application.installMode.ToString();
    }

    void Update()
    {
        // Polled every frame. The ad callback may arrive off the main thread, where Unity objects
        // and UI must not be touched, so the reward work is deferred to this point.
        if (runOnAdFinishedInNextUpdate)
        {
            // Cleared before the handler runs, so each queued request is served once and a handler
            // that throws is not retried on every frame.
            runOnAdFinishedInNextUpdate = false;
            OnAdFinished_OnMainThread();
        }
    }

    /// <summary>
    /// Applies the reward for the ad placement stored in BeltarixSDKML.instance.vidoePlace. The
    /// checks are exact, case-sensitive string matches tried in order. A placement that matches
    /// none grants nothing but is still cleared at the end. This has to run on the main thread
    /// because the branches touch UI, inventory and Time.timeScale; callers on other threads go
    /// through OnAdFinished_OnSomeOtherThread instead.
    /// </summary>
    public void OnAdFinished_OnMainThread()
    {
        // Coin reward. A fixed 50 coins is added and the same 50 is formatted into the
        // notification, so the two numbers must change together.
        if (BeltarixSDKML.instance.vidoePlace == "reward")
        {
            CoinManagement.instance.addCoins(50);
            // string.Format puts 50 into the {0} slot, so the player reads You Just Earned 50
            // Coins.
            NotificationMessage.nm.ComeAndShow(string.Format("You Just Earned {0} Coins", 50));
        }
        else if (BeltarixSDKML.instance.vidoePlace == "battingToss")
        {
            // The toss placements grant no item. They pass control to the toss screen as if the
            // batting or bowling button had been chosen.
            Toss_Controller.instance.selectBattingBtn();
        }
        else if (BeltarixSDKML.instance.vidoePlace == "bowlingToss")
        {
            Toss_Controller.instance.selectBowlingBtn();
        }
        else if (BeltarixSDKML.instance.vidoePlace == "helicopterShot")
        {
            // Shot and ball placements share one pattern: add one to an inventory counter, persist
            // it with setInventory, refresh the displayed counts, then offer the item in a modal
            // alert. For example, if helicopters is 2, it becomes 3 before the alert appears.
            InventoryData.instance.helicopters += 1;
            // Persisting before the alert opens means the grant is already stored whatever the
            // player does with the alert.
            InventoryData.instance.setInventory();
            // Refreshes the in-game counts so the new total is visible behind the alert.
            InGameIAPElements.instance.refreshIAPInventoryText();

            // The item is only put to use from the alert's OKAY callback. That callback sets
            // Time.timeScale to 0.9, plays the button sound, and then calls the batting panel's
            // handler for the same shot.
            ModalPanel.Instance().Alert("You Succesfully Got 1 Helicopter Shot.", () =>
            {
                Time.timeScale = 0.9f;
               SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                BattingPanel.instance.helicopterShotBtn();
            }, "OKAY");

        }
        else if (BeltarixSDKML.instance.vidoePlace == "scoopShot")
        {
            // Same grant-and-alert steps as the helicopter branch, applied to the scoops counter
            // and the scoop shot handler.
            InventoryData.instance.scoops += 1;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();

            ModalPanel.Instance().Alert("You Succesfully Got 1 Scoop Shot.", () =>
            {
                Time.timeScale = 0.9f;
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                BattingPanel.instance.scoopShotBtn();
            }, "OKAY");
        }
        else if (BeltarixSDKML.instance.vidoePlace == "uppercutShot")
        {
            // Same grant-and-alert steps, applied to the upper_Cuts counter and the uppercut shot
            // handler.
            InventoryData.instance.upper_Cuts += 1;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();

            ModalPanel.Instance().Alert("You Succesfully Got 1 Uppercut Shot.", () =>
            {
                Time.timeScale = 0.9f;
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                BattingPanel.instance.upperCutShotBtn();
            }, "OKAY");
        }
        else if (BeltarixSDKML.instance.vidoePlace == "reverseShot")
        {
            // Same grant-and-alert steps, applied to the reverses counter and the reverse shot
            // handler.
            InventoryData.instance.reverses += 1;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();

            ModalPanel.Instance().Alert("You Succesfully Got 1 Reverse Shot.", () =>
            {
                Time.timeScale = 0.9f;
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                BattingPanel.instance.reverseShotBtn();
            }, "OKAY");
        }
        else if (BeltarixSDKML.instance.vidoePlace == "googlyBall")
        {
            // Ball placements follow the same grant-and-alert steps as the shot placements but
            // hand off to SpecialBallPanel instead of BattingPanel.
            InventoryData.instance.googlys += 1;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();

            ModalPanel.Instance().Alert("You Succesfully Got 1 Googly Ball.", () =>
            {
                Time.timeScale = 0.9f;
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                SpecialBallPanel.instance.googlyBtn();
            }, "OKAY");
        }
        else if (BeltarixSDKML.instance.vidoePlace == "flipperBall")
        {
            // Same ball pattern for the flippers counter; the alert callback calls flipperBtn.
            InventoryData.instance.flippers += 1;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();

            ModalPanel.Instance().Alert("You Succesfully Got 1 Flipper Ball.", () =>
            {
                Time.timeScale = 0.9f;
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                SpecialBallPanel.instance.flipperBtn();
            }, "OKAY");
        }
        else if (BeltarixSDKML.instance.vidoePlace == "carromBall")
        {
            // Same ball pattern for the carrom_Bowls counter; the alert callback calls carromBtn.
            InventoryData.instance.carrom_Bowls += 1;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();

            ModalPanel.Instance().Alert("You Succesfully Got 1 Carrom Ball.", () =>
            {
                Time.timeScale = 0.9f;
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                SpecialBallPanel.instance.carromBtn();
            }, "OKAY");
        }
        else if (BeltarixSDKML.instance.vidoePlace == "doosraBall")
        {
            // Same ball pattern for the doosras counter; the alert callback calls doosraBtn.
            InventoryData.instance.doosras += 1;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();

            ModalPanel.Instance().Alert("You Succesfully Got 1 Doosra Ball.", () =>
            {
                Time.timeScale = 0.9f;
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                SpecialBallPanel.instance.doosraBtn();
            }, "OKAY");
        }
        else if (BeltarixSDKML.instance.vidoePlace == "yorkerBall")
        {
            // Same ball pattern for the yorkers counter; the alert callback calls yorkerBtn.
            InventoryData.instance.yorkers += 1;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();

            ModalPanel.Instance().Alert("You Succesfully Got 1 Yorker Ball.", () =>
            {
                Time.timeScale = 0.9f;
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                SpecialBallPanel.instance.yorkerBtn();
            }, "OKAY");
        }
        else if (BeltarixSDKML.instance.vidoePlace == "reverse_SwingsBall")
        {
            // Same ball pattern for the reverse_Swings counter; the alert callback calls
            // reverseSwingBtn.
            InventoryData.instance.reverse_Swings += 1;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();

            ModalPanel.Instance().Alert("You Succesfully Got 1 Reverse Swing Ball.", () =>
            {
                Time.timeScale = 0.9f;
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
                SpecialBallPanel.instance.reverseSwingBtn();
            }, "OKAY");
        }
        else if (BeltarixSDKML.instance.vidoePlace == "autoPlay10")
        {
            // The autoplay placements hand the whole reward to AutoPlayScreen callbacks and change
            // no inventory here.
            AutoPlayScreen.instance.callback_rewardedAutoplay10();
        }
        else if (BeltarixSDKML.instance.vidoePlace == "autoPlayInning")
        {
            AutoPlayScreen.instance.callback_rewardedAutoplayInning();
        }
        else if (BeltarixSDKML.instance.vidoePlace == "resumeNowBtnTestMode")
        {
            // Null-checked because the day-status summary may not exist when this placement
            // finishes. Without one, the placement grants nothing.
            if (InningSummary.dayStatusInstance != null)
                InningSummary.dayStatusInstance.isWaitedFOrTimeOut = true;
        }
        // Clearing the placement after every dispatch stops a second completion callback from
        // granting the same reward again, unless a new placement is set first.
        BeltarixSDKML.instance.vidoePlace = string.Empty;
    }



    /// <summary>
    /// Entry point for ad callbacks that may arrive on a worker thread. It only sets the flag that
    /// Update reads, so the reward runs on the next frame and not during this call.
    /// </summary>
    public void OnAdFinished_OnSomeOtherThread()
    {
        runOnAdFinishedInNextUpdate = true;
    }

    /// <summary>
    /// Probes connectivity with a single request made through the WWW class and reports the outcome
    /// through isInternetConnected. Any error reported by the request counts as offline. There is
    /// no timeout or retry here, so the result arrives whenever the request ends.
    /// </summary>
    IEnumerator checkInternetConnection()
    {
        // Subscribed inside the coroutine, so each run of this coroutine adds another copy of
        // internetcallback. Start runs it once.
        isInternetConnected += internetcallback;

        WWW www = new WWW("http://www.google.com");
        // Yielding a WWW pauses the coroutine until the download completes or fails.
        yield return www;
        // A non-null error means the request failed and is reported as false. The null checks on
        // the delegate cover the case where other code has replaced this public field.
        if (www.error != null)
        {
            if (isInternetConnected != null)
            {
                isInternetConnected(false);
            }
        }
        else if (isInternetConnected != null)
        {
            isInternetConnected(true);
        }
    }

    /// <summary>
    /// Stores the probe result in the static internetStatus and logs it. Both branches assign the
    /// same value, so the net effect is internetStatus = status.
    /// </summary>
    void internetcallback(bool status)
    {
        Debug.Log("intenet status :" + status);

        if (status)
        {
            internetStatus = status;
        }
        else
        {
            internetStatus = status;
        }
    }

    /// <summary>
    /// Reads install attribution data and returns its utm_source entry. For example, install data
    /// holding utm_source = campaignA returns campaignA. A null dictionary, a missing key or a null
    /// value each give an empty string, and only the missing-key case is logged.
    /// </summary>
    public String getAcqusitionData()
    {

        Dictionary<string, string> installData = Acquisition.getInstallData();

        string value = string.Empty;
        // A null result from Acquisition.getInstallData skips straight to the empty return, with
        // no log line.
        if (installData != null)
        {
            if (installData.ContainsKey("utm_source"))
            {
                value = installData["utm_source"];
                // A present key with a null value falls through to the empty-string return, so
                // callers never get null from this method.
                if (value != null)
                    return value;
            }
            else
            {
                UnityEngine.Debug.Log("Install data dosen's has utm_source key");
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Sends First_EPIC_screen_Open without checking internetStatus, unlike most methods here.
    /// Instead it reports the current flag as User_type: Online when true, Offline when false.
    /// </summary>
    public void TDFirst_EC_screen_Open()
    {
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        // The date, time, version, user and session values come from Util getters, called fresh
        // for every event, so each payload reflects the moment it was built.
        eventValues["date"] = Util.getCurrentDate();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        // The acquisition source comes from getAcqusitionData, so it is empty when the install
        // data has no utm_source.
        eventValues["acquisition_Source"] = this.getAcqusitionData();
        eventValues["Installation_Source"] = installationSource;
        eventValues["User_type"] = internetStatus ? "Online" : "Offline";
        // Pattern used throughout: each sink has its own TestingManager switch, and a disabled
        // switch logs an error instead of sending. The two sinks can therefore be turned off
        // independently, and one payload may reach one sink, both or neither.
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_EPIC_screen_Open", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        // The appICE branch receives the same dictionary object that was just passed to the TD
        // sink.
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_EPIC_screen_Open", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #region First_EC_Screen_Abandon
    /// <summary>
    /// Abandon event that carries only the date, user and session identifiers.
    /// </summary>
    public void TDFirst_EC_screen_abandon()
    {
        // Connectivity gate repeated in most methods. While internetStatus is false, nothing is
        // built, sent or logged, so offline events are dropped and not queued.
        if (internetStatus == false)
        {
            return;
        }
        // A fresh dictionary per call, so keys from one event never leak into another.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_EPIC_screen_abandon", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_EPIC_screen_abandon", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region GooglePlayservices
    /// <summary>
    /// Records a caller-supplied action string under First_google_play_services, together with the
    /// usual date, version, user and session identifiers.
    /// </summary>
    public void TDFirst_google_play_services(string action)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        // The action text is forwarded unchanged; no check is made on its value.
        eventValues["action"] = action;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_google_play_services", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_google_play_services", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_HasPlayerSelected_Tutorial
    /// <summary>
    /// Same payload shape as the play-services event, common identifiers plus the caller's action,
    /// sent as First_HasPlayerSelected_Tutorial.
    /// </summary>
    public void TDFirst_HasPlayerSelected_Tutorial(string action)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_HasPlayerSelected_Tutorial", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_HasPlayerSelected_Tutorial", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_HasPlayerSelected_Tutorial_OnMenu
    /// <summary>
    /// Same payload shape again under the First_HasPlayerSelected_Tutorial_OnMenu event name, so
    /// the two tutorial-choice events can be told apart only by name.
    /// </summary>
    public void TDFirst_HasPlayerSelected_Tutorial_OnMenu(string action)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_HasPlayerSelected_Tutorial_OnMenu", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_HasPlayerSelected_Tutorial_OnMenu", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_Tutorial
    /// <summary>
    /// Tutorial summary event. Every count arrives already formatted as a string, so the caller
    /// decides the format and the values are forwarded as given.
    /// </summary>
    public void TDFirst_Tutorial(string action, string Balls_to_complete, string Number_of_6_Runs, string Number_of_4_Runs, string Number_of_3_Runs, string Number_of_2_Runs, string Number_of_1_Runs)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        // The six tutorial values go in under their own parameter names, so a rename of a
        // parameter here does not change the keys, which are the quoted literals.
        eventValues["action"] = action;
        eventValues["Balls_to_complete"] = Balls_to_complete;
        eventValues["Number_of_6_Runs"] = Number_of_6_Runs;
        eventValues["Number_of_4_Runs"] = Number_of_4_Runs;
        eventValues["Number_of_3_Runs"] = Number_of_3_Runs;
        eventValues["Number_of_2_Runs"] = Number_of_2_Runs;
        eventValues["Number_of_1_Runs"] = Number_of_1_Runs;


        // Unlike most of the other methods, a disabled TD switch here logs nothing; only the
        // appICE branch has an error log.
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_Tutorial", eventValues);
        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_Tutorial", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Start_session
    /// <summary>
    /// Marks the start of a session for TDEnd_Session to measure against.
    /// </summary>
    public void TDStart_session()
    {
        // The start time and the changed-scheme flag are reset before the connectivity check.
        // Session length and the Yes/No flag therefore stay correct even when this start event is
        // not sent.
        sessionStartTime = System.DateTime.Now;
        didPLayerChangeControlScheme = false;
        if (internetStatus == false)
        {
            return;
        }
        // Only reached when online, so the payload below is built only for sessions that can be
        // sent.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        // The lifetime session number and day come from Util and are converted with ToString, so a
        // value of 12 appears as 12.
        eventValues["lifetime_Session_Number"] = Util.getLifeTimeSessionNumber().ToString();
        eventValues["lifetime_Day"] = Util.getLifeTimeDay().ToString();
        // Currency is the stored totalCoins value. PlayerPrefs.GetInt returns 0 when the key has
        // never been written, so a new install reports 0.
        eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
        // Because the gate above has already returned when offline, User_type is always Online for
        // this event.
        eventValues["User_type"] = internetStatus ? "Online" : "Offline";
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Start_session", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Start_session", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region End_Session

    /// <summary>
    /// Closes the session started by TDStart_session. The session length, control scheme and
    /// changed-scheme flag are all computed before the connectivity check, so the fields hold
    /// current values even when nothing is sent.
    /// </summary>
    public void TDEnd_Session(string pageBeforeExit, string adImpact, bool advanceControlScheme)
    {
        // TotalSeconds is a double, so the text can carry a fraction. A start at 10:00:00.0 and an
        // end at 10:05:30.5 give 330.5.
        totalSessionTime = (DateTime.Now - sessionStartTime).TotalSeconds.ToString();
        // advanceControlScheme true maps to WithPowerBar and false to Normal, the same mapping
        // used by the match methods below.
        if (advanceControlScheme)
        {
            controlScheme = "WithPowerBar";
        }
        else
        {
            controlScheme = "Normal";
        }
        // Converts the public bool into the Yes or No text that the payload expects.
        if (didPLayerChangeControlScheme)
        {
            didPlayerChangedControlScheme = "Yes";
        }
        else
        {
            didPlayerChangedControlScheme = "No";
        }
        if (internetStatus == false)
        {
            return;
        }
        // From here the payload mixes shared identifiers with the caller's exit page and ad-impact
        // strings and the three session values computed above.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["lifetime_Session_Number"] = Util.getLifeTimeSessionNumber().ToString();
        eventValues["lifetime_Day"] = Util.getLifeTimeDay().ToString();
        eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
        eventValues["session_Time"] = totalSessionTime;
        // pageBeforeExit and adImpact are caller strings passed through unchanged.
        eventValues["previous_page_of_user_before_exit"] = pageBeforeExit;
        eventValues["Ad_Impact"] = adImpact;
        eventValues["DidplayerChangeControlScheme"] = didPlayerChangedControlScheme;
        eventValues["ControlScheme"] = controlScheme;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("End_Session", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("End_Session", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_Post_Match_Screen
    /// <summary>
    /// Post-match screen event. action and retry are caller-formatted strings; retry goes out as
    /// Retry_Yes_No.
    /// </summary>
    public void TDFirst_Post_Match_Screen(string action, string retry)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;
        eventValues["Retry_Yes_No"] = retry;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_Post_Match_Screen", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_Post_Match_Screen", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Post_Match_Screen
    /// <summary>
    /// Same payload as TDFirst_Post_Match_Screen, differing only in the event name, so the caller
    /// decides which of the two applies.
    /// </summary>
    public void TDPost_Match_Screen(string action, string retry)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;
        eventValues["Retry_Yes_No"] = retry;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Post_Match_Screen", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Post_Match_Screen", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_Homescreen
    /// <summary>
    /// Sends the caller's action under First_Homescreen together with the date, version, user and
    /// session identifiers.
    /// </summary>
    public void TDFirstHomescreen(string action, string type = "")
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_Homescreen", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_Homescreen", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Homescreen
    /// <summary>
    /// Repeat-visit counterpart of TDFirstHomescreen, with the same keys and a different event
    /// name.
    /// </summary>
    public void TDHomescreen(string action)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Homescreen", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Homescreen", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_Match_start
    /// <summary>
    /// First match start event. The control scheme is written to the shared field first, then the
    /// payload adds the match setup strings exactly as passed.
    /// </summary>
    public void TDFirst_Match_start(string batting_bowling, string player_team, string ai_team, string overs, string typeOfMatch, bool advanceControlScheme)
    {
        // Writing controlScheme here also changes what a later TDEnd_Session reports if it is
        // called without its own value for the scheme.
        if (advanceControlScheme)
        {
            controlScheme = "WithPowerBar";
        }
        else
        {
            controlScheme = "Normal";
        }
        if (internetStatus == false)
        {
            return;
        }
        // Lifetime counters and the stored coin total are read at the moment of the call, so they
        // describe the state at match start.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["lifetime_Session_Number"] = Util.getLifeTimeSessionNumber().ToString();
        eventValues["lifetime_Day"] = Util.getLifeTimeDay().ToString();
        eventValues["Batting_Bowling"] = batting_bowling;
        eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
        eventValues["Player_Team"] = player_team;
        eventValues["AI_Team"] = ai_team;
        eventValues["Overs"] = overs;
        eventValues["Type_Of_Match"] = typeOfMatch;
        // The payload takes the scheme from the shared field, which this method has just set, so
        // it always matches the advanceControlScheme argument.
        eventValues["ControlScheme"] = controlScheme;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_Match_start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_Match_start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Live_Event_Match_start
    /// <summary>
    /// Live-event match start. Control-scheme handling is the same as in the other start methods,
    /// with Series and Match in place of the lifetime counters and match type.
    /// </summary>
    public void TDLive_Event_Match_start(string batting_bowling, string player_team, string ai_team, string overs, string series, string match, bool advanceControlScheme)
    {
        if (advanceControlScheme)
        {
            controlScheme = "WithPowerBar";
        }
        else
        {
            controlScheme = "Normal";
        }
        if (internetStatus == false)
        {
            return;
        }
        // No lifetime_Session_Number or lifetime_Day keys are built for this event.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Batting_Bowling"] = batting_bowling;
        eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
        eventValues["Player_Team"] = player_team;
        eventValues["AI_Team"] = ai_team;
        eventValues["Overs"] = overs;
        eventValues["Series"] = series;
        eventValues["Match"] = match;
        eventValues["ControlScheme"] = controlScheme;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Live_Event_Match_start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Live_Event_Match_start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Match_start
    /// <summary>
    /// Repeat-match counterpart of TDFirst_Match_start, with identical keys.
    /// </summary>
    public void TDMatch_start(string batting_bowling, string player_team, string ai_team, string overs, string typeOfMatch, bool advanceControlScheme)
    {
        if (advanceControlScheme)
        {
            controlScheme = "WithPowerBar";
        }
        else
        {
            controlScheme = "Normal";
        }
        if (internetStatus == false)
        {
            return;
        }
        // Keys and value sources match TDFirst_Match_start line for line, so a change to one
        // payload usually has to be copied to the other.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["lifetime_Session_Number"] = Util.getLifeTimeSessionNumber().ToString();
        eventValues["lifetime_Day"] = Util.getLifeTimeDay().ToString();
        eventValues["Batting_Bowling"] = batting_bowling;
        eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
        eventValues["Player_Team"] = player_team;
        eventValues["AI_Team"] = ai_team;
        eventValues["Overs"] = overs;
        eventValues["Type_Of_Match"] = typeOfMatch;
        eventValues["ControlScheme"] = controlScheme;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Match_start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Match_start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_Match_End
    /// <summary>
    /// End-of-match event with the batting breakdown. The int counters are converted with ToString;
    /// the run counts and balls faced arrive as strings and are passed through.
    /// </summary>
    public void TDFirst_Match_End(string result, string type_of_match, string runs, string difficulty, string baller_who_dismissed, string balls_faced, string no_4, string no_6, string no_3, string no_2, string no_1, string dismissal_mode, string playerTeam, string aiTeam, string totalOvers, bool advanceControlScheme, int nobPM, int nobUFPS, int countLS, int countGS, int countDS)
    {
        if (advanceControlScheme)
        {
            controlScheme = "WithPowerBar";
        }
        else
        {
            controlScheme = "Normal";
        }
        if (internetStatus == false)
        {
            return;
        }
        // This payload carries time_current but no date key, unlike the start events.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
        // The result argument is sent under the action key.
        eventValues["action"] = result;
        eventValues["runs"] = runs;
        eventValues["difficulty"] = difficulty;
        eventValues["baller_who_dismissed"] = baller_who_dismissed;
        eventValues["balls_faced"] = balls_faced;
        eventValues["Number_of_4_Runs"] = no_4;
        eventValues["Number_of_6_Runs"] = no_6;
        eventValues["Number_of_3_Runs"] = no_3;
        eventValues["Number_of_2_Runs"] = no_2;
        eventValues["Number_of_1_Runs"] = no_1;
        eventValues["dismissal_mode"] = dismissal_mode;
        eventValues["player_team"] = playerTeam;
        eventValues["ai_team"] = aiTeam;
        eventValues["total_Overs"] = totalOvers;
        eventValues["ControlScheme"] = controlScheme;
        // The int counters are sent under NOB_forPlayerHasMovement, NOB_usedforPowerBar and the
        // three Countfor keys. A value of 0 is sent as 0 and is not left out.
        eventValues["NOB_forPlayerHasMovement"] = nobPM.ToString();
        eventValues["NOB_usedforPowerBar"] = nobUFPS.ToString();
        eventValues["CountforLoftedShots"] = countLS.ToString();
        eventValues["CountforGroundShot"] = countGS.ToString();
        eventValues["CountforDefensiveShots"] = countDS.ToString();
        eventValues["Type_Of_Match"] = type_of_match;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("First_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Live_Event_Match_End
    /// <summary>
    /// Live-event match end. Its payload holds the result, reward, runs, difficulty, balls faced,
    /// teams, overs, series, match, match time, control scheme and batting/bowling choice.
    /// </summary>
    public void TDLive_Event_Match_End(string result, string reward_won, string runs, string difficulty, string balls_faced, string no_4, string no_6, string no_3, string no_2, string no_1, string playerTeam, string aiTeam, string totalOvers, string series, string match, string match_time, bool advanceControlScheme, int nobPM, int nobUFPS, int countLS, int countGS, int countDS, string batting_bowling)
    {
        if (advanceControlScheme)
        {
            controlScheme = "WithPowerBar";
        }
        else
        {
            controlScheme = "Normal";
        }
        if (internetStatus == false)
        {
            return;
        }
        // Like the other end events it stamps time_current and has no date key.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
        eventValues["action"] = result;
        eventValues["runs"] = runs;
        eventValues["difficulty"] = difficulty;
        eventValues["balls_faced"] = balls_faced;
        eventValues["player_team"] = playerTeam;
        eventValues["ai_team"] = aiTeam;
        eventValues["total_Overs"] = totalOvers;
        eventValues["Series"] = series;
        eventValues["Match"] = match;
        eventValues["Live_Match_Time"] = match_time;
        eventValues["ControlScheme"] = controlScheme;
        eventValues["reward_won"] = reward_won;
        eventValues["Batting_Bowling"] = batting_bowling;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Live_Event_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Live_Event_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Match_End
    /// <summary>
    /// Match end event with the same keys as TDFirst_Match_End. Here the connectivity check wraps
    /// the send instead of returning early, so the three debug lines after the block run whether or
    /// not the event was sent.
    /// </summary>
    public void TDMatch_End(string result, string type_of_match, string runs, string difficulty, string baller_who_dismissed, string balls_faced, string no_4, string no_6, string no_3, string no_2, string no_1, string dismissal_mode, string playerTeam, string aiTeam, string totalOvers, bool advanceControlScheme, int nobPM, int nobUFPS, int countLS, int countGS, int countDS)
    {
        if (advanceControlScheme)
        {
            controlScheme = "WithPowerBar";
        }
        else
        {
            controlScheme = "Normal";
        }
        if (internetStatus)
        {
            // Only built when online. The key set and value sources are the same as in
            // TDFirst_Match_End.
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["time_current"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["user_id"] = Util.getUserId();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
            eventValues["action"] = result;
            eventValues["runs"] = runs;
            eventValues["difficulty"] = difficulty;
            eventValues["baller_who_dismissed"] = baller_who_dismissed;
            eventValues["balls_faced"] = balls_faced;
            eventValues["Number_of_4_Runs"] = no_4;
            eventValues["Number_of_6_Runs"] = no_6;
            eventValues["Number_of_3_Runs"] = no_3;
            eventValues["Number_of_2_Runs"] = no_2;
            eventValues["Number_of_1_Runs"] = no_1;
            eventValues["dismissal_mode"] = dismissal_mode;
            eventValues["player_team"] = playerTeam;
            eventValues["ai_team"] = aiTeam;
            eventValues["total_Overs"] = totalOvers;
            eventValues["ControlScheme"] = controlScheme;
            eventValues["NOB_forPlayerHasMovement"] = nobPM.ToString();
            eventValues["NOB_usedforPowerBar"] = nobUFPS.ToString();
            eventValues["CountforLoftedShots"] = countLS.ToString();
            eventValues["CountforGroundShot"] = countGS.ToString();
            eventValues["CountforDefensiveShots"] = countDS.ToString();
            eventValues["Type_Of_Match"] = type_of_match;

            if (TestingManager.instance.enableTDEvents)
            {

                Analytics.TDLogEvent("Match_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {

                appICE.tagEvent("Match_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        // Debug output only. It goes through LogError, so these lines appear as errors in the
        // console even when the event was sent normally.
        Debug.LogError(controlScheme + " nobUFPS" + nobUFPS + " nobPM:" + nobPM + "  countLS:" + countLS + " countGS:" + countGS + " countLS:" + countLS + " balls_faced" + balls_faced + " totalOvers" + totalOvers);
        Debug.LogError("MAJ_TD_EVENT" + "Match_End");
        Debug.LogError("TDChallenge_End   " + result + "  " + runs + "  " + baller_who_dismissed + "  " + balls_faced + "        " + dismissal_mode);

    }
    #endregion

    #region Reward_Score_Post
    /// <summary>
    /// Leaderboard score post event. It has no connectivity gate and no appICE branch, so the
    /// payload goes to Analytics.TDLogEvent alone whenever the TD switch is on, online or not.
    /// </summary>
    public void TDReward_Score_Post_(string device_id, string nakama_owner_id, string leaderboard_type, string leaderboard_id, string Score, string challenge_id)
    {
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["device_id"] = device_id;
        eventValues["nakama_owner_id"] = nakama_owner_id;
        eventValues["leaderboard_type"] = leaderboard_type;
        eventValues["leaderboard_id"] = leaderboard_id;
        eventValues["Score"] = Score;
        eventValues["challenge_id"] = challenge_id;

        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("Reward_Score_Post", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        Debug.LogError("MAJ_TD_EVENT" + "TDReward_Score_Post_" + eventValues);
    }
    #endregion

    #region TDMailbox
    /// <summary>
    /// Mailbox event. It reads the multiplayer wallet balance at send time, so MPWallet.instance
    /// and its fetched wallet must already exist whenever this is called while online.
    /// </summary>
    public void TDMailbox(string action)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        // walletAmount is converted with ToString, so the text follows that value type's default
        // formatting.
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["action"] = action;

        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("Mailbox", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {

            appICE.tagEvent("Mailbox", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
        Debug.Log("MAJ_TD_EVENT" + "Mailbox" + eventValues);
    }
    #endregion

    #region First_Leaderboard_Reward_Claim
    /// <summary>
    /// Leaderboard reward claim event. The leaderboard type and the two claim strings are sent
    /// together with the current wallet balance.
    /// </summary>
    public void TDLeaderboard_Reward_Claim(string Leaderboard_type, string Leaderboard_score, string Leaderboard_Rank, string Reward_claim, string Reward_claim_click)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["Leaderboard_type"] = Leaderboard_type;
        eventValues["Reward_claim"] = Reward_claim;
        eventValues["Reward_claim_click"] = Reward_claim_click;
        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("Leaderboard_Reward_Claim", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {

            appICE.tagEvent("Leaderboard_Reward_Claim", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
        Debug.Log("MAJ_TD_EVENT" + "Leaderboard_Reward_Claim" + eventValues);
    }
    #endregion
    #region First_Leaderboard_Reward_Form
    /// <summary>
    /// Same payload as TDLeaderboard_Reward_Claim under the Leaderboard_Reward_Form event name.
    /// </summary>
    public void TDLeaderboard_Reward_Form(string Leaderboard_type, string Leaderboard_score, string Leaderboard_Rank, string Reward_claim, string Reward_claim_click)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["Leaderboard_type"] = Leaderboard_type;
        eventValues["Reward_claim"] = Reward_claim;
        eventValues["Reward_claim_click"] = Reward_claim_click;
        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("Leaderboard_Reward_Form", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {

            appICE.tagEvent("Leaderboard_Reward_Form", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
        Debug.Log("MAJ_TD_EVENT" + "Leaderboard_Reward_Form" + eventValues);
    }
    #endregion
    #region Multiplayer_Receiver_End
    /// <summary>
    /// Multiplayer match end for the receiving side. Before building the payload it tallies the
    /// receiving team's roster by role.
    /// </summary>
    public void TDMultiplayer_Receiver_End(string result, string totalOvers, Team reciverTeam, int betAmount)
    {
        if (internetStatus == false)
        {

            return;
        }
        var batsmanCount = 0;
        var allRounderCount = 0;
        var bowlerCount = 0;
        // Roles are matched as exact upper-case strings. Each player adds to at most one counter,
        // and any other role is not counted. A roster of six BATSMAN, three BOWLER and two
        // ALL_ROUNDER entries gives 6, 3 and 2.
        foreach (var player in reciverTeam.rosterPlayerInfos)
        {
            if (player.role == "BATSMAN")
            {
                batsmanCount++;
            }
            if (player.role == "BOWLER")
            {
                bowlerCount++;
            }
            if (player.role == "ALL_ROUNDER")
            {
                allRounderCount++;
            }
        }

        // The payload is built only after the counts, so the tallies above must finish before any
        // key is written.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["Match_result"] = result;
        eventValues["bet_amount"] = betAmount.ToString();
        eventValues["batsman_count"] = batsmanCount.ToString();
        eventValues["bowler_count"] = bowlerCount.ToString();
        eventValues["allrounder_count"] = allRounderCount.ToString();
        eventValues["overs"] = totalOvers;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Multiplayer_Receiver_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Multiplayer_Receiver_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_Multiplayer_Receiver_End
    /// <summary>
    /// One-time variant of the receiver end event, guarded by a PlayerPrefs flag that outlives the
    /// app run.
    /// </summary>
    public void TDFirst_Multiplayer_Receiver_End(string result, string totalOvers, Team reciverTeam, int betAmount)
    {
        // The key defaults to 1 when absent, so the first call ever finds 1, writes 0 and
        // continues. Every later call reads 0 and returns at once.
        if (PlayerPrefs.GetInt("First_Multiplayer_Receiver_End", 1) == 1)
        {
            PlayerPrefs.SetInt("First_Multiplayer_Receiver_End", 0);
        }
        else
        {
            return;
        }
        // The one-time flag is used up before this connectivity check, so a first call made while
        // offline spends the single send without sending anything.
        if (internetStatus == false)
        {

            return;
        }
        var batsmanCount = 0;
        var allRounderCount = 0;
        var bowlerCount = 0;
        // Role tally identical to the one in TDMultiplayer_Receiver_End.
        foreach (var player in reciverTeam.rosterPlayerInfos)
        {
            if (player.role == "BATSMAN")
            {
                batsmanCount++;
            }
            if (player.role == "BOWLER")
            {
                bowlerCount++;
            }
            if (player.role == "ALL_ROUNDER")
            {
                allRounderCount++;
            }
        }

        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["Match_result"] = result;
        eventValues["bet_amount"] = betAmount.ToString();
        eventValues["batsman_count"] = batsmanCount.ToString();
        eventValues["bowler_count"] = bowlerCount.ToString();
        eventValues["allrounder_count"] = allRounderCount.ToString();
        // Auto_Select_Used is always yes in this payload, whatever the arguments are.
        eventValues["Auto_Select_Used"] = "yes";
        eventValues["overs"] = totalOvers;

        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("First_Multiplayer_Receiver_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_Multiplayer_Receiver_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Multiplayer_Sender_End
    /// <summary>
    /// Sender-side match end. It counts the sender team's roster roles the same way as the receiver
    /// methods and adds the matchmaking type.
    /// </summary>
    public void TDMultiplayer_Sender_End(string matchmakingtype, string totalOvers, Team senderTeam, int betAmount)
    {
        if (internetStatus == false)
        {
            return;
        }
        var batsmanCount = 0;
        var allRounderCount = 0;
        var bowlerCount = 0;
        foreach (var player in senderTeam.rosterPlayerInfos)
        {
            if (player.role == "BATSMAN")
            {
                batsmanCount++;
            }
            if (player.role == "BOWLER")
            {
                bowlerCount++;
            }
            if (player.role == "ALL_ROUNDER")
            {
                allRounderCount++;
            }
        }

        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["bet_amount"] = betAmount.ToString();
        eventValues["batsman_count"] = batsmanCount.ToString();
        eventValues["bowler_count"] = bowlerCount.ToString();
        eventValues["allrounder_count"] = allRounderCount.ToString();
        eventValues["match_making_type"] = matchmakingtype;
        eventValues["overs"] = totalOvers;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Multiplayer_Sender_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Multiplayer_Sender_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_Multiplayer_Sender_End
    /// <summary>
    /// One-time sender end event with its own PlayerPrefs key, so each First_ multiplayer event is
    /// tracked separately from the others.
    /// </summary>
    public void TDFirst_Multiplayer_Sender_End(string matchmakingtype, string totalOvers, Team senderTeam, int betAmount)
    {
        // Same default-1, write-0 sequence as the receiver version, on the
        // First_Multiplayer_Sender_End key.
        if (PlayerPrefs.GetInt("First_Multiplayer_Sender_End", 1) == 1)
        {
            PlayerPrefs.SetInt("First_Multiplayer_Sender_End", 0);
        }
        else
        {
            return;
        }
        if (internetStatus == false)
        {

            return;
        }
        var batsmanCount = 0;
        var allRounderCount = 0;
        var bowlerCount = 0;
        foreach (var player in senderTeam.rosterPlayerInfos)
        {
            if (player.role == "BATSMAN")
            {
                batsmanCount++;
            }
            if (player.role == "BOWLER")
            {
                bowlerCount++;
            }
            if (player.role == "ALL_ROUNDER")
            {
                allRounderCount++;
            }
        }

        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["bet_amount"] = betAmount.ToString();
        eventValues["batsman_count"] = batsmanCount.ToString();
        eventValues["bowler_count"] = bowlerCount.ToString();
        eventValues["allrounder_count"] = allRounderCount.ToString();
        eventValues["match_making_type"] = matchmakingtype;
        eventValues["Auto_Select_Used"] = "yes";
        eventValues["overs"] = totalOvers;

        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("First_Multiplayer_Sender_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_Multiplayer_Sender_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_Multiplayer_Sender_Start
    /// <summary>
    /// One-time sender start event, with the same flag handling and role counts as the other First_
    /// multiplayer methods.
    /// </summary>
    public void TDFirst_Multiplayer_Sender_Start(string matchmakingtype, string totalOvers, Team senderTeam, int betAmount)
    {
        // Uses the First_Multiplayer_Sender_Start key, so it is unaffected by whether the sender
        // end event has already fired.
        if (PlayerPrefs.GetInt("First_Multiplayer_Sender_Start", 1) == 1)
        {
            PlayerPrefs.SetInt("First_Multiplayer_Sender_Start", 0);
        }
        else
        {
            return;
        }
        if (internetStatus == false)
        {

            return;
        }
        var batsmanCount = 0;
        var allRounderCount = 0;
        var bowlerCount = 0;
        foreach (var player in senderTeam.rosterPlayerInfos)
        {
            if (player.role == "BATSMAN")
            {
                batsmanCount++;
            }
            if (player.role == "BOWLER")
            {
                bowlerCount++;
            }
            if (player.role == "ALL_ROUNDER")
            {
                allRounderCount++;
            }
        }

        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["bet_amount"] = betAmount.ToString();
        eventValues["batsman_count"] = batsmanCount.ToString();
        eventValues["bowler_count"] = bowlerCount.ToString();
        eventValues["allrounder_count"] = allRounderCount.ToString();
        eventValues["match_making_type"] = matchmakingtype;
        eventValues["Auto_Select_Used"] = "yes";
        eventValues["overs"] = totalOvers;

        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("First_Multiplayer_Sender_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_Multiplayer_Sender_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region TDMultiplayer_Sender_Start
    /// <summary>
    /// Repeat sender start event. There is no one-time flag, so it sends on every call made while
    /// online.
    /// </summary>
    public void TDMultiplayer_Sender_Start(string matchmakingtype, string totalOvers, Team senderTeam, int betAmount)
    {
        if (internetStatus == false)
        {

            return;
        }
        var batsmanCount = 0;
        var allRounderCount = 0;
        var bowlerCount = 0;
        foreach (var player in senderTeam.rosterPlayerInfos)
        {
            if (player.role == "BATSMAN")
            {
                batsmanCount++;
            }
            if (player.role == "BOWLER")
            {
                bowlerCount++;
            }
            if (player.role == "ALL_ROUNDER")
            {
                allRounderCount++;
            }
        }

        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["bet_amount"] = betAmount.ToString();
        eventValues["batsman_count"] = batsmanCount.ToString();
        eventValues["bowler_count"] = bowlerCount.ToString();
        eventValues["allrounder_count"] = allRounderCount.ToString();
        eventValues["match_making_type"] = matchmakingtype;
        eventValues["overs"] = totalOvers;

        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("Multiplayer_Sender_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Multiplayer_Sender_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region First_Multiplayer_Receiver_Start
    /// <summary>
    /// One-time receiver start event. It counts roles in the roster of the Team passed in, with the
    /// same flag handling as the other First_ methods.
    /// </summary>
    public void TDFirst_Multiplayer_Receiver_Start(string totalOvers, Team senderTeam, int betAmount)
    {
        // Keyed on First_Multiplayer_Receiver_Start, so it is tracked independently of the
        // receiver end flag.
        if (PlayerPrefs.GetInt("First_Multiplayer_Receiver_Start", 1) == 1)
        {
            PlayerPrefs.SetInt("First_Multiplayer_Receiver_Start", 0);
        }
        else
        {
            return;
        }
        if (internetStatus == false)
        {

            return;
        }
        var batsmanCount = 0;
        var allRounderCount = 0;
        var bowlerCount = 0;
        foreach (var player in senderTeam.rosterPlayerInfos)
        {
            if (player.role == "BATSMAN")
            {
                batsmanCount++;
            }
            if (player.role == "BOWLER")
            {
                bowlerCount++;
            }
            if (player.role == "ALL_ROUNDER")
            {
                allRounderCount++;
            }
        }

        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["bet_amount"] = betAmount.ToString();
        eventValues["batsman_count"] = batsmanCount.ToString();
        eventValues["bowler_count"] = bowlerCount.ToString();
        eventValues["allrounder_count"] = allRounderCount.ToString();
        eventValues["Auto_Select_Used"] = "yes";
        eventValues["overs"] = totalOvers;

        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("First_Multiplayer_Receiver_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("First_Multiplayer_Receiver_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Multiplayer_Receiver_Start
    /// <summary>
    /// Repeat receiver start event, with no one-time flag.
    /// </summary>
    public void TDMultiplayer_Receiver_Start(string totalOvers, Team senderTeam, int betAmount)
    {
        if (internetStatus == false)
        {

            return;
        }
        var batsmanCount = 0;
        var allRounderCount = 0;
        var bowlerCount = 0;
        foreach (var player in senderTeam.rosterPlayerInfos)
        {
            if (player.role == "BATSMAN")
            {
                batsmanCount++;
            }
            if (player.role == "BOWLER")
            {
                bowlerCount++;
            }
            if (player.role == "ALL_ROUNDER")
            {
                allRounderCount++;
            }
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
        eventValues["bet_amount"] = betAmount.ToString();
        eventValues["batsman_count"] = batsmanCount.ToString();
        eventValues["bowler_count"] = bowlerCount.ToString();
        eventValues["allrounder_count"] = allRounderCount.ToString();
        eventValues["overs"] = totalOvers;

        if (TestingManager.instance.enableTDEvents)
        {

            Analytics.TDLogEvent("Multiplayer_Receiver_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Multiplayer_Receiver_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Multiplayer_Options_Menu
    /// <summary>
    /// Logs a multiplayer options menu action string together with the common identifiers.
    /// </summary>
    public void Multiplayer_Options_Menu(string action)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Multiplayer_Options_Menu", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Multiplayer_Options_Menu", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Multiplayer_Game_Settings
    /// <summary>
    /// Game settings event. overs and betAmount are passed in as strings and sent as given.
    /// </summary>
    public void Multiplayer_Game_Settings(string action, string overs, string betAmount)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;
        eventValues["overs"] = overs;
        // betAmount is already a string, so ToString returns the same text.
        eventValues["bet_amount"] = betAmount.ToString();
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Multiplayer_Game_Settings", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Multiplayer_Game_Settings", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Multiplayer_Match_Making
    /// <summary>
    /// Matchmaking event that also reports whether this is the device's first matchmaking event.
    /// </summary>
    public void Multiplayer_Match_Making(string action, string opponentType = "")
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;
        // opponent_type is only added when opponentType differs from the empty default, so callers
        // that leave it out send no such key. A null argument is not equal to String.Empty and is
        // stored as null.
        if (opponentType != String.Empty)
        {
            eventValues["opponent_type"] = opponentType;
        }
        // Reads the stored first-time marker before it is overwritten below, so the first sent
        // event reports Yes and every later one reports No.
        eventValues["Is_First_Time"] = PlayerPrefs.GetString("Multiplayer_Match_Making.Is_FirstTime", "Yes");
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Multiplayer_Match_Making", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Multiplayer_Match_Making", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
        // Written only after a send attempt, and only while online, because offline calls returned
        // earlier. An offline call therefore does not use up the Yes.
        PlayerPrefs.SetString("Multiplayer_Match_Making.Is_FirstTime", "No");
    }
    #endregion

    #region First_Multiplayer_Tournament_Start
    /// <summary>
    /// First tournament start event, built from the tournament object rather than from
    /// pre-formatted strings. The payload has no user_id, and a debug line is logged whether or not
    /// the device is online.
    /// </summary>
    public void TDFirst_Multiplayer_Tournament_Start(MpTournament t, bool Auto_SelectUsed = false)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["date"] = Util.getCurrentDate();
            eventValues["time"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
            // Bots_Count is the number of strategy entries with is_bot set; three bots among eight
            // entries gives 3.
            eventValues["Bots_Count"] = t.strategy.Count(x => x.is_bot).ToString();
            eventValues["Room_Type"] = t.config.name;
            // The local player's strategy is looked up by NkSessionMgr.mgr.userId. Batsman_Count
            // counts entries in its team list, while the bowler and all-rounder counts below come
            // from its bowling_order list. A player listed twice in bowling_order is counted
            // twice.
            eventValues["Batsman_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).team.Where(x => AllPlayerData.allPlayerInfos[x].role == "BATSMAN").Count().ToString();
            eventValues["Bowler_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Where(x => AllPlayerData.allPlayerInfos[x].role == "BOWLER").Count().ToString();
            eventValues["AllRounder_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Where(x => AllPlayerData.allPlayerInfos[x].role == "ALL_ROUNDER").Count().ToString();
            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("First_Multiplayer_Tournament_Start", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("First_Multiplayer_Tournament_Start", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError("TDFirst_Multiplayer_Tournament_Start ");
    }
    #endregion

    #region First_Multiplayer_Tournament_End
    /// <summary>
    /// First tournament end event, with the same setup keys as the start event plus the player's
    /// leaderboard results.
    /// </summary>
    public void TDFirst_Multiplayer_Tournament_End(MpTournament t, bool Auto_SelectUsed)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["date"] = Util.getCurrentDate();
            eventValues["time"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
            eventValues["Bots_Count"] = t.strategy.Count(x => x.is_bot).ToString();
            eventValues["Room_Type"] = t.config.name;
            eventValues["Batsman_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).team.Where(x => AllPlayerData.allPlayerInfos[x].role == "BATSMAN").Count().ToString();
            eventValues["Bowler_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Where(x => AllPlayerData.allPlayerInfos[x].role == "BOWLER").Count().ToString();
            eventValues["AllRounder_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Where(x => AllPlayerData.allPlayerInfos[x].role == "ALL_ROUNDER").Count().ToString();

            // Leaderboard entry for the local user, from which the reward, win, lose, tie and nrr
            // values are read.
            Leaderboard lb = t.getLeaderboardEntry(NkSessionMgr.mgr.userId);

            eventValues["Winnings"] = lb.reward.ToString();
            eventValues["Matches_Won"] = lb.win.ToString();
            eventValues["Matches_Lost"] = lb.lose.ToString();
            // Forfeits are counted from the match list, not the leaderboard. Only matches with
            // result forfeit and the local user's id count.
            eventValues["Matches_Forfeited"] = t.matches.Count(x => x.result == "forfeit" && x.user_id == NkSessionMgr.mgr.userId).ToString();
            eventValues["Matches_Tied"] = lb.tie.ToString();
            eventValues["Nrr"] = lb.nrr.ToString();
            // Rank comes from the tournament's own getRank lookup for the local user.
            eventValues["Rank"] = t.getRank(NkSessionMgr.mgr.userId).ToString();
            // Rematch_Played counts the local user's matches whose match_type is anything other
            // than normal, so any non-normal type adds one.
            eventValues["Rematch_Played"] = t.matches.Count(x => x.user_id == NkSessionMgr.mgr.userId && x.match_type != "normal").ToString();

            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("First_Multiplayer_Tournament_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("First_Multiplayer_Tournament_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }

        Debug.LogError("TDFirst_Multiplayer_Tournament_End ");
    }
    #endregion

    #region Multiplayer_Tournament_Start
    /// <summary>
    /// Repeat tournament start event with the same payload as the first-time version.
    /// </summary>
    public void TDMultiplayer_Tournament_Start(MpTournament t, bool Auto_SelectUsed = false)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["date"] = Util.getCurrentDate();
            eventValues["time"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
            eventValues["Bots_Count"] = t.strategy.Count(x => x.is_bot).ToString();
            eventValues["Room_Type"] = t.config.name;
            eventValues["Batsman_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).team.Where(x => AllPlayerData.allPlayerInfos[x].role == "BATSMAN").Count().ToString();
            eventValues["Bowler_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Where(x => AllPlayerData.allPlayerInfos[x].role == "BOWLER").Count().ToString();
            eventValues["AllRounder_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Where(x => AllPlayerData.allPlayerInfos[x].role == "ALL_ROUNDER").Count().ToString();
            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("Multiplayer_Tournament_Start", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("Multiplayer_Tournament_Start", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError("TDMultiplayer_Tournament_Start ");
    }
    #endregion

    #region Multiplayer_Tournament_End
    /// <summary>
    /// Repeat tournament end event. It has the same keys as the first-time version plus
    /// Auto_SelectUsed.
    /// </summary>
    public void TDMultiplayer_Tournament_End(MpTournament t, bool Auto_SelectUsed)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["date"] = Util.getCurrentDate();
            eventValues["time"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
            eventValues["Bots_Count"] = t.strategy.Count(x => x.is_bot).ToString();
            eventValues["Room_Type"] = t.config.name;
            eventValues["Batsman_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).team.Where(x => AllPlayerData.allPlayerInfos[x].role == "BATSMAN").Count().ToString();
            eventValues["Bowler_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Where(x => AllPlayerData.allPlayerInfos[x].role == "BOWLER").Count().ToString();
            eventValues["AllRounder_Count"] = t.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Where(x => AllPlayerData.allPlayerInfos[x].role == "ALL_ROUNDER").Count().ToString();
            // bool.ToString produces True or False with a capital letter, unlike the lower-case
            // yes that the multiplayer start and end methods send.
            eventValues["Auto_SelectUsed"] = Auto_SelectUsed.ToString();

            Leaderboard lb = t.getLeaderboardEntry(NkSessionMgr.mgr.userId);

            eventValues["Winnings"] = lb.reward.ToString();
            eventValues["Matches_Won"] = lb.win.ToString();
            eventValues["Matches_Lost"] = lb.lose.ToString();
            // Same forfeit filter as the first-time end event: result forfeit and the local user's
            // id.
            eventValues["Matches_Forfeited"] = t.matches.Count(x => x.result == "forfeit" && x.user_id == NkSessionMgr.mgr.userId).ToString();
            eventValues["Matches_Tied"] = lb.tie.ToString();
            eventValues["Nrr"] = lb.nrr.ToString();
            eventValues["Rank"] = t.getRank(NkSessionMgr.mgr.userId).ToString();
            eventValues["Rematch_Played"] = t.matches.Count(x => x.user_id == NkSessionMgr.mgr.userId && x.match_type != "normal").ToString();

            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("Multiplayer_Tournament_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("Multiplayer_Tournament_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }

        Debug.LogError("TDMultiplayer_Tournament_End ");
    }
    #endregion

    #region TDFirstMultiplayer_Build_Team
    /// <summary>
    /// First team-build event. The counts and options come straight from the caller, plus the
    /// current wallet balance.
    /// </summary>
    public void TDFirst_Multiplayer_Build_Team(int batsmanCount, int bowlerCount, int allRounderCount, bool Auto_SelectUsed, string logoName, string action)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
            eventValues["Batsman_Count"] = batsmanCount.ToString();
            eventValues["Bowler_Count"] = bowlerCount.ToString();
            eventValues["AllRounder_Count"] = allRounderCount.ToString();
            eventValues["Auto_SelectUsed"] = Auto_SelectUsed.ToString();
            eventValues["Logo_Name"] = logoName;
            eventValues["action"] = action;
            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("First_Multiplayer_Build_Team", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("First_Multiplayer_Build_Team", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError("TDFirst_Multiplayer_Build_Team ");
    }
    #endregion

    #region TDFirst_Multiplayer_Build_Strategy
    /// <summary>
    /// First strategy-build event. The three flags are sent as True or False text, and the action
    /// is fixed to StrategySaved.
    /// </summary>
    public void TDFirst_Multiplayer_Build_Strategy(bool battingUpdated, bool bowlingUpdated, bool fieldingUpdated)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Batting_Updated"] = battingUpdated.ToString();
            eventValues["Bowling_Updated"] = bowlingUpdated.ToString();
            eventValues["Fielding_Updated"] = fieldingUpdated.ToString();
            eventValues["action"] = "StrategySaved";
            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("First_Multiplayer_Build_Strategy", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("First_Multiplayer_Build_Strategy", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError("TDFirst_Multiplayer_Build_Strategy ");
    }
    #endregion

    #region TDFirst_Multiplayer_Join_Room
    /// <summary>
    /// First room-join event, using the room config's name and entry_fee. The action is fixed to
    /// JoinedRoom.
    /// </summary>
    public void TDFirst_Multiplayer_Join_Room(Config c)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Wallet"] = MPWallet.instance._fetchMPWallet.walletAmount.ToString();
            eventValues["Room_Type"] = c.name;
            // entry_fee is converted with ToString, so the coins used appear as the fee's plain
            // text form.
            eventValues["Coins_Used"] = c.entry_fee.ToString();
            eventValues["action"] = "JoinedRoom";
            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("TDFirst_Multiplayer_Join_Room", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("TDFirst_Multiplayer_Join_Room", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError("TDFirst_Multiplayer_Join_Room ");
    }
    #endregion

    #region First_Multiplayer_Match_Fixture
    /// <summary>
    /// First match fixture event carrying only the session, the room type and a fixed MatchStarted
    /// action. The config name is also logged whether or not the device is online.
    /// </summary>
    public void First_Multiplayer_Match_Fixture(Config c, bool Auto_SelectUsed = false)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Room_Type"] = c.name;
            eventValues["action"] = "MatchStarted";
            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("First_Multiplayer_Match_Fixture", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("First_Multiplayer_Match_Fixture", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError("First_Multiplayer_Match_Fixture " + c.name);
    }
    #endregion

    #region TDStore_Screen
    /// <summary>
    /// Store screen event. The coins_bought argument fills both the coins_bought and
    /// shot_pack_bought keys.
    /// </summary>
    public void TDStore_Screen(string action, string coins_bought)
    {
        if (internetStatus == false)
        {


            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;
        eventValues["coins_bought"] = coins_bought;
        eventValues["shot_pack_bought"] = coins_bought;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Store_Screen", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Store_Screen", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }

    #endregion

    #region Tournament_Start
    /// <summary>
    /// Offline-tournament start event with only the session id and the caller's tournament setup
    /// strings.
    /// </summary>
    public void Tournament_Start(string tName, string userTeam, string totalOvers, string difficulty)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Tournament_Name"] = tName;
        eventValues["Player_Team"] = userTeam;
        eventValues["Overs"] = totalOvers;
        eventValues["Difficulty"] = difficulty;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Tournament_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Tournament_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Tournament_Match_Start
    /// <summary>
    /// Tournament match start. The match number is sent as TournamentMatchNo.
    /// </summary>
    public void Tournament_Match_Start(string tName, string matchNo, string userTeam, string aiTeam, string totalOvers, string difficulty)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Tournament_Name"] = tName;
        eventValues["TournamentMatchNo"] = matchNo;
        eventValues["Player_Team"] = userTeam;
        eventValues["AI_Team"] = aiTeam;
        eventValues["Overs"] = totalOvers;
        eventValues["Difficulty"] = difficulty;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Tournament_Match_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Tournament_Match_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region Tournament_Match_End
    /// <summary>
    /// Tournament match end. The match number goes under TournamentMatchComplated and winLoseStatus
    /// under DidPLayerWinTournament.
    /// </summary>
    public void Tournament_Match_End(string matchNo, string runsScored, string totalOvers, string userTeam, string aiTeam, string difficulty, string winLoseStatus)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["TournamentMatchComplated"] = matchNo;
        eventValues["Runs_Scored"] = runsScored;
        eventValues["Overs"] = totalOvers;
        eventValues["Player_Team"] = userTeam;
        eventValues["AI_Team"] = aiTeam;
        eventValues["Difficulty"] = difficulty;
        eventValues["DidPLayerWinTournament"] = winLoseStatus;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Tournament_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Tournament_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    /// <summary>
    /// Test match start event. The send is wrapped in the connectivity check, and the debug line
    /// after it runs in both cases. The coin key here is lower-case currency, unlike Currency
    /// elsewhere.
    /// </summary>
    public void Test_Match_start(string overs, string difficulty, string player_team, string ai_team)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["time_current"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["user_id"] = Util.getUserId();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
            eventValues["Overs"] = overs;
            eventValues["difficulty"] = difficulty;
            eventValues["player_Team"] = player_team;
            eventValues["opponent_Team"] = ai_team;

            if (TestingManager.instance.enableTDEvents)
            {

                Analytics.TDLogEvent("Test_Match_start", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {

                appICE.tagEvent("Test_Match_start", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        // Runs online or offline, so the console shows every call even when the sinks received
        // nothing.
        Debug.LogError("Test_Match_start   " + overs + "  " + difficulty + "  " + player_team + "   " + ai_team);
    }
    #region Test_Match_Inning
    /// <summary>
    /// Per-innings event for test matches. action, innings and day are caller strings sent as
    /// given.
    /// </summary>
    public void Test_Match_Inning(string action, string which_inning, string which_day, string runs, string overs, string difficulty, string player_team, string ai_team)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["time_current"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["user_id"] = Util.getUserId();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
            eventValues["action"] = action;
            eventValues["which_inning"] = which_inning;
            eventValues["which_day"] = which_day;
            eventValues["runs"] = runs;
            eventValues["Overs"] = overs;
            eventValues["difficulty"] = difficulty;
            eventValues["Player_Team"] = player_team;
            eventValues["AI_Team"] = ai_team;
            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("Test_Match_Inning", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("Test_Match_Inning", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        // Logged whether or not the event was sent.
        Debug.LogError("Test_Match_Inning"+ action + "  " + which_inning + "  " + which_day + "  " + runs + " " + overs + " " + difficulty + " " + player_team + " " + ai_team);
    }
    #endregion
    #region Test_Match_End
    /// <summary>
    /// Test match end. The overs played so far go out as overs_Completed, next to the scheduled
    /// total_Overs.
    /// </summary>
    public void Test_Match_End(string result, string runs, string totalOvers, string overs_completed, string difficulty, string playerTeam, string aiTeam)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["time_current"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["user_id"] = Util.getUserId();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
            eventValues["action"] = result;
            eventValues["runs"] = runs;
            eventValues["total_Overs"] = totalOvers;
            eventValues["overs_Completed"] = overs_completed;
            eventValues["difficulty"] = difficulty;
            eventValues["player_team"] = playerTeam;
            eventValues["opponent_team"] = aiTeam;

            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("Test_Match_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("Test_Match_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError(" Test_Match_End    " + result + "   " + runs + "   " + totalOvers + "   " + overs_completed + "   " + difficulty + "   " + playerTeam + "   " + aiTeam);
    }
    #endregion

    /// <summary>
    /// Pause event with the caller's action. Like TDFirst_Tutorial, a disabled TD switch is silent
    /// here; only the appICE branch logs.
    /// </summary>
    public void PauseEvent(string action)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["action"] = action;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Pause", eventValues);
        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Pause", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }

    /// <summary>
    /// Fielding change event. The selected fielding name and the running change count come from the
    /// caller as strings.
    /// </summary>
    public void FieldingEvent(string FieldingSelected, string noOfFieldingChangesinThisMatch, string action)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["FieldingSelected"] = FieldingSelected;
        eventValues["FieldingChangesinThisMatch"] = noOfFieldingChangesinThisMatch;
        eventValues["action"] = action;

        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("Fielding", eventValues);
        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("Fielding", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }

    #region FirstTest_Match_Start
    /// <summary>
    /// First-time test match start, with the same payload and logging as Test_Match_start under a
    /// different event name.
    /// </summary>
    public void FIRST_Test_Match_Start(string overs, string difficulty, string player_team, string ai_team)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["time_current"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["user_id"] = Util.getUserId();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
            eventValues["Overs"] = overs;
            eventValues["difficulty"] = difficulty;
            eventValues["player_Team"] = player_team;
            eventValues["opponent_Team"] = ai_team;

            if (TestingManager.instance.enableTDEvents)
            {

                Analytics.TDLogEvent("FIRST_Test_Match_Start", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {

                appICE.tagEvent("FIRST_Test_Match_Start", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError("FIRST_Test_Match_Start   " + overs + "  " + difficulty + "  " + player_team + "   " + ai_team);
    }
    #endregion

    #region FirstTest_Match_Inning
    /// <summary>
    /// First-time innings event. Its event name is the literal FIRST_Test Match_Inning, with a
    /// space, and both sinks receive it exactly as written.
    /// </summary>
    public void FIRST_Test_Match_Inning(string action, string which_inning, string which_day, string runs, string overs, string difficulty, string player_team, string ai_team)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["time_current"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["user_id"] = Util.getUserId();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
            eventValues["action"] = action;
            eventValues["which_inning"] = which_inning;
            eventValues["which_day"] = which_day;
            eventValues["runs"] = runs;
            eventValues["Overs"] = overs;
            eventValues["difficulty"] = difficulty;
            eventValues["Player_Team"] = player_team;
            eventValues["AI_Team"] = ai_team;
            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("FIRST_Test Match_Inning", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("FIRST_Test Match_Inning", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError("FIRST_Test Match_Inning" + action + "  " + which_inning + "  " + which_day + "  " + runs + " " + overs + " " + difficulty + " " + player_team + " " + ai_team);
    }
    #endregion

    #region FirstTest_Match_End
    /// <summary>
    /// First-time test match end, mirroring Test_Match_End with the same keys.
    /// </summary>
    public void FIRST_Test_Match_End(string result, string runs, string totalOvers, string overs_completed, string difficulty, string playerTeam, string aiTeam)
    {
        if (internetStatus)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues["time_current"] = Util.getCurrentTime();
            eventValues["app_version"] = Util.getAppVersion();
            eventValues["user_id"] = Util.getUserId();
            eventValues["session_id"] = Util.getSessionID();
            eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
            eventValues["action"] = result;
            eventValues["runs"] = runs;
            eventValues["total_Overs"] = totalOvers;
            eventValues["overs_Completed"] = overs_completed;
            eventValues["difficulty"] = difficulty;
            eventValues["player_team"] = playerTeam;
            eventValues["opponent_team"] = aiTeam;

            if (TestingManager.instance.enableTDEvents)
            {
                Analytics.TDLogEvent("FIRST_Test_Match_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Events are disabled from testing manager %%");

            }
            if (TestingManager.instance.enableAppIceEvents)
            {
                appICE.tagEvent("FIRST_Test_Match_End", eventValues);
            }
            else
            {
                Debug.LogError("%% Appice events are disabled from testing manager %%");
            }
        }
        Debug.LogError(" FIRST_Test_Match_End    " + result + "   " + runs + "   " + totalOvers + "   " + overs_completed + "   " + difficulty + "   " + playerTeam + "   " + aiTeam);
    }
    #endregion
    #region FIRSTTournament_Start
    /// <summary>
    /// First tournament start. The payload holds only the four caller strings, with no session or
    /// user identifiers added.
    /// </summary>
    public void FIRST_Tournament_Start(string tName, string userTeam, string totalOvers, string difficulty)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();

        eventValues["Tournament_Name"] = tName;
        eventValues["Player_Team"] = userTeam;
        eventValues["Overs"] = totalOvers;
        eventValues["Difficulty"] = difficulty;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("FIRST_Tournament_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("FIRST_Tournament_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region FIRSTTournament_Match_Start
    /// <summary>
    /// First tournament match start, again carrying only caller-supplied values.
    /// </summary>
    public void FIRST_Tournament_Match_Start(string tName, string matchNo, string userTeam, string aiTeam, string totalOvers, string difficulty)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();

        eventValues["Tournament_Name"] = tName;
        eventValues["TournamentMatchNo"] = matchNo;
        eventValues["Player_Team"] = userTeam;
        eventValues["AI_Team"] = aiTeam;
        eventValues["Overs"] = totalOvers;
        eventValues["Difficulty"] = difficulty;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("FIRST_Tournament_Match_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("FIRST_Tournament_Match_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion
    #region FIRSTTournament_Match_End
    /// <summary>
    /// First tournament match end, with the same keys as Tournament_Match_End but no session_id.
    /// </summary>
    public void FIRST_Tournament_Match_End(string matchNo, string runsScored, string totalOvers, string userTeam, string aiTeam, string difficulty, string winLoseStatus)
    {
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();

        eventValues["TournamentMatchComplated"] = matchNo;
        eventValues["Runs_Scored"] = runsScored;
        eventValues["Overs"] = totalOvers;
        eventValues["Player_Team"] = userTeam;
        eventValues["AI_Team"] = aiTeam;
        eventValues["Difficulty"] = difficulty;
        eventValues["DidPLayerWinTournament"] = winLoseStatus;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("FIRST_Tournament_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("FIRST_Tournament_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion

    #region FirstLive_Event_Match_start
    /// <summary>
    /// First live-event match start, matching TDLive_Event_Match_start key for key.
    /// </summary>
    public void FIRST_Live_Event_Match_Start(string batting_bowling, string player_team, string ai_team, string overs, string series, string match, bool advanceControlScheme)
    {
        if (advanceControlScheme)
        {
            controlScheme = "WithPowerBar";
        }
        else
        {
            controlScheme = "Normal";
        }
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["date"] = Util.getCurrentDate();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Batting_Bowling"] = batting_bowling;
        eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
        eventValues["Player_Team"] = player_team;
        eventValues["AI_Team"] = ai_team;
        eventValues["Overs"] = overs;
        eventValues["Series"] = series;
        eventValues["Match"] = match;
        eventValues["ControlScheme"] = controlScheme;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("FIRST_Live_Event_Match_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("FIRST_Live_Event_Match_Start", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion
    #region FirstLive_Event_Match_End
    /// <summary>
    /// First live-event match end, matching TDLive_Event_Match_End. As there, the control scheme is
    /// recorded before the offline return.
    /// </summary>
    public void FIRST_Live_Event_Match_End(string result, string reward_won, string runs, string difficulty, string balls_faced, string no_4, string no_6, string no_3, string no_2, string no_1, string playerTeam, string aiTeam, string totalOvers, string series, string match, string match_time, bool advanceControlScheme, int nobPM, int nobUFPS, int countLS, int countGS, int countDS, string batting_bowling)
    {
        if (advanceControlScheme)
        {
            controlScheme = "WithPowerBar";
        }
        else
        {
            controlScheme = "Normal";
        }
        if (internetStatus == false)
        {
            return;
        }
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues["time_current"] = Util.getCurrentTime();
        eventValues["app_version"] = Util.getAppVersion();
        eventValues["user_id"] = Util.getUserId();
        eventValues["session_id"] = Util.getSessionID();
        eventValues["Currency"] = PlayerPrefs.GetInt("totalCoins").ToString();
        eventValues["action"] = result;
        eventValues["runs"] = runs;
        eventValues["difficulty"] = difficulty;
        eventValues["balls_faced"] = balls_faced;
        eventValues["player_team"] = playerTeam;
        eventValues["ai_team"] = aiTeam;
        eventValues["total_Overs"] = totalOvers;
        eventValues["Series"] = series;
        eventValues["Match"] = match;
        eventValues["Live_Match_Time"] = match_time;
        eventValues["ControlScheme"] = controlScheme;
        eventValues["reward_won"] = reward_won;
        eventValues["Batting_Bowling"] = batting_bowling;
        if (TestingManager.instance.enableTDEvents)
        {
            Analytics.TDLogEvent("FIRST_Live_Event_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Events are disabled from testing manager %%");

        }
        if (TestingManager.instance.enableAppIceEvents)
        {
            appICE.tagEvent("FIRST_Live_Event_Match_End", eventValues);
        }
        else
        {
            Debug.LogError("%% Appice events are disabled from testing manager %%");
        }
    }
    #endregion
}
