/*
 * Serializable record of one player's identity, handedness, abilities, career stats, role and
 * strength, weakness, skill and form attributes. The full constructor copies each argument, except
 * that a null country becomes an empty string and a null team becomes "RCB". getCopy passes the
 * current fields back through that constructor. Strings and numbers end up independent, but
 * ability and careerStats remain the same objects as in the source, so changing them through a
 * copy also changes the original.
 */
using System;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

[Serializable]
[RuntimeSerializable(null, true, false)]
public class PlayerInfo
{
    /// <summary>
    /// PlayerGOholder.getPlayer returns the first player whose keyName matches, so when keys are
    /// duplicated only the first is found. Bowling order entries are resolved against this key.
    /// </summary>
    public string keyName;

    public string name;

    public string fullName;

    /// <summary>
    /// Passed to AllModelDefinations.amd.getModelDefination when generatePlayers builds the
    /// player's look.
    /// </summary>
    public string modelDefinationPrefabName;

    public int age;

    public int dob_d;

    public int dob_m;

    public int dob_y;

    public bool isRightHanded;

    public bool isRightHandedBowler;

    public PlayerAbility ability;

    public PlayerCareerStats careerStats;

    public bool isinmultiplayer;

    public string role;

    public string country;

    public string team;

    public string battingStrength;

    public string bowlingStrength;

    public string fieldingStrength;

    public string battingWeakness;

    public string bowlingWeakness;

    public string fieldingWeakness;

    public int battingSkill;

    public int bowlingSkill;

    public int fieldingSkill;

    public int battingForm;

    public int bowlingForm;

    public int fieldingForm;

    public float sr;

    public PlayerInfo()
    {
    }

    public PlayerInfo(string keyName, string name, string fullName, string modelDefinationPrefabName, int age, int dob_d, int dob_m, int dob_y, bool isRightHanded, bool isRightHandedBowler, PlayerAbility ability, PlayerCareerStats careerStats, bool isinmultiplayer, string role, string country, string team, string battingStrength, string bowlingStrength, string fieldingStrength, string battingWeakness, string bowlingWeakness, string fieldingWeakness, int battingSkill, int bowlingSkill, int fieldingSkill, int battingForm, int bowlingForm, int fieldingForm, float sr)
    {
        this.keyName = keyName;
        this.name = name;
        this.fullName = fullName;
        this.modelDefinationPrefabName = modelDefinationPrefabName;
        this.age = age;
        this.dob_d = dob_d;
        this.dob_m = dob_m;
        this.dob_y = dob_y;
        this.isRightHanded = isRightHanded;
        this.isRightHandedBowler = isRightHandedBowler;
        this.ability = ability;
        this.careerStats = careerStats;
        this.isinmultiplayer = isinmultiplayer;
        this.role = role;
        // Because getCopy goes through this constructor, copying an info whose country or team is
        // null, for example one built by the parameterless constructor, also applies these
        // defaults.
        this.country = ((country != null) ? country : string.Empty);
        this.team = ((team != null) ? team : "RCB");
        this.battingStrength = battingStrength;
        this.bowlingStrength = bowlingStrength;
        this.fieldingStrength = fieldingStrength;
        this.battingWeakness = battingWeakness;
        this.bowlingWeakness = bowlingWeakness;
        this.fieldingWeakness = fieldingWeakness;
        this.battingSkill = battingSkill;
        this.bowlingSkill = bowlingSkill;
        this.fieldingSkill = fieldingSkill;
        this.battingForm = battingForm;
        this.bowlingForm = bowlingForm;
        this.fieldingForm = fieldingForm;
        this.sr = sr;
    }

    public PlayerInfo getCopy()
    {
        return new PlayerInfo(keyName, name, fullName, modelDefinationPrefabName, age, dob_d, dob_m, dob_y, isRightHanded, isRightHandedBowler, ability, careerStats, isinmultiplayer, role, country, team, battingStrength, bowlingStrength, fieldingStrength, battingWeakness, bowlingWeakness, fieldingWeakness, battingSkill, bowlingSkill, fieldingSkill, battingForm, bowlingForm, fieldingForm, sr);
    }
}
