/*
 * Drives one bowler-selection row. Awake binds six Text children by order, and setData(Player)
 * derives style, speed, a turn figure, overs left and economy from the player's ability and stats.
 * buttonPressed forwards taps to the card singleton unless the quota is used up. The select
 * methods recolour texts and background from inspector colour arrays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BowlerSelectionCardItem : MonoBehaviour{
	public RectTransform rectTransform;
	public Text playerName;
	public Text oversLeft;
	public Text speed;
	public Text turnSwing;
	public Text style;
	public Text er;

    public Color[] unSelected,selected ;
	public Sprite selectedBar,unSelectedBar;

	public Player player;
	// Use this for initialization
	void Awake () {
		rectTransform = GetComponent<RectTransform> ();
		Text[] allTexts = GetComponentsInChildren<Text> ();
		playerName = allTexts [0];
		oversLeft = allTexts [1];
		speed=allTexts [2];
		turnSwing = allTexts [3];
		style = allTexts [4];
		er = allTexts [5];
	}

	public void setData(string playerName,string oversLeft,string speed,string turnSwing,string style,string er){
		this.playerName.text = playerName;
		if (Match.mmd.gameMode.mode == Mode.TEST) {
            this.oversLeft.text = string.Empty;
		} else {
			this.oversLeft.text = oversLeft;
		}
		this.speed.text = speed;
		this.turnSwing.text = turnSwing;
		this.style.text = style;
		this.er.text = er;
	}
	/// <summary>
	/// Style comes from the turn range. A max above 0.25 with a smaller negative side reads as off
	/// spin or in-swing, and a min below -0.25 with the larger magnitude as leg spin or out-swing;
	/// otherwise the plain label applies. For example, a spinner with maxTurn 0.4 and minTurn -0.1
	/// is "Off Spin". A player with none of the three bowler flags gets an empty style.
	/// </summary>
	public void setData(Player p){
		string style = string.Empty;
		if (p.info.ability.isSpinBowler) {
			if ((p.info.ability.maxTurn > 0.25f) && (Mathf.Abs (p.info.ability.minTurn) < p.info.ability.maxTurn)) {
				style = "Off Spin";
			} else if (p.info.ability.minTurn < -0.25f && (Mathf.Abs (p.info.ability.minTurn) > p.info.ability.maxTurn)) {
				style = "Leg Spin";
			} else {
				style = "Spin";
			}
		} else if (p.info.ability.isFastBowler) {
			if ((p.info.ability.maxTurn > 0.25f) && (Mathf.Abs (p.info.ability.minTurn) < p.info.ability.maxTurn)) {
				style = "In Swing Med";
			} else if (p.info.ability.minTurn < -0.25f && (Mathf.Abs (p.info.ability.minTurn) > p.info.ability.maxTurn)) {
				style = "Out Swing Med";
			} else {
				style = "Med Fast";
			}
		} else if (p.info.ability.isSFastBowler) {
			if ((p.info.ability.maxTurn > 0.25f) && (Mathf.Abs (p.info.ability.minTurn) < p.info.ability.maxTurn)) {
				style = "In Swing Fast";
			} else if (p.info.ability.minTurn < -0.25f && (Mathf.Abs (p.info.ability.minTurn) > p.info.ability.maxTurn)) {
				style = "Out Swing Fast";
			} else {
				style = "Fast";
			}
		}
		// Speed is maxBowlingSpeed times 3.6, so 40 gives "144". The turn figure is the range
		// width times 2.5: 0.4 to -0.1 gives 1.25, shown as "1". Economy is runs per six valid
		// balls, so 30 off 24 gives "7.50".
		setData (p.info.name,
			(Match.mmd.overLimitPerBowler - p.oversBowled).ToString (),
			(p.info.ability.maxBowlingSpeed * 3.6f).ToString ("F0"),
			((Mathf.Abs (p.info.ability.maxTurn -p.info.ability.minTurn))*5/2).ToString ("F0"),
			style,
			(p.totalValidBallsBowled > 0) ? ((p.runsGiven * 6f / p.totalValidBallsBowled).ToString ("F2")) : (string.Empty));
		player = p;
	}

	public void buttonPressed(){
		if (player.oversBowled >= Match.mmd.overLimitPerBowler) {
			return;
		}
		BowlerSelectionCard.bosc.playerButtonPressed (this);
	}

	/// <summary>
	/// selected needs at least seven colours, the seventh tinting the row background; unSelected
	/// needs six, and the background returns to white.
	/// </summary>
	public void selectVisually(){
		playerName.color = selected [0];
		oversLeft.color = selected [1];
		speed.color = selected [2];
		turnSwing.color = selected [3];
		style.color = selected [4];
		er.color = selected [5];
		GetComponent<Image>().color = selected [6];
	}
	public void unSelectVisually(){
		playerName.color = unSelected [0];
		oversLeft.color = unSelected [1];
		speed.color = unSelected [2];
		turnSwing.color = unSelected [3];
		style.color = unSelected [4];
		er.color = unSelected [5];
		GetComponent<Image>().color = Color.white;
	}
}
