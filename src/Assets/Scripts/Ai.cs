using System;

// The opponent's figures in a tournament fixture (the same figures as the user's side).
[Serializable]
public class Ai : User
{
    public Ai() { }

    public Ai(string user_id, int runs_scored, int balls_delivered, int no_of_4s, int no_of_6s, int no_of_50s, int no_of_100s, int no_of_wkts)
        : base(user_id, runs_scored, balls_delivered, no_of_4s, no_of_6s, no_of_50s, no_of_100s, no_of_wkts)
    {
    }

    public static new Ai getNewZeroedInstance(string user_id)
    {
        return new Ai(user_id, 0, 0, 0, 0, 0, 0, 0);
    }
}
