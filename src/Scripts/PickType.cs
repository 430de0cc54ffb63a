/*
 * Fielder pick-up presets. Each holds an animation duration, a type id from 1 to 6, a run-until
 * gap and a start-animation gap. divePick is the only preset whose start-animation gap (8) differs
 * from its run-until gap (1); every other preset uses 0.5 for both. The presets are shared static
 * instances, so changing a field affects every user.
 */
using System;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

[Serializable]
[RuntimeSerializable(null, true, false)]
public class PickType
{
    public float pickAnimDuration;

    public int Fld_PickType;

    public float runUntilThisGap;

    public float startPickAnimationAtGap;

    public static PickType normalPick = new PickType(0.8f, 1, 0.5f, 0.5f);

    public static PickType divePick = new PickType(1.2f, 2, 1f, 8f);

    public static PickType catchPick = new PickType(1f, 3, 0.5f, 0.5f);

    public static PickType rollingPick = new PickType(0.8f, 4, 0.5f, 0.5f);

    public static PickType slidePickAndThrow = new PickType(1f, 5, 0.5f, 0.5f);

    public static PickType runningPick = new PickType(1f, 6, 0.5f, 0.5f);

    public static float timeRequiredByReachEarlyNormalPickToPick = 0.2f;

    public PickType()
    {
    }

    public PickType(float pickAnimDuration, int Fld_PickType, float runUntilThisGap, float startPickAnimationAtGap)
    {
        this.pickAnimDuration = pickAnimDuration;
        this.Fld_PickType = Fld_PickType;
        this.runUntilThisGap = runUntilThisGap;
        this.startPickAnimationAtGap = startPickAnimationAtGap;
    }
}
