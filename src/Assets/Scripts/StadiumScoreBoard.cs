/*
 * Copies match state onto every scoreboard in the scene. Each board adds itself to a shared static
 * list on Awake, and the static setScoreBoard pushes the same teams, scores and overs to every
 * listed board through set. The list exists only while boards are registered, so setScoreBoard
 * needs at least one board to have awoken.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StadiumScoreBoard : MonoBehaviour {

	public static List<StadiumScoreBoard> allBoards;

	public Image yourFlag;
	public Text yourName;
	public Text yourScore;
	public Text yourOvers;
	public Text yourPlayer;
	public Text yourPlayerStatus;
	
	public Image oppFlag;
	public Text oppName;
	public Text oppScore;
	public Text oppOvers;
	public Text oppPlayer;
	public Text oppPlayerStatus;

	private void Awake () {
		if (allBoards == null) {
			allBoards = new List<StadiumScoreBoard>(4);
			allBoards.Add(this);
		}
		else {
			allBoards.Add(this);
		}
	}

	/// <summary>
	/// Destroying any one board empties and nulls the whole shared list, not just this board's
	/// entry.
	/// </summary>
	private void OnDestroy () {
		if (allBoards != null) {
			allBoards.Clear();
			allBoards = null;
		}
	}

	public void set (Team yourTeam, Team oppTeam, string yourScore, string oppScore, string yourOvers, string oppOvers, bool isBatting) {

		yourFlag.sprite = yourTeam.flag;
		yourName.text = yourTeam.teamName;

		oppName.text = oppTeam.teamName;
		oppFlag.sprite = oppTeam.flag;

		this.yourScore.text = yourScore;
		this.oppScore.text = oppScore;
		this.yourOvers.text = yourOvers;
		this.oppOvers.text = oppOvers;
		
		// isBatting decides which side is labelled batsman and which bowler. A player name is
		// written only when that player is set; otherwise the previous text stays.
		if (isBatting) {
			yourPlayerStatus.text = "BATSMAN";
			oppPlayerStatus.text = "BOWLER";
			
			if (yourTeam.currentBatsman != null) {
				yourPlayer.text = yourTeam.currentBatsman.info.name;
			}
			if (oppTeam.currentBowler != null) {
				oppPlayer.text = oppTeam.currentBowler.info.name;
			}
		}
		else {
			yourPlayerStatus.text = "BOWLER";
			oppPlayerStatus.text = "BATSMAN";
			
			if (yourTeam.currentBowler != null) {
				yourPlayer.text = yourTeam.currentBowler.info.name;
			}
			if (oppTeam.currentBatsman != null) {
				oppPlayer.text = oppTeam.currentBatsman.info.name;
			}
		}
	}

	public static void setScoreBoard (Team yourTeam, Team oppTeam, string yourScore, string oppScore, string yourOvers, string oppOvers, bool isBatting) {
		// allBoards is null until some board awakes or after any board is destroyed, so this loop
		// depends on that timing.
		foreach (StadiumScoreBoard board in allBoards) {
			board.set(yourTeam, oppTeam, yourScore, oppScore, yourOvers, oppOvers, isBatting);
		}
	}
}
