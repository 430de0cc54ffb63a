//The saved state of one fixture of a tournament
[System.Serializable]
public class TournamentMatchData
{
	public bool isMatchUnlocked;
	public bool isMatchActive;
	public bool isMatchCompleted;
	public string momPLayerName;
	public int momPoints;
}
