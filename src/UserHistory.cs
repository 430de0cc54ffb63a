using System;

// The user's multiplayer career (user stats record), cached in PlayerPrefs as JSON.
[Serializable]
public class UserHistory
{
    public MPlayerStatsDataConfig stats;

    // a new user has no stats record yet
    public static UserHistory getEmpty()
    {
        return new UserHistory { stats = new MPlayerStatsDataConfig(0, 0, 0, 0, 0, 0, 0, 0, 0, 0, new string[0], 0) };
    }
}
