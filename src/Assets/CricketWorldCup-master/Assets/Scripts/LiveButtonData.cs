using System;
using UnityEngine;
using UnityEngine.UI;

//The main menu's live events button: shows the earliest live match that can be played now, else the next one to
//unlock, with its teams and countdown from the server time
public class LiveButtonData : MonoBehaviour
{
	public static LiveButtonData instance;
	public Image team1Flag;
	public Image team2Flag;
	public Text matchNameText;
	public Text timeText;

	void Awake ()
	{
		instance = this;
	}

	public void showEarliestMatch ()
	{
		LiveSeriesData data = LiveSeriesData.instance;
		Match_local earliest = null;
		if (data != null && data.isEventsDataAvailable) {
			DateTime now = data.getTimeSinceLastRequest ();
			foreach (LiveEventInfo series in data.allLiveEventInfo) {
				foreach (Match_local match in series.Matches) {
					match.isAvailable = data.isMatchAvailable (now, match.StartDate, match.EndDate);
					match.isExpired = data.isMatchExpired (now, match.EndDate);
					if (!match.isExpired && (earliest == null || (match.isAvailable && !earliest.isAvailable)
					    || (match.isAvailable == earliest.isAvailable && match.StartDate < earliest.StartDate)))
						earliest = match;
				}
			}
		}
		if (earliest == null) {
			matchNameText.text = "NO LIVE MATCHES";
			timeText.text = string.Empty;
			return;
		}
		team1Flag.sprite = AllTeamData.atd.allTeams [data.getIndex (earliest.Team1)].flag;
		team2Flag.sprite = AllTeamData.atd.allTeams [data.getIndex (earliest.Team2)].flag;
		matchNameText.text = earliest.Team1 + " VS " + earliest.Team2;
		TimeSpan left = data.getEndsInTimeMatch (data.getTimeSinceLastRequest (), earliest);
		timeText.text = (earliest.isAvailable ? "ENDS IN " : "UNLOCKS IN ") + string.Format ("{0:D2}D {1:D2}H {2:D2}M", left.Days, left.Hours, left.Minutes);
	}
}
