/*
 * Fills one batting scorecard row. Awake binds eight Text children by hierarchy order, and the
 * string overload writes them. The two Player overloads turn either the player's running totals or
 * one stored innings into a name, a two-line dismissal or status, runs, balls, fours, sixes and a
 * strike rate. Players who have not batted get only their name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattingScoreCardItem : MonoBehaviour {
	public RectTransform rectTransform;
	public Text playerName;
	public Text playerStatusText1;
	public Text playerStatusText2;
	public Text runs;
	public Text balls;
	public Text fours;
	public Text sixes;
	public Text strikeRate;

	// Use this for initialization
	void Awake () {
		// Needs at least eight Text components below this object, in the order name, two status
		// lines, runs, balls, fours, sixes, strike rate; reordering children changes which field
		// each label gets.
		rectTransform = GetComponent<RectTransform> ();
		Text[] allTexts = GetComponentsInChildren<Text> ();
		playerName = allTexts [0];
		playerStatusText1=allTexts [1];
		playerStatusText2=allTexts [2];
		runs=allTexts [3];
		balls=allTexts [4];
		fours=allTexts [5];
		sixes=allTexts [6];
		strikeRate=allTexts [7];
	}
	
	public void setData(string playerName,string playerStatusText1,string playerStatusText2,string runs,string balls,string fours,string sixes,string strikeRate){
		this.playerName.text = playerName;
		this.playerStatusText1.text = playerStatusText1;
		this.playerStatusText2.text = playerStatusText2;
		this.runs.text = runs;
		this.balls.text = balls;
		this.fours.text = fours;
		this.sixes.text = sixes;
		this.strikeRate.text = strikeRate;
	}
	public void setData(Player p){
		if (p.isOut == true) {
			BallChar b = p.deliveryWhichGotUOut;
			string line1 = string.Empty;
			string line2 = string.Empty;
			// For a catch, the fielder goes on line one and the bowler on line two; for a run-out,
			// the fielder goes on line two; bowled and LBW show the bowler. A null bowler leaves a
			// single space, and any other out type leaves both lines empty.
			if (b.outType == OUT_TYPE.CATCH) {
				line1 = "c    " + b.fieldedBy.info.name;
				line2 = b.bowler == null ? " " : "b    " + b.bowler.info.name;
			} else if (b.outType == OUT_TYPE.BOLD) {
				line1 = "bowled";
				line2 = b.bowler == null ? " " : "b    " + b.bowler.info.name;
			} else if (b.outType == OUT_TYPE.RUNOUT) {
				line1 = "run out";
				line2 = "t    " + b.fieldedBy.info.name;
			} else if (b.outType == OUT_TYPE.LBW) {
				line1 = "Lbw";
				line2 = b.bowler == null ? " " : "b    " + b.bowler.info.name;
			}
			// Strike rate is runs per 100 balls with no decimals: 45 runs off 30 balls gives 150.
			// Zero balls leaves it blank instead of dividing by zero.
			setData (p.info.name, line1, line2, p.runsScored.ToString (), p.ballsFaced.ToString (), p.foursHit.ToString (), p.sixesHit.ToString (),
				(p.ballsFaced > 0) ? (((float)p.runsScored / (float)p.ballsFaced) * 100).ToString ("F0") : string.Empty);
		} else {
			string line1 = string.Empty;
			string line2 = string.Empty;
			string pname = string.Empty;

			if (p.playerRole == "Batsman0") {
				line1 = "Not Out";
				line2 = string.Empty;
			} else if (p.playerRole == "Runner1") {
				line1 = "Not Out";
				line2 = string.Empty;
			}

			// Captain and keeper tags come from the current innings' batting team and are matched
			// by name, so a player who is both gets "(C)(W)".
			if (Match.mmd.currentInnings.battingTeam.captain.info.name == p.info.name && Match.mmd.currentInnings.battingTeam.wicketKeeper.info.name == p.info.name) {
				pname = p.info.name+" (C)(W)";
			} else if (Match.mmd.currentInnings.battingTeam.captain.info.name == p.info.name) {
				pname = p.info.name+" (C)";
			} else if (Match.mmd.currentInnings.battingTeam.wicketKeeper.info.name == p.info.name) {
				pname = p.info.name+" (W)";
			} else {
				pname = p.info.name;
			}

			// Only players in the Batsman0 or Runner1 role show stats and "Not Out", and Batsman0
			// is also starred; anyone else not out gets a name-only row.
			if (p.playerRole == "Batsman0" || p.playerRole == "Runner1") {
				if (p.playerRole == "Batsman0") {
					pname += " *";
				}
				setData (pname, line1, line2, p.runsScored.ToString (), p.ballsFaced.ToString (), p.foursHit.ToString (), p.sixesHit.ToString (),
					(p.ballsFaced > 0) ? (((float)p.runsScored / (float)p.ballsFaced) * 100).ToString ("F0") : string.Empty);
			} else {
				setData (pname, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			}
		}
	}

	/// <summary>
	/// Reads one stored innings through getData. A not-out player with any runs or balls there gets
	/// stats with blank status lines, one with neither gets a name-only row, and neither case adds
	/// captain or keeper tags.
	/// </summary>
	public void setData(Player p, int inningIndex){
		PlayerInningData data = p.getData (inningIndex);
		if (data.isOut == true) {
			BallChar b = data.deliveryWhichGotUOut;
			string line1 = string.Empty;
			string line2 = string.Empty;
			if (b.outType == OUT_TYPE.CATCH) {
				line1 = "c    " + b.fieldedBy.info.name;
				line2 = b.bowler == null ? " " : "b    " + b.bowler.info.name;
			} else if (b.outType == OUT_TYPE.BOLD) {
				line1 = "bowled";
				line2 = b.bowler == null ? " " : "b    " + b.bowler.info.name;
			} else if (b.outType == OUT_TYPE.RUNOUT) {
				line1 = "run out";
				line2 = "t    " + b.fieldedBy.info.name;
			} else if (b.outType == OUT_TYPE.LBW) {
				line1 = "Lbw";
				line2 = b.bowler == null ? " " : "b    " + b.bowler.info.name;
			}
			setData (p.info.name, line1, line2, data.runsScored.ToString (), data.ballsFaced.ToString (), data.foursHit.ToString (), data.sixesHit.ToString (),
				(data.ballsFaced > 0) ? (((float)data.runsScored / (float)data.ballsFaced) * 100).ToString ("F0") : string.Empty);
		} else {
			string line1 = string.Empty;
			string line2 = string.Empty;
			if (data.runsScored != 0 || data.ballsFaced != 0) {
				setData (p.info.name, line1, line2, data.runsScored.ToString (), data.ballsFaced.ToString (), data.foursHit.ToString (), data.sixesHit.ToString (),
					(data.ballsFaced > 0) ? (((float)data.runsScored / (float)data.ballsFaced) * 100).ToString ("F0") : string.Empty);
			} else {
				setData (p.info.name, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			}
		}
	}

}
