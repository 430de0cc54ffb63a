/*
 * Builds the player roster that team setup reads by key. Initialize fills the static
 * allPlayerInfos dictionary, keyed by keyname, either from fixed test players when
 * loadTestingPlayers is set or from ServerDataConfigPlayers.RootObject.results. It then copies
 * every value into allplayerInfo and keeps those with isinmultiplayer set in allMPPlayerInfo. The
 * dictionary is static, so its contents outlive this component and are shared by every instance.
 * AllTeamData.Initilise indexes it directly, so Initialize has to run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllPlayerData : MonoBehaviour
{
	public static AllPlayerData apd;
	/// <summary>
	/// Static, so entries survive scene changes and duplicate components; 600 is only the starting
	/// capacity and the dictionary grows past it. AllTeamData looks players up by these exact
	/// keyname strings, so a key missing here makes its indexer throw KeyNotFoundException.
	/// </summary>
	public static Dictionary<string,PlayerInfo> allPlayerInfos=new Dictionary<string, PlayerInfo>(600);

	//Array of all players
	public PlayerInfo[] allplayerInfo;
	//Array of all players enabled for multiplayer
	public PlayerInfo[] allMPPlayerInfo;
	//Loading custom test players
	public bool loadTestingPlayers=false;

	//Dictionary Instances VS create a new one.
	public Dictionary<string,PlayerInfo> allPlayerInfosInstance = new Dictionary<string, PlayerInfo> (600);

	#region All Player Datas Variables
	public static string keyname,
	shortname,
	fullname,
	ModelDefinationPrefabName,
	age, dobday,
	dobmonth,
	dobyear,
	isrighthanded,
	abilityrunning,
	abilitybatting,
	abilitybowling,
	abilitywicketkeeping,
	abilityfielding,
	abilityisfastbolwer,
	abilityisspinbowler,
	centuries,
	fifties,
	battingaverage,
	runsscored,
	fivewickethall,
	bowlingaverage;
	#endregion

	#region Awake()
	/// <summary>
	/// The first instance to wake becomes apd and is kept across scene loads; any later instance
	/// removes only this component and leaves its GameObject in place.
	/// </summary>
	public void Awake ()
	{
		if (apd == null) {
			apd = this;
			DontDestroyOnLoad (this);
		} else if (apd != this) {
			Destroy (this);	
		}
	}
	#endregion

	/// <summary>
	/// Guards the server branch: Dictionary.Add throws ArgumentException on a key that already
	/// exists, and because allPlayerInfos is static, loading the same results a second time would
	/// hit the keys added the first time.
	/// </summary>
	private bool initialisedOnce;

	public void Initialize ()
	{
		//Debugging only
		if (loadTestingPlayers) {

			allPlayerInfos.Add ("Sachin", new PlayerInfo ("Sachin", "Sachin", "Sachin Tendulkar", "Sachin", 24, 7, 11, 1990, true, true,
				new PlayerAbility (1, 1, 1, 1, 1, true, false, false, 0f, 0f, 30f, 35f, 0.6f, 1.0f, 0.1f), new PlayerCareerStats (500, 250, 98, 25000, 1, 25f), false, "BATSMAN", "IND", "RCB", "LegSpin", "OffSpin", "Boundary", "Bouncer", "Flat Pitch", "Slips", 0, 0, 0, 0, 0
				, 0, 80.56f));

			allPlayerInfos.Add ("TestAlpha", new PlayerInfo ("TestAlpha", "TestAlpha", "Mahender Singh Dhoni", "TestAlpha", 22, 7, 11, 1992, true,
				true, new PlayerAbility (1, 1, 1, 1, 1, true, false, false, 0f, 0f, 30f, 35f, 0.6f, 1.0f, 0.1f),
				new PlayerCareerStats (500, 250, 98, 25000, 1, 25f), false, "BATSMAN", "IND", "RCB", "LegSpin", "OffSpin", "Boundary", "Bouncer", "Flat Pitch", "Slips", 0, 0, 0, 0, 0, 0, 80.56f));

			allPlayerInfos.Add ("TestBeta", new PlayerInfo ("TestBeta", "TestBeta", "Mahender Singh Dhoni", "TestBeta", 22, 7, 11, 1992, true,
				true, new PlayerAbility (1, 1, 1, 1, 1, true, false, false, 0f, 0f, 30f, 35f, 0.6f, 1.0f, 0.1f),
				new PlayerCareerStats (500, 250, 98, 25000, 1, 25f), false, "BATSMAN", "IND", "RCB", "LegSpin", "OffSpin", "Boundary", "Bouncer", "Flat Pitch", "Slips", 0, 0, 0, 0, 0, 0, 80.56f));

			allPlayerInfos.Add ("TestGamma", new PlayerInfo ("TestGamma", "TestGamma", "Mahender Singh Dhoni", "TestGamma", 22, 7, 11, 1992, true,
				true, new PlayerAbility (1, 1, 1, 1, 1, true, false, false, 0f, 0f, 30f, 35f, 0.6f, 1.0f, 0.1f),
				new PlayerCareerStats (500, 250, 98, 25000, 1, 25f), false, "BATSMAN", "IND", "RCB", "LegSpin", "OffSpin", "Boundary", "Bouncer", "Flat Pitch", "Slips", 0, 0, 0, 0, 0, 0, 80.56f));

			allPlayerInfos.Add ("Afridi", new PlayerInfo ("Afridi", "Afridi", "Mahender Singh Dhoni", "Afridi", 22, 7, 11, 1992, true,
				true, new PlayerAbility (1, 1, 1, 1, 1, true, false, false, 0f, 0f, 30f, 35f, 0.6f, 1.0f, 0.1f),
				new PlayerCareerStats (500, 250, 98, 25000, 1, 25f), false, "BATSMAN", "IND", "RCB", "LegSpin", "OffSpin", "Boundary", "Bouncer", "Flat Pitch", "Slips", 0, 0, 0, 0, 0, 0, 80.56f));

			allPlayerInfos.Add ("Virat Kohli", new PlayerInfo ("Virat Kohli", "Virat Kohli", "Mahender Singh Dhoni", "Virat Kohli", 22, 7, 11, 1992, true,
				true, new PlayerAbility (1, 1, 1, 1, 1, true, false, false, 0f, 0f, 30f, 35f, 0.6f, 1.0f, 0.1f),
				new PlayerCareerStats (500, 250, 98, 25000, 1, 25f), false, "BATSMAN", "IND", "RCB", "LegSpin", "OffSpin", "Boundary", "Bouncer", "Flat Pitch", "Slips", 0, 0, 0, 0, 0, 0, 80.56f));

			allPlayerInfos.Add ("MS Dhoni", new PlayerInfo ("MS Dhoni", "MS Dhoni", "Mahender Singh Dhoni", "MS Dhoni", 22, 7, 11, 1992, true,
				true, new PlayerAbility (1, 1, 1, 1, 1, true, false, false, 0f, 0f, 30f, 35f, 0.6f, 1.0f, 0.1f),
				new PlayerCareerStats (500, 250, 98, 25000, 1, 25f), false, "BATSMAN", "IND", "RCB", "LegSpin", "OffSpin", "Boundary", "Bouncer", "Flat Pitch", "Slips", 0, 0, 0, 0, 0, 0, 80.56f));

			// Adds thirty filler players keyed Temp 0 to Temp 29. The fourth argument, which the
			// server branch fills from ModelDefinationPrefabName, is TempInd for i below 11 (Temp
			// 0 to Temp 10) and TempAus for the other nineteen.
			for (int i = 0; i < 30; i++) {
				allPlayerInfos.Add ("Temp " + i, new PlayerInfo ("Temp " + i, "Temp " + i, "Temporary Awesome Player "+i, i<11?"TempInd":"TempAus", 22, 1, 1, 1992, true,
					true, new PlayerAbility (1, 1, 1, 1, 1, true, false, false, 0f, 0f, 30f, 35f, 0.6f, 1.0f, 0.1f),
					new PlayerCareerStats (500, 250, 98, 25000, 1, 25f), false, "BATSMAN", "IND", "RCB", "LegSpin", "OffSpin", "Boundary", "Bouncer", "Flat Pitch", "Slips", 0, 0, 0, 0, 0, 0, 80.56f));
			}
				
		} else {
			if (!initialisedOnce) {
				for (int i = 0; i < ServerDataConfigPlayers.RootObject.results.Count; i++) {
					ServerDataConfigPlayers.Result r = ServerDataConfigPlayers.RootObject.results [i];

					// Each server result maps field by field onto PlayerInfo, except that the last
					// three PlayerAbility arguments are fixed at 0.6, 1.0 and 0.1 for every player
					// rather than read from the result.
					allPlayerInfos.Add (r.keyname, new PlayerInfo (r.keyname, r.shortname, r.fullname, r.ModelDefinationPrefabName, r.age, r.dobday,
						           r.dobmonth, r.dobyear, r.isrighthanded, r.isrighthandedbowler,
						           new PlayerAbility ((float)r.abilityrunning, (float)r.abilitybatting, (float)r.abilitybowling, (float)r.abilitywicketkeeping, (float)r.abilityfielding, r.abilityisspinbowler, r.abilityisfastbolwer, r.abilityissfastbowler, r.minTurn, r.maxTurn, r.ballVelMin, r.ballVelMax, 0.6f, 1.0f, 0.1f),
						           new PlayerCareerStats (r.centuries, r.fifties, r.battingaverage, r.runsscored, r.fivewickethall, r.bowlingaverage), r.isinmultiplayer, r.role, r.country,
						           r.team, r.battingStrength, r.bowlingStrength, r.fieldingStrength, r.battingWeakness, r.bowlingWeakness, r.fieldingWeakness, r.battingSkill, r.bowlingSkill,
						           r.fieldingSkill, r.battingForm, r.bowlingForm, r.fieldingForm, r.sr));
				}
				initialisedOnce = true;
			}
		}

		// Rebuilt on every call, even when loading was skipped, so both arrays mirror the whole
		// static dictionary; their order follows the dictionary's enumeration order, which
		// Dictionary does not define.
		allplayerInfo = new PlayerInfo[allPlayerInfos.Count];
		allPlayerInfos.Values.CopyTo (allplayerInfo, 0);

		// Fifty is only the initial list capacity; ToArray then sizes allMPPlayerInfo to the exact
		// number of multiplayer players.
		List<PlayerInfo> mpPlayerList = new List<PlayerInfo> (50);
		foreach (PlayerInfo p in allplayerInfo) {
			if (p.isinmultiplayer) {
				mpPlayerList.Add (p);
			}
		}
		allMPPlayerInfo = mpPlayerList.ToArray ();
	}
}
