/*
 * Builds per-player multiplayer stats records from a JSON string. On Start, the embedded sample
 * string is parsed twice with JsonFx: once into RootMPlayerStatsData, and once into a private
 * wrapper whose history list is copied into the static RootMPlayerStatsData.history. Each history
 * entry is then copied field by field into an MPlayerStatsDataConfig. The resulting array is
 * stored on the scene instance and also returned. Awake has to have set the static instance before
 * the array is stored.
 */
using Pathfinding.Serialization.JsonFx;
using System;
using System.Collections.Generic;
using UnityEngine;


// Serialized data from the server.
[Serializable]
public class RootMPlayerStatsData
{

    /// <summary>
    /// Static, so every RootMPlayerStatsData shares one list; it is assigned explicitly in
    /// deserialiseMPRoomDataFormString from the wrapper class's list.
    /// </summary>
    public static List<MPlayerStatsData> history { get; set; }


}

[Serializable]
public class MPlayerStatsData
{
    public int games_won { get; set; }
    public int tournaments_won { get; set; }
    public int winning_streak { get; set; }
    public int total_winnings { get; set; }
    public int no_of_4s { get; set; }
    public int no_of_6s { get; set; }
    public int no_of_50s { get; set; }
    public int no_of_100s { get; set; }
    public int no_of_wkts { get; set; }
    public int total_games_played { get; set; }
    public int total_tournaments_played { get; set; }
    public string[] recent_form { get; set; }
    public int temp_winning_streak { get; set; }
}


// values used by other monobehaviours
[Serializable]
public class MPlayerStatsDataConfig
{
    public int games_won;
    public int tournaments_won;
    public int winning_streak;
    public int total_winnings;
    public int no_of_4s;
    public int no_of_6s;
    public int no_of_50s;
    public int no_of_100s;
    public int no_of_wkts;
    public int total_games_played;
    public int total_tournaments_played;
    public string[] recent_form;
    public int temp_winning_streak;

    public MPlayerStatsDataConfig(int games_won, int tournaments_won, int winning_streak, int total_winnings, int no_of_4s, int no_of_6s, int no_of_50s, int no_of_100s, int no_of_wkts, int total_games_played, string[] recent_form, int temp_winning_streak)
    {
        this.games_won = games_won;
        this.tournaments_won = tournaments_won;
        this.winning_streak = winning_streak;
        this.total_winnings = total_winnings;
        this.no_of_4s = no_of_4s;
        this.no_of_6s = no_of_6s;
        this.no_of_50s = no_of_50s;
        this.no_of_100s = no_of_100s;
        this.no_of_wkts = no_of_wkts;
        this.total_games_played = total_games_played;
        this.total_tournaments_played = total_tournaments_played;
        this.recent_form = recent_form;
        this.temp_winning_streak = temp_winning_streak;
    }
}
/// <summary>
/// Scene component that exposes the converted stats array in mPlayerStatsDataConfig and through its
/// static instance.
/// </summary>
public class MPlayerStatsConfig : MonoBehaviour
{
    /// <summary>
    /// Sample data holding a single history entry, so getMPTournamentRoomDataConfig builds a
    /// one-element array from it.
    /// </summary>
    public static string dataInString = "{\r\n\"history\" :   [\r\n  {\"games_won\" : 1,\r\n    \"tournamnets_won\" : 0,\r\n    \"winning_streak\" : 0,\r\n    \"total_winnings\" : 0,\r\n    \"no_of_4s\" : 0,\r\n    \"no_of_6s\" : 0,\r\n    \"no_of_50s\" : 0,\r\n    \"no_of_100s\" : 0,\r\n    \"no_of_wkts\" : 0,\r\n    \"total_games_played\" :1 ,\r\n    \"total_tournaments_played\" : 0,\r\n    \"recent_form\" : [\"W\",\"L\"],\r\n    \"temp_winning_streak\" : 0\r\n}\r\n]\r\n}";

    public static RootMPlayerStatsData obj_mpRoomData = new RootMPlayerStatsData();
  public MPlayerStatsDataConfig[] mPlayerStatsDataConfig;
    public static MPlayerStatsConfig instance;

    /// <summary>
    /// Mirrors RootMPlayerStatsData but with an instance history property, so the parsed list can
    /// be read off an object and copied into the static one.
    /// </summary>
    private class MPlayerStatsHistoryData
    {
        public List<MPlayerStatsData> history { get; set; }
    }

    void Awake()
    {
        instance = this;
    }




    // Use this for initialization
    void Start()
    {

        getMPTournamentRoomDataConfig();
    }

    // convert serialised data to current instance.Should be called for every new login
    public static void deserialiseMPRoomDataFormString(string dataString)
    {
       // Each call replaces both obj_mpRoomData and RootMPlayerStatsData.history, so the last
       // string parsed wins.
       obj_mpRoomData = JsonReader.Deserialize<RootMPlayerStatsData>(dataString);
       RootMPlayerStatsData.history = JsonReader.Deserialize<MPlayerStatsHistoryData>(dataString).history;

    }

    // create config instance for requested data
    public static MPlayerStatsDataConfig[] getMPTournamentRoomDataConfig()
    {
        deserialiseMPRoomDataFormString(dataInString);
        // The array length follows the history count, so an empty history yields an empty array.
        MPlayerStatsDataConfig[] arr = new MPlayerStatsDataConfig[RootMPlayerStatsData.history.Count];
        for (int i = 0; i < RootMPlayerStatsData.history.Count; i++)
        {
            MPlayerStatsData mPlayerStatsData =  RootMPlayerStatsData.history[i];
            arr[i] = new MPlayerStatsDataConfig(
                 mPlayerStatsData.games_won,
                 mPlayerStatsData.tournaments_won,
                 mPlayerStatsData.winning_streak,
                 mPlayerStatsData.total_winnings,
                 mPlayerStatsData.no_of_4s,
                 mPlayerStatsData.no_of_6s,
                 mPlayerStatsData.no_of_50s,
                 mPlayerStatsData.no_of_100s,
                 mPlayerStatsData.no_of_wkts,
                 mPlayerStatsData.total_games_played,
                 mPlayerStatsData.recent_form,
                 mPlayerStatsData.temp_winning_streak);
            // The constructor has no total_tournaments_played parameter, so this field is copied
            // separately after construction.
            arr[i].total_tournaments_played = mPlayerStatsData.total_tournaments_played;
        }
        // The method is static but writes through instance, so the component's Awake must have run
        // before any call.
        instance.mPlayerStatsDataConfig = arr;
        return arr;

    }

}
