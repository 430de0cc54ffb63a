using System.Collections.Generic;
using UnityEngine;

//Offline tournaments: the tournaments offered (from MlAppConfig), the one being played, its fixtures and
//man of the match awards; saves it in PlayerPrefs ("tempTour_" + name) so that it can be resumed
public class TournamentManager : MonoBehaviour
{
	public static TournamentManager instance;
	public MlAppConfig.TournamentConfig[] allTournamentsConfig;
	public CurrentTournamentConfig currentTournamentConfig = new CurrentTournamentConfig ();
	public bool isTournamentModeActive;
	public bool isMenuBtnClickedGS;
	public bool tournamentWonInLastMatch;
	public string tempUserTeamName;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else if (instance != this) {
			Destroy (this);
		}
	}

	public void addMatchInConfig (TournamentMatch match)
	{
		currentTournamentConfig.tournamentMatches.Add (new TournamentMatchData {
			isMatchUnlocked = match.isMatchUnlocked,
			isMatchActive = match.isMatchActive,
			isMatchCompleted = match.isMatchCompleted,
			momPLayerName = match.momPLayerName,
			momPoints = match.momPoints
		});
	}

	public void selectedMatchIdentifier (TournamentMatch match, int index)
	{
		currentTournamentConfig.currentMatchIndex = index;
		currentTournamentConfig.tournamentMatches [index].isMatchActive = true;
		currentTournamentConfig.isTournamentActive = true;
	}

	public void saveCurrentTournamentConfig ()
	{
		PlayerPrefs.SetString ("tempTour_" + currentTournamentConfig.name, JsonUtility.ToJson (currentTournamentConfig));
		PlayerPrefs.SetString ("LastSelectedMatchIndex", currentTournamentConfig.currentMatchIndex.ToString ());
		PlayerPrefs.Save ();
	}

	//starts the current tournament again from its first fixture
	public void resetCurrentTournamentConfig ()
	{
		PlayerPrefs.DeleteKey ("tempTour_" + currentTournamentConfig.name);
		currentTournamentConfig.isTournamentActive = false;
		currentTournamentConfig.isTournamentWon = false;
		currentTournamentConfig.currentMatchIndex = 0;
		currentTournamentConfig.tournamentMatches.Clear ();
	}

	//the tournament and fixture of the last match that was started
	public string getLastSelectedTournamentName ()
	{
		return PlayerPrefs.GetString ("LastPLayedTournament", string.Empty);
	}

	public string getLastSelectedMatchIndex ()
	{
		return PlayerPrefs.GetString ("LastSelectedMatchIndex", "0");
	}

	public string getMomName (Team winningTeam)
	{
		Player mom = winningTeam.getMoM ();
		TournamentMatchData match = currentTournamentConfig.getCurrentMatch ();
		match.momPLayerName = mom.info.fullName.ToUpper ();
		match.momPoints = (int)mom.momPoints;
		saveCurrentTournamentConfig ();
		return match.momPLayerName;
	}

	//the player with the most man of the match points over the tournament (the final won by your team)
	public string getManOfTheTournament ()
	{
		getMomName (Match.mmd.yourTeam);
		Dictionary<string, int> points = new Dictionary<string, int> ();
		string best = string.Empty;
		foreach (TournamentMatchData match in currentTournamentConfig.tournamentMatches) {
			if (string.IsNullOrEmpty (match.momPLayerName))
				continue;
			points [match.momPLayerName] = (points.ContainsKey (match.momPLayerName) ? points [match.momPLayerName] : 0) + match.momPoints;
			if (best == string.Empty || points [match.momPLayerName] > points [best])
				best = match.momPLayerName;
		}
		return best;
	}
}
