/*
 * Holds per-player skill ratings and bowling limits, plus the fixed role strings that
 * PlayerRenderer switches on. The full PlayerAbility constructor divides both turn values by 5. It
 * multiplies both bowling speeds by 0.2777778 (1/3.6), so an input of 144 is stored as 40.
 */
using System;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

[Serializable]
[RuntimeSerializable(null, true, false)]
public class PlayerAbility
{
    public float running;

    public float batting;

    public float bowling;

    public float wicketKeeping;

    public float fielding;

    public bool isFastBowler;

    public bool isSpinBowler;

    public bool isSFastBowler;

    public float minTurn;

    public float maxTurn;

    public float minBowlingspeed;

    public float maxBowlingSpeed;

    public float minPower;

    public float maxPower;

    public float deltaPower;

    /// <summary>
    /// True only for spin bowlers whose minTurn magnitude is at least maxTurn's. Example: minTurn
    /// -10 and maxTurn 5 are stored as -2 and 1, and 2 &gt;= 1 gives true. Equal magnitudes also
    /// count.
    /// </summary>
    public bool islegSpinBowler
    {
        get
        {
            if (isSpinBowler && Mathf.Abs(minTurn) >= Mathf.Abs(maxTurn))
            {
                return true;
            }
            return false;
        }
    }

    public PlayerAbility()
    {
    }

    /// <summary>
    /// isSpinBowler comes before isFastBowler in the argument list. The power arguments default to
    /// 0.6, 1 and 0.1 and are stored unscaled.
    /// </summary>
    public PlayerAbility(float running, float batting, float bowling, float wicketKeeping, float fielding, bool isSpinBowler, bool isFastBowler, bool isSFastBowler, float minTurn, float maxTurn, float minBowlingspeed, float maxBowlingSpeed, float minPower = 0.6f, float maxPower = 1f, float deltaPower = 0.1f)
    {
        this.running = running;
        this.batting = batting;
        this.bowling = bowling;
        this.wicketKeeping = wicketKeeping;
        this.fielding = fielding;
        this.isSpinBowler = isSpinBowler;
        this.isFastBowler = isFastBowler;
        this.isSFastBowler = isSFastBowler;
        this.minTurn = minTurn / 5f;
        this.maxTurn = maxTurn / 5f;
        this.minBowlingspeed = minBowlingspeed * 0.2777778f;
        this.maxBowlingSpeed = maxBowlingSpeed * 0.2777778f;
        this.minPower = minPower;
        this.maxPower = maxPower;
        this.deltaPower = deltaPower;
    }
}

[Serializable]
[RuntimeSerializable(null, true, false)]
public class PlayerRole
{
    /// <summary>
    /// PlayerRenderer's switch cases repeat these exact literals, so changing a value here means
    /// changing those cases too.
    /// </summary>
    public const string Batsman = "Batsman0";

    public const string Runner = "Runner1";

    public const string Bowler = "Bowler2";

    public const string fielder = "fielder3";

    public const string wicketkeeper = "wicketkeeper4";

    public const string unAssigned = "unAssigned";
}
