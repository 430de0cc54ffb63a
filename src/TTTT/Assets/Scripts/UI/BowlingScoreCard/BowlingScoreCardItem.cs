/*
 * Fills one bowling scorecard row from the Player's own totals or from one stored innings, leaving
 * all but the name blank for a player who has not bowled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BowlingScoreCardItem : MonoBehaviour {
	public RectTransform rectTransform;
	public Text playerName;
	public Text overs;
	public Text maidens;
	public Text runs;
	public Text wickets;
	public Text nb;
	public Text wd;
	public Text er;

	// Use this for initialization
	void Awake () {
		// Only the RectTransform is cached here, so the eight Text fields must be assigned in the
		// inspector.
		rectTransform = GetComponent<RectTransform> ();
	}
	
	public void setData(string playerName,string overs,string maidens,string runs,string wickets,string nb,string wd,string er){
		this.playerName.text = playerName;
		this.overs.text = overs;
		this.maidens.text = maidens;
		this.runs.text = runs;
		this.wickets.text = wickets;
		this.nb.text = nb;
		this.wd.text = wd;
		this.er.text = er;
	}
	public void setData(Player p){
		if (p.oversBowled <= 0) {
			setData (p.info.name,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);	
		} else {
			overs.text = p.oversBowled.ToString ();

			// Economy is runs per six valid balls to two decimals: 30 runs off 24 gives "7.50",
			// and no valid balls leaves it blank.
			setData (p.info.name,p.oversBowled.ToString(),p._maidenOversBowled.ToString(),p.runsGiven.ToString(),p.wicketsTaken.ToString(),p._noBallsBowled.ToString(),p._wideBallsBowled.ToString(),
				(p.totalValidBallsBowled > 0) ? ((p.runsGiven * 6f / p.totalValidBallsBowled).ToString ("F2")) : (string.Empty));
		}
	}

	public void setData(Player p, int inningIndex){
		PlayerInningData pId = p.getData (inningIndex);
		// A missing innings record or zero overs both give a name-only row.
		if (pId == null) {
			setData (p.info.name,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);	
		} else {
			if (pId.oversBowled <= 0) {
				setData (p.info.name,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);	
			} else {
				overs.text = pId.oversBowled.ToString ();

				// Overs, runs, wickets and economy come from the innings data, while maidens,
				// no-balls and wides come from the Player's own fields.
				setData (p.info.name,pId.oversBowled.ToString(),p._maidenOversBowled.ToString(),pId.runsGiven.ToString(),pId.wicketsTaken.ToString(),p._noBallsBowled.ToString(),p._wideBallsBowled.ToString(),
					(pId.totalValidBallsBowled > 0) ? ((pId.runsGiven * 6f / pId.totalValidBallsBowled).ToString ("F2")) : (string.Empty));
			}
		}
	}
}
