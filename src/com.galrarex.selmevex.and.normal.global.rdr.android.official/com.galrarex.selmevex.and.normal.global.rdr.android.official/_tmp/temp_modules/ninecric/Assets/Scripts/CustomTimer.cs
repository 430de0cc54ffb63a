using System;
using UnityEngine;

//Counts down the test match break between sessions (resumed from the minutes saved as "myTimeSpan")
//and shows it on the innings summary that is open; a rewarded video ends the break at once
public class CustomTimer : MonoBehaviour
{
	public static CustomTimer instance;
	public int breakMinutes = 10;
	public TimeSpan timeSpanForUI;
	public TimeSpan mltCountdown;

	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		int minutes = PlayerPrefs.GetInt ("myTimeSpan", breakMinutes);
		timeSpanForUI = TimeSpan.FromMinutes (minutes > 0 ? minutes : breakMinutes);
	}

	void Update ()
	{
		if (timeSpanForUI <= TimeSpan.Zero)
			return;
		timeSpanForUI -= TimeSpan.FromSeconds (Time.unscaledDeltaTime);
		refresh ();
	}

	public void videoReward ()
	{
		timeSpanForUI = TimeSpan.Zero;
		refresh ();
	}

	void refresh ()
	{
		if (timeSpanForUI < TimeSpan.Zero)
			timeSpanForUI = TimeSpan.Zero;
		mltCountdown = TimeSpan.FromSeconds (timeSpanForUI.Seconds);
		foreach (InningSummary summary in new InningSummary[] { InningSummary.instance, InningSummary.dayStatusInstance }) {
			if (summary != null && summary.screenPanel.activeSelf)
				summary.refreshBreakTimeUI ();
		}
	}
}
