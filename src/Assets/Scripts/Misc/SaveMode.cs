/*
 * Provides a singleton that survives scene loads and saves match progress as string arrays through
 * LiveSeriesData. The static keys name each match type, and the setters store data under that key
 * plus "_info". The getters read exactly the key they are given, so the caller must add the suffix
 * to read what a setter wrote.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveMode : MonoBehaviour {

	public bool isUserPlayingSaveMode;
	public static SaveMode instance;

	public static string TournamentMatchUniqueKey="TournamentMatch";
	public static string T20MatchUniqueKey="T20Match";
	public static string QuickMatchUniqueKey="QuickMatch";
	public static string OneDayMatchUniqueKey="ODIMatch";
	public static string TestMatchUniqueKey = "TestMatch";

	public static string currentMatchKey = string.Empty;

	// Use this for initialization
	void Awake () 
	{
		// Keeps this component alive across scene changes so the flag and saved state remain
		// available.
		DontDestroyOnLoad (this);
		instance = this;
		isUserPlayingSaveMode = false;
	}

	//Setting Save Mode Data
	public void setMatchData(string battingteam,string bowlingteam,string runsScored,string wickets,string oversOrTarget,string innings,string key)
	{
		Debug.Log ("team1 "+battingteam+"  team2 "+bowlingteam+" runs scored  "+runsScored+" wickets "+wickets+"overOrtarget"+oversOrTarget+" innings  "+innings+"  key   "+key);
		// Fixed order with 7 entries: batting team, bowling team, runs, wickets, overs or target,
		// innings, key. Readers rely on these indices.
		List<string> bowlingData = new List<string>();
		bowlingData.Add (battingteam);
		bowlingData.Add(bowlingteam);
		bowlingData.Add(runsScored);
		bowlingData.Add(wickets);
		bowlingData.Add(oversOrTarget);
		bowlingData.Add(innings);
		bowlingData.Add (key);
		// For example, key "T20Match" is stored under "T20Match_info".
		LiveSeriesData.SetStringArray (key + "_info", bowlingData.ToArray ());
	}
	//Getting Save Mode Data as per match unique key provided
	public string[] getSavedMatchData(string key)
	{
		// Returns the array stored under this exact key, with no suffix added.
		return LiveSeriesData.GetStringArray(key);
	}

	//Saving test match data

	public void setTestMatchData(string battingteam,string bowlingteam,string runscoredInThisInning,string runsScoredBatingTeam,string runsScoredBowlingTeam,string wicketsOfCurrentInning,string isDeclare,string innings,string wicketsOflastInning,string key)
	{
        Debug.Log("team1 " + battingteam + "  team2 " + bowlingteam + " runs scored team 1 " + runsScoredBatingTeam + " runs scored team1  " + runsScoredBowlingTeam + " wickets " + wicketsOfCurrentInning + "isDeclare" + isDeclare + " innings  " + innings + "  key   " + key);
		// Fixed order with 10 entries, different from the limited-overs layout; the key is at
		// index 9.
		List<string> testbowlingData = new List<string>();
		testbowlingData.Add (battingteam);
		testbowlingData.Add(bowlingteam);
		testbowlingData.Add(runscoredInThisInning);
		testbowlingData.Add(runsScoredBatingTeam);
		testbowlingData.Add(runsScoredBowlingTeam);
		testbowlingData.Add(wicketsOfCurrentInning);
		testbowlingData.Add(isDeclare);
		testbowlingData.Add(innings);
		testbowlingData.Add(wicketsOflastInning);
		testbowlingData.Add (key);
		LiveSeriesData.SetStringArray (key + "_info", testbowlingData.ToArray ());
	}

	//Getting Test Save Mode Data as per match unique key provided
	public string[] getTestSavedMatchData(string key)
	{
		return LiveSeriesData.GetStringArray(key);
	}

    
}
