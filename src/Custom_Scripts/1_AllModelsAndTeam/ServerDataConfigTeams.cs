using System.Collections.Generic;
using UnityEngine;

//Loads the team and player data that the server sends (shipped with the game as Resources/ServerDataConfigTeams
//and Resources/ServerDataConfigPlayers), fills AllPlayerData and AllTeamData, then tells the splash it is done
public class ServerDataConfigTeams : MonoBehaviour
{
	public static Root RootObject;
	public static bool serverDataLoadingComplete;

	void Start ()
	{
		ServerDataConfigPlayers.load ();
		RootObject = JsonUtility.FromJson<Root> (Resources.Load<TextAsset> ("ServerDataConfigTeams").text);
		if (AllPlayerData.apd != null) {
			//a new AllPlayerData loads the players afresh (the static table may hold an earlier load's)
			if (AllPlayerData.apd.allplayerInfo == null || AllPlayerData.apd.allplayerInfo.Length == 0)
				AllPlayerData.allPlayerInfos.Clear ();
			AllPlayerData.apd.Initialize ();
		}
		if (AllTeamData.atd != null)
			AllTeamData.atd.Initilise ();
		serverDataLoadingComplete = true;
	}

	[System.Serializable]
	public class Root
	{
		public List<Result> results;
	}

	[System.Serializable]
	public class Result
	{
		public string shortname, name, archrivals;
		public List<string> players, bowlingOrder;
		public int captain, rank, wins, losses, matches;
	}
}
