/*
 * Fills one innings of a batting scorecard: Awake clones the first row into ten more, and show
 * writes each roster player into a row, then builds the fall-of-wickets, extras and total lines
 * with the current run rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattingScoreCardInningData : MonoBehaviour
{
	public BattingScoreCardItem[] playerSCItem;
  public Text fowText;
  public Text extrasText;
  public Text runsOverText;

	private void Awake ()
	{
		// Needs playerSCItem to have at least 11 slots with slot 0 set; each clone goes under the
		// same parent, 25 units below the previous row.
		for (int i = 1; i < 11; i++)
		{
			playerSCItem[i] = Instantiate (playerSCItem[0].transform).GetComponent<BattingScoreCardItem> ();
			playerSCItem[i].transform.SetParent (playerSCItem[0].transform.parent, false);	

                        playerSCItem[i].rectTransform = playerSCItem[i].GetComponent<RectTransform>();

			playerSCItem[i].rectTransform.anchoredPosition = playerSCItem[i - 1].rectTransform.anchoredPosition - new Vector2 (0, 25);
		}
	}

	public void show (Innings inning, Team t)
	{
		int index = 0;
		// Only the live innings uses the one-argument setData; other innings also pass their
		// inningIndex.
		if (inning == Match.mmd.currentInnings)
		{
			foreach (BattingScoreCardItem battingScoreCardItem in playerSCItem)
			{
				// Rows map to roster players by position, so rosterPlayers needs at least as many
				// entries as there are rows.
				battingScoreCardItem.setData (t.rosterPlayers[index]);
				index++;
			}
		}
		else
		{
			foreach (BattingScoreCardItem battingScoreCardItem in playerSCItem)
			{
				battingScoreCardItem.setData (t.rosterPlayers[index],inning.inningIndex);
				index++;
			}
		}

		string fow = string.Empty;
		for (int i = 0; i < inning.overManager.fowDeliveries.Count; i++)
		{
			// Each entry is the score at that wicket and the wicket number, e.g. 34/1  58/2.
			fow += string.Empty + inning.overManager.fowDeliveries[i].scoreTillThisDelivery + "/" + (i + 1) + "  ";
		}
		fowText.text = "FOW:  " + fow;

		int extras = 0;
		foreach (Over over in inning.overManager.overs)
		{
			extras += over.getExtras ();
		}
		extrasText.text = "EXTRAS:   " + extras;

		OverManagement om = inning.overManager;
		string crr = string.Empty;
		int ballsTotal = om.totalOvers () * 6 + om.currentOver.getCountableDeliveries ();
		// No balls yet leaves the rate blank instead of dividing by zero.
		if (ballsTotal == 0){
			crr = string.Empty;
		}else{
			// Runs per six balls: with totalOvers() of 7 and 3 countable balls, ballsTotal is 45,
			// so 45 runs give 45 / 7.5 = 6.00.
			crr = "CRR: " + ((float)om.totalRuns / ((float)ballsTotal / 6)).ToString ("F2");
		}
        runsOverText.text = "TOTAL: " + inning.overManager.totalRuns + "/" + inning.wicketsFallen
            + " (" + inning.overManager.oversStatusString() + ") " + crr;
	}
}
