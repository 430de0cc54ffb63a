using System.Collections.Generic;
using UnityEngine;

//The player data that the server sends, shipped with the game as Resources/ServerDataConfigPlayers
public static class ServerDataConfigPlayers
{
	public static Root RootObject;

	public static void load ()
	{
		RootObject = JsonUtility.FromJson<Root> (Resources.Load<TextAsset> ("ServerDataConfigPlayers").text);
	}

	[System.Serializable]
	public class Root
	{
		public List<Result> results;
	}

	[System.Serializable]
	public class Result
	{
		public string keyname, shortname, fullname, ModelDefinationPrefabName, role, country, team;
		public int age, dobday, dobmonth, dobyear;
		public bool isrighthanded, isrighthandedbowler, isinmultiplayer;
		public double abilityrunning, abilitybatting, abilitybowling, abilitywicketkeeping, abilityfielding;
		public bool abilityisspinbowler, abilityisfastbolwer, abilityissfastbowler;
		public float minTurn, maxTurn, ballVelMin, ballVelMax;
		public int centuries, fifties, runsscored, fivewickethall;
		public float battingaverage, bowlingaverage, sr;
		public string battingStrength, bowlingStrength, fieldingStrength, battingWeakness, bowlingWeakness, fieldingWeakness;
		public int battingSkill, bowlingSkill, fieldingSkill, battingForm, bowlingForm, fieldingForm;
	}
}
