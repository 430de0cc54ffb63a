using System.Collections.Generic;

//The tournament being played: its settings, teams and fixtures, saved between runs as JSON
[System.Serializable]
public class CurrentTournamentConfig
{
	public string type;
	public string name;
	public string description;
	public string difficulty;
	public string imageName;
	public bool isTournamentActive;
	public bool isTournamentWon;
	public bool lockedUnlockedStatus;
	public int matchesCount;
	public int[] overLimit;
	public int oversInMatch;
	public int currentMatchIndex;
	public string[] tournamentTeamNames;
	public List<Team> tournamentTeams = new List<Team> ();
	public Team userTeam;
	public List<TournamentMatchData> tournamentMatches = new List<TournamentMatchData> ();

	public TournamentMatchData getCurrentMatch ()
	{
		return tournamentMatches [currentMatchIndex];
	}

	//after a match: a tie is played again, a win unlocks the next fixture (the last one wins the tournament), a loss ends it
	public void updateSaveTournamentProgress (bool isTie, bool isWin)
	{
		TournamentMatchData match = getCurrentMatch ();
		if (isWin && match.isMatchActive) {
			match.isMatchCompleted = true;
			if (currentMatchIndex < tournamentMatches.Count - 1)
				tournamentMatches [currentMatchIndex + 1].isMatchUnlocked = true;
		}
		if (isWin && currentMatchIndex == tournamentMatches.Count - 1) {
			isTournamentActive = false;
			isTournamentWon = true;
			TournamentManager.instance.tournamentWonInLastMatch = true;
		}
		if (!isTie && !isWin && match.isMatchActive && !match.isMatchCompleted) {
			TournamentManager.instance.resetCurrentTournamentConfig ();
			return;
		}
		match.isMatchActive = false;
		TournamentManager.instance.saveCurrentTournamentConfig ();
	}
}
