/*
 * Repeating timer that survives scene loads and counts the time the app spends paused. Awake
 * registers it with MLTimerOriginalManager, which refuses a second timer with the same GameObject
 * name, and the refused timer loses this component. When the app resumes, the seconds away are
 * read back from PlayerPrefs, each full countDown period fires alarm with true, and the
 * timerUpdate coroutine starts if it is not already running. From then on it advances passedTime
 * every updateRate real seconds and fires alarm with false for each finished period.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
 
using GameDataEditor;

using UnityEngine.SocialPlatforms.Impl;

internal class MLTimerOriginal : MonoBehaviour
{
    public string timerName = "mlTimerOriginal";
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
    public MyUnityEvent alarm;
    public UnityEngine.Events.UnityEvent everyUpdate;
    Coroutine updateRoutine;
    public float passedTime;
    /// <summary>
    /// Stored under one fixed PlayerPrefs key, so every instance shares it; clearing the flag also
    /// restarts the current period.
    /// </summary>
    public bool isPaused
    {
        get { return PlayerPrefs.GetInt("MlTimerOriginal-isPaused", 0) == 1; }
        set
        {
            if (!value)
            {
                passedTime = 0;
            }
            PlayerPrefs.SetInt("MlTimerOriginal-isPaused", value ? 1 : 0);
        }
    }

    [System.Serializable]  
    public class MyUnityEvent : UnityEngine.Events.UnityEvent<bool> { }
    public void Awake()
    {
        if (MLTimerOriginalManager.AddTimer(this))
        {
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
    }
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
                // While paused, passedTime is frozen but everyUpdate still fires on each tick.
                yield return new WaitForRealSecondsNew(updateRate);
            }
            else
            {
                passedTime += updateRate;

                if (passedTime >= countDown)
                {
                    // Keeps the overshoot: with updateRate 1 and countDown 60, alarm fires every
                    // 60 real seconds.
                    passedTime -= countDown;
                    // call alarm
                    award(1, false);
                }
                if (everyUpdate != null)
                {
                    everyUpdate.Invoke();
                }
                yield return new WaitForRealSecondsNew(updateRate);
            }
        }
    }
    public void award(int numberOFTimesToCall, bool calledWhenGameWasOff)
    {
        for (; numberOFTimesToCall > 0; numberOFTimesToCall--)
        {
            if (alarm != null)
            {
                alarm.Invoke(calledWhenGameWasOff);
            }
        }
        
    }
    public void OnApplicationQuit()
    {
    }

    int appWasOffForSeconds;
    int numberOFTimesToCall;
    public void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
            DateTime currentDate = System.DateTime.Now;
            // With no saved date the default is now, so zero seconds have passed.
            DateTime oldDate = new System.DateTime(long.Parse(PlayerPrefs.GetString("lastDate" + timerName, currentDate.Ticks.ToString())));
            appWasOffForSeconds = (int)(currentDate - oldDate).TotalSeconds;
            // Integer division counts whole periods; with updateWhenClosed false the awards are
            // skipped, but passedTime still keeps the remainder.
            numberOFTimesToCall = appWasOffForSeconds / countDown;
            if (updateWhenClosed)
            {
                award(Mathf.Clamp(numberOFTimesToCall, 0, maxCallsWhenClosed),true);
            }
            // Example: paused at passedTime 20, away 130 s, countDown 60: the saved date is 20 s
            // earlier, so 150 s gives 2 awards and passedTime 30 plus startSettings.
            passedTime = appWasOffForSeconds - numberOFTimesToCall * countDown + startSettings;
            if (updateRoutine == null)
            {
                updateRoutine = StartCoroutine(timerUpdate());
            }
        }
        else
        {
            // Saves the start of the current period rather than the pause moment, so the part
            // already run still counts on resume.
            PlayerPrefs.SetString("lastDate" + timerName, System.DateTime.Now.AddSeconds(-passedTime).Ticks.ToString());
        }
    }


    public TimeSpan timeRemaining
    {
        get
        {
            // Whole seconds left, fraction truncated: countDown 60 and passedTime 45.5 give 14.
            return new TimeSpan(0, 0, (int)(countDown - passedTime));
        }
    }




}

internal class MLTimerOriginalManager
{
    public static List<MLTimerOriginal> allTimers = new List<MLTimerOriginal>();
    public static bool AddTimer(MLTimerOriginal mlTimer)
    {
        foreach (var item in allTimers)
        {
            // Compares the Unity object name, which for a component is its GameObject's name,
            // while getTimer matches timerName.
            if (item.name == mlTimer.name)
            {
                return false;
            }
        }

        allTimers.Add(mlTimer);
        return true;
    }

    public static MLTimerOriginal getTimer(string timerName)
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
/// Waits on realtimeSinceStartup, so Time.timeScale does not stretch the wait; the end time is
/// fixed when the object is constructed.
/// </summary>
public sealed class WaitForRealSecondsNew : CustomYieldInstruction
{
    private readonly float _endTime;
 
    public WaitForRealSecondsNew(float seconds)
    {
        _endTime = Time.realtimeSinceStartup + seconds;
    }
 
    public override bool keepWaiting
    {
        get { return _endTime > Time.realtimeSinceStartup; }
    }
}
