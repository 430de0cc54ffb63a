/*
 * Stores a team name, exposes its last-awakened instance, and routes its button's clicks to
 * selectTeamForTournament on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentTeamView : MonoBehaviour {

	public string teamName;
	public Button btn;

	public static TournamentTeamView instance=null;
	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {
		btn.onClick.AddListener (()=> {selectTeamForTournament();});
	}

	void selectTeamForTournament(){
	}
}
