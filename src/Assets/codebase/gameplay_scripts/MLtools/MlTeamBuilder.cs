/*
 * Declares a team builder with get, set and parse entry points, plus serializable minimum and
 * maximum counts for each player role.
 */
using Nakama;
using UnityEngine;

public class MlTeamBuilder
{
    public MlTeamBuilder() { }
    public void getTeam() { }

    public void setTeam() { }
    public void parseTeam() { }

}

[System.Serializable]
public class TeamBuildingCongif
{
    public int minBatsman = 2;
    public int maxBatsman = 4;
    public int minBowler = 5;
    public int maxBowler = 6;
    public int minAllRounders = 1;
    public int maxAllRounders = 4;
    /// <summary>
    /// Both wicketkeeper bounds are 1, so a team needs exactly one.
    /// </summary>
    public int minWK = 1;
    public int maxWK = 1;
    public int minStarPlayer = 1;
    public int maxStarPlayer = 3;
}
