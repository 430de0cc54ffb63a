using System;
using UnityEngine;

//The game's remote app config (match formats, tournaments, update and tutorial prompts, batting boosts and
//multiplayer timings), shipped with the game as Resources/MlAppConfig; what it leaves out keeps the game's defaults
[Serializable]
public class MlAppConfig
{
	public static MlAppConfig config = JsonUtility.FromJson<MlAppConfig> (Resources.Load<TextAsset> ("MlAppConfig").text);

	public GameMode quick = GameMode.quick;
	public GameMode tournamentBlitz = GameMode.tournamentBlitz;
	public GameMode testMatch = GameMode.testMatch;
	public GameMode t20 = GameMode.t20;
	public GameMode oneDay = GameMode.oneDay;
	public TournamentConfig[] allTournamentsConfig = new TournamentConfig[0];

	public bool forceUpdate, optionalUpdate, directTutorial, forceTutorial, optionalTutorial;
	public string updateMsg, tutorialMsg;

	//batting timing and power multipliers: before the first win, after one win, and after that
	public float NoWin_TIMINGBOOST = 1, OneWin_TIMINGBOOST = 1, Normal_TIMINGBOOST = 1;
	public float NoWin_POWER_BOOST = 1, OneWin_POWER_BOOST = 1, Normal_POWER_BOOST = 1;

	//multiplayer: an ad every this many challenges sent, match making timings (below 1: the game's own) and bot caching
	public int mpSender_Ad_Fq = 1;
	public int mmCancelSec2, lbFetchTime3, botMmTime5;
	public float ccWait4;
	public bool cachedBots;

	//the teams first shown on the team selection screen (short names)
	public string defaultYourTeam, defaultOpptTeam;

	[Serializable]
	public class TournamentConfig
	{
		public string type, name, imageName, description;
		public bool lockedUnlockedStatus;
		public int matchesNumber;
		public int[] overLimit;
		public string[] teamsName;
	}
}
