/*
 * Turns the server team list into Team objects wired to players from AllPlayerData.allPlayerInfos,
 * then picks the Test and ODI line-ups by short name. Initilise makes two passes over
 * ServerDataConfigTeams.RootObject.results. The first builds each Team, and the second sets
 * archRival and indexPos, because a rival can only be found by full name once every team exists.
 * Player lookups index the shared dictionary, so AllPlayerData.Initialize must have filled it
 * first.
 */
using UnityEngine;
using System.Linq;

public class AllTeamData : MonoBehaviour
{
	public static AllTeamData atd;

	public Team[] allTeams;
	public Team[] testModeTeams;
	public Team[] odiModeTeams;
	public bool loadTestingTeams=false;

	string[] testModeTeamsName={"AUS","BAN","ENG","PAK","NZL","IND","SAF","SLK","WIN","ZIM"};
	string[] odiModeTeamsName={"WIN","SLK","SAF","PAK","NZL","IND","ENG","BAN","AUS","HK","SCO","OMA","ZIM","AFG","IRE","NL"};

	#region Awake()
	public void Awake ()
	{
		if (atd == null) {
			atd = this;
			DontDestroyOnLoad (this);
		} else if (atd != this) {
			Destroy (this);
		}
	}
	#endregion

	public void Initilise ()
	{
		if (loadTestingTeams) {
			InitTestingTeams ();
		} else {

			allTeams = new Team[ServerDataConfigTeams.RootObject.results.Count];


			for (int i = 0; i < allTeams.Length; i++) {
				ServerDataConfigTeams.Result r = ServerDataConfigTeams.RootObject.results [i];

				// On low-end builds the eleven listed players get their model prefab name
				// rewritten from the team short name: IND_T becomes LowEndDev/TempINDTest and IND
				// becomes LowEndDev/TempIND. The change lands on the shared PlayerInfo objects in
				// the static dictionary.
				if (!CustomBuildSettings.isForHighEndDevices) {
					for (int j = 0; j < 11; j++) {
						if (r.shortname.Contains ("_T")) {
							AllPlayerData.allPlayerInfos [r.players [j]].modelDefinationPrefabName = "LowEndDev/Temp" + r.shortname.Replace ("_T", string.Empty) + "Test";
						} else {
							AllPlayerData.allPlayerInfos [r.players [j]].modelDefinationPrefabName = "LowEndDev/Temp" + r.shortname;
						}
					}
				}

				//Hack for test
				if (r.shortname.Contains ("_T")) {
					// Stripping _T gives the Test and ODI variants of a side the same short name,
					// so both load the same Flags/IND and Flags/INDsml sprites.
					r.shortname = r.shortname.Replace ("_T", string.Empty);
				}

				Sprite flagSprite = Resources.Load<Sprite> ("Flags/" + r.shortname);
				Sprite flagSpriteSmall = Resources.Load<Sprite> ("Flags/" + r.shortname + "sml");



				allTeams [i] = new Team (r.shortname, r.name, new PlayerInfo[] {
					AllPlayerData.allPlayerInfos [r.players [0]],
					AllPlayerData.allPlayerInfos [r.players [1]],
					AllPlayerData.allPlayerInfos [r.players [2]],
					AllPlayerData.allPlayerInfos [r.players [3]],
					AllPlayerData.allPlayerInfos [r.players [4]],
					AllPlayerData.allPlayerInfos [r.players [5]],
					AllPlayerData.allPlayerInfos [r.players [6]],
					AllPlayerData.allPlayerInfos [r.players [7]],
					AllPlayerData.allPlayerInfos [r.players [8]],
					AllPlayerData.allPlayerInfos [r.players [9]],
					AllPlayerData.allPlayerInfos [r.players [10]]

				}, r.bowlingOrder.ToArray (), flagSprite, flagSpriteSmall, r.captain, r.rank, r.wins, r.losses, r.matches);
			}

			for (int i = 0; i < allTeams.Length; i++) {
				ServerDataConfigTeams.Result r = ServerDataConfigTeams.RootObject.results [i];
				allTeams [i].archRival = getTeamFullName (r.archrivals);
				allTeams [i].indexPos = i;

			}

		}

		testModeTeams = new Team[testModeTeamsName.Length];
		int j2 = 0;
		for (int i = 0; i < testModeTeams.Length; i++) {
			// The reverse search returns the last team in allTeams with a matching teamName, while
			// the ODI list below takes the first, so when two teams share a name the two lists can
			// pick different ones. A name with no match leaves a null entry.
			testModeTeams [j2] = getTeamFromShortNameReverseSearch (testModeTeamsName [i]);
			j2++;
		}
		odiModeTeams = new Team[odiModeTeamsName.Length];
		for (int i = 0; i < odiModeTeams.Length; i++) {
			odiModeTeams [i] = getTeamFromShortName (odiModeTeamsName [i]);
		}
	}


	#region getTeamShortName()
	public Team getTeamFromShortNameReverseSearch (string name)
	{
		foreach (Team t in allTeams.Reverse ()) {
			if (t.teamName == name) {
				return t;	

			}
		}
		return null;
	}

	public Team getTeamFromShortName (string name)
	{
		foreach (Team t in allTeams) {
			if (t.teamName == name) {
				return t;	

			}
		}
		return null;
	}
	#endregion

	#region getTeamFullName()
	public Team getTeamFullName (string name)
	{
		foreach (Team t in allTeams) {
			if (t.fullName == name) {
				return t;	

			}
		}
		return null;
	}
	#endregion

	#region InitTestingTeams()
	public void InitTestingTeams ()
	{
	}
	#endregion
}

[System.Serializable]
public class TeamTextureInfo
{
	
	Texture2D info;


}
