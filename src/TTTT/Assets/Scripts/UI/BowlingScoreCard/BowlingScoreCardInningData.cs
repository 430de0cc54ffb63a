using UnityEngine;
using UnityEngine.UI;

//one innings' page of the bowling score card: a row per bowler of the fielding team
public class BowlingScoreCardInningData : MonoBehaviour
{
	public BowlingScoreCardItem[] playerSCItem;

	private void Awake ()
	{
		for (int i = 1; i < playerSCItem.Length; i++)
		{
			playerSCItem[i] = Instantiate (playerSCItem[0].transform).GetComponent<BowlingScoreCardItem> ();
			playerSCItem[i].transform.SetParent (playerSCItem[0].transform.parent, false);
			playerSCItem[i].rectTransform = playerSCItem[i].GetComponent<RectTransform> ();
			playerSCItem[i].rectTransform.anchoredPosition = playerSCItem[i - 1].rectTransform.anchoredPosition - new Vector2 (0, 25);
		}
	}

	//inning is null for an innings not played yet: the rows stay hidden
	public void show (Innings inning, Team t)
	{
		for (int i = 0; i < playerSCItem.Length; i++)
		{
			bool shown = inning != null && i < t.bowlers.Length;
			playerSCItem[i].gameObject.SetActive (shown);
			if (!shown)
				continue;
			if (inning == Match.mmd.currentInnings)
				playerSCItem[i].setData (t.bowlers[i]);
			else
				playerSCItem[i].setData (t.bowlers[i], inning.inningIndex);
		}
	}
}
