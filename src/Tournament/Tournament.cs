using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//One tournament card on the tournament screen: its settings and saved progress; opening it makes it the current tournament
public class Tournament : MonoBehaviour
{
	public static Tournament instance;

	public string type;
	public string imageName;
	public string description;
	public string difficulty;
	public bool lockedUnlockedStatus;
	public bool isTournamentActive;
	public bool isTournamentWon;
	public int matchesCount;
	public int oversInMatch;
	public int[] overLimit;
	public string[] tournamentTeamNames;
	public List<Team> tournamentTeams = new List<Team> ();
	public List<TournamentMatchData> tournamentMatches = new List<TournamentMatchData> ();
	public Team userTeam;

	public Text titleText;
	public Text statusText;
	public Image tournamentImage;
	public GameObject lockedGO;
	public Button btn;

	void Start ()
	{
		btn.onClick.AddListener (OpenTeamSelectionScreen);
	}

	public void OpenTeamSelectionScreen ()
	{
		if (!lockedUnlockedStatus)
			return;
		instance = this;
		CurrentTournamentConfig config = TournamentManager.instance.currentTournamentConfig;
		config.type = type;
		config.name = name;
		config.description = description;
		config.imageName = imageName;
		config.lockedUnlockedStatus = lockedUnlockedStatus;
		config.isTournamentActive = isTournamentActive;
		config.isTournamentWon = isTournamentWon;
		config.matchesCount = matchesCount;
		config.overLimit = overLimit;
		config.tournamentTeamNames = tournamentTeamNames;
		config.tournamentTeams = new List<Team> (tournamentTeams);
		config.tournamentMatches = tournamentMatches;
		config.currentMatchIndex = 0;
		TournamentScrollView.instance.infoBoxTitleText.text = name;
		TournamentScrollView.instance.infoBoxDescriptionText.text = description;
		TournamentScrollView.instance.tournamentTeamSelectionScreen.SetActive (true);
		if (TournamentTeamSelectionScreen.instance != null)
			TournamentTeamSelectionScreen.instance.Start ();
	}

	//the overs or difficulty of the current tournament have changed
	public void refresh ()
	{
		difficulty = TournamentManager.instance.currentTournamentConfig.difficulty;
		oversInMatch = TournamentManager.instance.currentTournamentConfig.oversInMatch;
		refreshUI ();
	}

	public void refreshUI ()
	{
		titleText.text = name;
		tournamentImage.sprite = Resources.Load<Sprite> ("Tournament/" + imageName);
		lockedGO.SetActive (!lockedUnlockedStatus);
		statusText.text = !lockedUnlockedStatus ? "LOCKED" : isTournamentWon ? "WON" : isTournamentActive ? "RESUME" : "PLAY";
	}
}
