using System;
using UnityEngine;
using UnityEngine.UI;

//Shows a countdown as days, hours, minutes and seconds
public class TimerUI : MonoBehaviour
{
	public Text daysText;
	public Text hoursText;
	public Text minutesText;
	public Text secondsText;

	public void refreshBreakTimeUI (TimeSpan timeLeft)
	{
		if (timeLeft < TimeSpan.Zero)
			timeLeft = TimeSpan.Zero;
		daysText.text = timeLeft.Days.ToString ("D2");
		hoursText.text = timeLeft.Hours.ToString ("D2");
		minutesText.text = timeLeft.Minutes.ToString ("D2");
		secondsText.text = timeLeft.Seconds.ToString ("D2");
	}
}
