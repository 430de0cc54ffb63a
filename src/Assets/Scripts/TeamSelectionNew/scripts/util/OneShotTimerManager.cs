/*
 * Runs one-shot countdowns from a single manager: Update ticks every timer once per real second,
 * and a timer leaves the list in the same pass where it completes. On pause the manager is written
 * as JSON to PlayerPrefs and the time is noted. On resume an empty list is refilled from that
 * JSON, then every timer advances by the seconds spent paused. Timers are made with getNewTimer
 * and found or cancelled by name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

using GameDataEditor;

[Serializable]
public class OneShotTimerManager : MonoBehaviour
{
    public static OneShotTimerManager instance;
    public List<OneShotTimer> allTimers = new List<OneShotTimer>();
    public void Awake()
    {
        // The most recently awakened manager becomes instance.
        instance = this;
    }

    DateTime pausedOn;
    public void OnApplicationPause(bool onPause)
    {
        if (onPause)
        {
            paused();
        }
        else
        {
            resumed();
        }
    }

    void paused()
    {
        pausedOn = DateTime.Now;
        PlayerPrefs.SetString("OneShotTimerManager-json", JsonUtility.ToJson(this));
    }
    void resumed()
    {
        if (allTimers.Count == 0)
        {
            JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString("OneShotTimerManager-json", "{}"), this);
        }
        DateTime currentTime = DateTime.Now;
        // pausedOn is not part of the JSON and keeps its default until a pause happens in this
        // run, so in that case no time is counted.
        TimeSpan timeSpentInclosed = pausedOn == default(DateTime) ? TimeSpan.Zero : currentTime - pausedOn;
        UpdateWith((int)timeSpentInclosed.TotalSeconds);
    }

    float t;
    public void Update()
    {
        // Leftover time carries over: frames of 0.3 s tick on the fourth frame, leaving 0.2.
        t += Time.unscaledDeltaTime;  
        if (t > 1) // for every seocond
        {
            t--;
            UpdateWith(1);
        }
    }
    public void UpdateWith(int seconds){
        for (int i = 0; i < allTimers.Count; i++)
        {
            allTimers[i].update(seconds);
            if (allTimers[i].isCompleted)
            {
                // Stepping i back re-examines the index the next timer shifted into, so no timer
                // is skipped.
                allTimers.RemoveAt(i--);
            }
        }
    }

    /// <summary>
    /// Returns the first timer with that name; completed timers have already been removed, so they
    /// give null.
    /// </summary>
    public OneShotTimer getTimer(string timerName)
    {
        for (int i = 0; i < allTimers.Count; i++)
        {
            if (allTimers[i].timerName == timerName)
            {
                return allTimers[i];
            }
        }
        Debug.Log("No SUCH TIMER or Expired");
        return null;
    }
    /// <summary>
    /// There is no name check, so duplicate names are allowed and getTimer and cancelTimer reach
    /// only the first match.
    /// </summary>
    public OneShotTimer getNewTimer(string timerName, int countDown, bool updateWhenClosed = true)
    {
        OneShotTimer test = new OneShotTimer(timerName, countDown, updateWhenClosed);
        allTimers.Add(test);
        return test;
    }

    public void cancelTimer(string timerName)
    {
        for (int i = 0; i < allTimers.Count; i++)
        {
            if (allTimers[i].timerName == timerName)
            {
                allTimers.RemoveAt(i);
                break;
            }
        }
    }


}


[Serializable]
public class OneShotTimer
{
    public string timerName = "mlTimer1";
    public int countDown = 60;

    [HeaderAttribute("Configuration")] // updates when app is back from hibernation 
    public bool updateWhenClosed = true;

    [Serializable]
    public class MyUnityEvent : UnityEngine.Events.UnityEvent<bool> { }
    public MyUnityEvent alarm;
    public UnityEngine.Events.UnityEvent everySecondUpdate;


    public float passedTime;

    public bool isCompleted;
    public OneShotTimer(string timerName, int countDown, bool updateWhenClosed)
    {
        this.timerName = timerName;
        this.countDown = countDown;
        this.updateWhenClosed = updateWhenClosed;
        passedTime = 0;
    }

    public void update(int deltaSeconds)
    {
        passedTime += deltaSeconds;
        if (passedTime >= countDown)
        {
            // A large delta, such as 500 s after a resume, still fires alarm only once, and the
            // manager then removes the timer.
            award(false);
        }
        if (everySecondUpdate != null)
        {
            everySecondUpdate.Invoke();
        }
    }

    public void award(bool calledWhenGameWasOff)
    {
        isCompleted = true;
        if (alarm != null)
        {
            alarm.Invoke(calledWhenGameWasOff);

        }
    }

    public void getRemainingHMS(out int H, out int M, out int S)
    {
        // countDown 3725 with nothing passed gives 1 h, 2 min, 5 s.
        int s = countDown - (int)passedTime;

        H = s / (60 * 60);
        s -= H * 60 * 60;
        M = s / 60;
        s -= M * 60;
        S = s;
    }
}
