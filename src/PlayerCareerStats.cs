/*
 * Plain serializable record of one player's career batting and bowling figures. The parameterless
 * constructor leaves every field at zero, and the other constructor copies each argument unchanged
 * into the field of the same name.
 */
using System;
using VoxelBusters.RuntimeSerialization;

[Serializable]
[RuntimeSerializable(null, true, false)]
public class PlayerCareerStats
{
    public int centuries;

    public int fifties;

    public float battingAverage;

    public int runsScored;

    public int fiveWicketHall;

    public float bowlingAverage;

    public PlayerCareerStats()
    {
    }

    public PlayerCareerStats(int centuries, int fifties, float battingAverage, int runsScored, int fiveWicketHall, float bowlingAverage)
    {
        this.centuries = centuries;
        this.fifties = fifties;
        this.battingAverage = battingAverage;
        this.runsScored = runsScored;
        this.fiveWicketHall = fiveWicketHall;
        this.bowlingAverage = bowlingAverage;
    }
}
