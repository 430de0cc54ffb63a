using System;

// The user's side's figures in a tournament fixture (runs, balls, 4s, 6s, 50s, 100s, wickets taken), as posted to the tournament leaderboard.
[Serializable]
public class User
{
    public string user_id;
    public int runs_scored;
    public int balls_delivered;
    public int no_of_4s;
    public int no_of_6s;
    public int no_of_50s;
    public int no_of_100s;
    public int no_of_wkts;

    public User() { }

    public User(string user_id, int runs_scored, int balls_delivered, int no_of_4s, int no_of_6s, int no_of_50s, int no_of_100s, int no_of_wkts)
    {
        this.user_id = user_id;
        this.runs_scored = runs_scored;
        this.balls_delivered = balls_delivered;
        this.no_of_4s = no_of_4s;
        this.no_of_6s = no_of_6s;
        this.no_of_50s = no_of_50s;
        this.no_of_100s = no_of_100s;
        this.no_of_wkts = no_of_wkts;
    }

    public static User getNewZeroedInstance(string user_id)
    {
        return new User(user_id, 0, 0, 0, 0, 0, 0, 0);
    }
}
