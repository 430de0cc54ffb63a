using System;

// A team's row in a tournament's points table (not Nakama's leaderboard message).
[Serializable]
public class Leaderboard
{
    public string user_id;
    public int played;
    public int win;
    public int lose;
    public int tie;
    public int points;
    public float nrr;
    public float combined_points;
    public int reward;
}
