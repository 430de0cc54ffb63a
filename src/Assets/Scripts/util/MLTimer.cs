/*
 * Runs a repeating countdown that survives scene loads. Every updateRate real seconds it adds
 * updateRate to passedTime, and when passedTime reaches countDown it wraps it and calls award,
 * which advances the live-series data and fires the alarm. The paused flag is kept in PlayerPrefs,
 * so it lasts across restarts. Awake registers the component with MLTimerManager, and a duplicate
 * removes itself. Start launches the single update loop, plus a server-time fetch when either live
 * feature is active. Returning from pause zeroes passedTime and fetches the server time again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

using ProgressBar;

using Pathfinding.Serialization.JsonFx;

using Google.Protobuf;
using GameDataEditor;

using Graphics = UnityEngine.Graphics;

internal class MLTimer : MonoBehaviour
{
    /// <summary>
    /// Key that MLTimerManager.getTimer searches by.
    /// </summary>
    public string timerName = "mlTimer1";
    // time to update when scrip is awake
    public int updateRate = 1;
    // after this much amount of time binded UnityEvent is invoked
    public int countDown = 60;


    public Color color;

    [HeaderAttribute("Configuration")] // updates when app is back from hibernation 
    public bool updateWhenClosed = true;

    //maximum number of times listener to be called 
    public int maxCallsWhenClosed = 100;

    // calls back with whether updated by quitting game or not;
    public int startSettings; // 0 = from 000 , 1 = from counDown
    /// <summary>
    /// Listeners receive the calledWhenGameWasOff flag; the update loop passes false.
    /// </summary>
    public MyUnityEvent alarm;
    public UnityEngine.Events.UnityEvent everyUpdate;
    private Coroutine updateRoutine;
    private int appWasOffForSeconds;
    private int numberOFTimesToCall;
    public float passedTime;
    /// <summary>
    /// Stored under one constant PlayerPrefs key, so every MLTimer instance reads and writes the
    /// same flag; setting it false also zeroes passedTime, so unpausing restarts the current cycle
    /// from 0.
    /// </summary>
    public bool isPaused
    {
        get { return PlayerPrefs.GetInt("MlTimer-isPaused", 0) == 1; }
        set
        {
            if (!value)
            {
                passedTime = 0;
            }
            PlayerPrefs.SetInt("MlTimer-isPaused", value ? 1 : 0);
        }
    }

    /// <summary>
    /// True from Start until the first getServerTime finishes; during that fetch a failure neither
    /// refreshes the UI nor marks events unavailable.
    /// </summary>
    private bool isCallingFromStart = false;

    [System.Serializable]
    public class MyUnityEvent : UnityEngine.Events.UnityEvent<bool> { }
    public static MLTimer instance;
    public void Awake()
    {
        // AddTimer refuses a second timer whose GameObject name is already registered; then only
        // this component is destroyed, not its GameObject.
        if (MLTimerManager.AddTimer(this))
        {
            instance = this;
            // Keeps the timer and its object across scene loads, so the loop and passedTime carry
            // on.
            DontDestroyOnLoad(this);
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(this);
        }
    }

    // Use this for initialization
    public void Start()
    {
        // Starts the loop at most once per component even if Start is called again.
        if (updateRoutine == null)
        {
            isCallingFromStart = true;
            if (LiveSeriesData.instance.isLiveEventFeatureActive || SplLiveSeriesData.instance.isSplLiveEventFeatureActive)
            {
                StartCoroutine(getServerTime());
            }

            updateRoutine = StartCoroutine(timerUpdate());
        }
    }
    /// <summary>
    /// ParseExact tries these in turn, accepting day, month, minute and second with or without
    /// leading zeros, in 12-hour time with an AM/PM designator.
    /// </summary>
    private string[] dateformats = new string[] { "dd-MM-yyyy h:mm:ss tt", "d-MM-yyyy h:mm:ss tt", "d-MM-yyyy h:mm:ss tt", "dd-MM-yyyy h:m:s tt", "d-M-yyyy h:m:s tt" };


    bool isTimeRequestDone = false;
    public IEnumerator getServerTime()
    {
        // Reset so a failed or skipped request counts as not done below.
        isTimeRequestDone = false;


        if (Application.internetReachability != NetworkReachability.NotReachable)
        {



            WWWForm requestData = new WWWForm();
            requestData.AddField("partnerName", "nordaro");

            UnityWebRequest request = UnityWebRequest.Post("http://liveapi.nordaro.example/1.0/Gettime", requestData);
            request.SetRequestHeader("Accept", "application/x-www-form-urlencoded");
            request.uploadHandler.contentType = "application/x-www-form-urlencoded";

            yield return request.Send();
            if (request.isError)
            {
                Debug.Log("request Error  " + request.error);
            }
            else
            {
                Debug.Log("Form upload complete!" + request.downloadHandler.text.ToString());
                if (request.downloadHandler.text != null)
                {

                    // Counted as done as soon as a non-null body arrives, before parsing; if
                    // ParseExact throws FormatException it is caught, serverDateTime keeps its old
                    // value, and the request still counts as done.
                    LiveSeriesData.instance.timeSinceLastRequest = System.TimeSpan.FromSeconds(0);
                    isTimeRequestDone = true;
                    try
                    {

                        Dictionary<string, string> result = JsonReader.Deserialize<Dictionary<string, string>>(request.downloadHandler.text);
                        var txt = result["serverTime"].ToString();
                        DateTime outEvnTime = DateTime.ParseExact(txt, dateformats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);

                        // Year to minute come from the server string; seconds and milliseconds
                        // come from Constants.
                        LiveSeriesData.instance.serverDateTime = new DateTime(outEvnTime.Year, outEvnTime.Month, outEvnTime.Day, outEvnTime.Hour, outEvnTime.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);

                        if (isCallingFromStart == false)
                            LiveSeriesData.instance.refreshAllUI();

                    }catch(FormatException)
                    {
                        
                    }
                }
            }
        }
        else if (isCallingFromStart == false)
        {
            LiveSeriesData.instance.isEventsDataAvailable = false;
            LiveSeriesData.instance.refreshAllUI();
            SplLiveSeriesData.instance.isSplEventsDataAvailable = false;

            
        }

        // Any fetch after the first that got no body marks live events unavailable and redraws.
        if (isTimeRequestDone == false && isCallingFromStart == false)
        {
            LiveSeriesData.instance.isEventsDataAvailable = false;
            LiveSeriesData.instance.refreshAllUI();
            
        }
        isCallingFromStart = false;

        yield return null;
    }

    /// <summary>
    /// Endless loop; while paused, passedTime is frozen and only everyUpdate fires.
    /// </summary>
    public IEnumerator timerUpdate()
    {
        while (true)
        {
            if (isPaused)
            {

                if (everyUpdate != null)
                {
                    everyUpdate.Invoke();
                }

                yield return new WaitForRealSeconds(updateRate);
            }
            else
            {
                passedTime += updateRate;

                // Example: countDown 60 and updateRate 7 give passedTime 63 on the ninth tick,
                // which becomes 3, so the overshoot carries into the next cycle.
                if (passedTime >= countDown)
                {
                    passedTime -= countDown;
                    // call alarm
                    award(1, false);
                }
                if (everyUpdate != null)
                {
                    everyUpdate.Invoke();
                }

                yield return new WaitForRealSeconds(updateRate);
            }
        }
    }
    /// <summary>
    /// The parameter hides the field of the same name and is counted down. Each pass advances both
    /// live-series datasets and invokes alarm, and refreshAllUI runs once after the loop. With a
    /// count of 0 or less nothing is awarded, but the UI is still refreshed.
    /// </summary>
    public void award(int numberOFTimesToCall, bool calledWhenGameWasOff)
    {
        for (; numberOFTimesToCall > 0; numberOFTimesToCall--)
        {



            if (LiveSeriesData.instance != null)
            {
                LiveSeriesData.instance.addTimeSpan();


            }

            if (SplLiveSeriesData.instance != null)
            {
                SplLiveSeriesData.instance.addTimeSpan();


            }

            if (alarm != null)
            {
                alarm.Invoke(calledWhenGameWasOff);
            }

        }

        if (LiveSeriesData.instance != null)
        {
            LiveSeriesData.instance.refreshAllUI();
        }
        if (SplLiveSeriesData.instance != null)
        {
        }

        
    }
    public void OnApplicationQuit()
    {
    }

    /// <summary>
    /// A false pauseStatus means the app is active again; passedTime restarts at 0 instead of
    /// counting the time spent away.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
            passedTime = 0;

            if (LiveSeriesData.instance.isLiveEventFeatureActive)
            {
                StartCoroutine(getServerTime());
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Seconds left in the cycle, truncated: countDown 60 and passedTime 12.5 give 47.
    /// </summary>
    public TimeSpan timeRemaining
    {
        get
        {
            return new TimeSpan(0, 0, (int)(countDown - passedTime));
        }
    }
}

internal class MLTimerManager
{
    /// <summary>
    /// Static, so one registry is shared by every timer in every scene.
    /// </summary>
    public static List<MLTimer> allTimers = new List<MLTimer>();
    public static bool AddTimer(MLTimer mlTimer)
    {
        allTimers.RemoveAll(t => t == null); // a destroyed timer (the engine reset) no longer holds its name
        foreach (var item in allTimers)
        {
            if (item.name == mlTimer.name)
            {
                return false;
            }
        }

        allTimers.Add(mlTimer);
        return true;
    }

    /// <summary>
    /// Returns the first timer with a matching timerName, or null.
    /// </summary>
    public static MLTimer getTimer(string timerName)
    {
        foreach (var timer in allTimers)
        {
            if (timer.timerName == timerName)
            {
                return timer;
            }
        }
        return null;
    }
}

/// <summary>
/// Waits on Time.realtimeSinceStartup, so Time.timeScale does not stretch the wait.
/// </summary>
public sealed class WaitForRealSeconds : CustomYieldInstruction
{
    private readonly float _endTime;

    public WaitForRealSeconds(float seconds)
    {
        // The end time is fixed when the object is built; timerUpdate makes a new one each tick.
        _endTime = Time.realtimeSinceStartup + seconds;
    }

    public override bool keepWaiting
    {
        get { return _endTime > Time.realtimeSinceStartup; }
    }
}
