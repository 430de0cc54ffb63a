/*
 * Holds the deliveries of one over in the order bowled and works out its totals by scanning that
 * list on every call, so nothing is cached and each result reflects every ball added so far. The
 * over counts as done once six deliveries that are neither wides nor no-balls are recorded.
 * previousOver links back to the over before it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
[VoxelBusters.RuntimeSerialization.RuntimeSerializable(null, true, false)]
public class Over {

    public Player bowledBy;
    public int overNo;
    public List<BallChar> balls = new List<BallChar>() ;
    public Over previousOver;

    public BallChar previousBall {
        get {
            if (balls.Count > 0) {
                return balls[balls.Count - 1];
            }
            return null;
        }
    }

    public void addBall(BallChar ball)
    {
        balls.Add(ball);
    }

    public List<BallChar> getBalls() {
        return balls;
    }

    public int getCountableDeliveries() {
        int countableDeliveries = 0;
        foreach (BallChar bc in balls) {
            // Wides and no-balls are skipped, so balls W, 1, NB, 0, 4, 2, 1, 6 give 6 countable
            // deliveries.
            countableDeliveries += ((bc.isNoBall || bc.isWideBall) ? 0 : 1);
        }

        return countableDeliveries;
    }

    public bool isCompleted() {
        if (getCountableDeliveries() >= 6) {
            return true;
        }
        return false;
    }

    public int getExtras() {
        int extras = 0;
        foreach(BallChar bc in balls) {
            // A wide or no-ball adds its entire getScore value, so any runs scored off a no-ball
            // also land in extras.
            extras += ((bc.isWideBall || bc.isNoBall) ? bc.getScore() : 0);
        }
        return extras;
    }

    public int getScore() {
        int score = 0;
        foreach(BallChar bc in balls) {
            score += bc.getScore();
        }
        return score;
    }

    public int getFoursBoundaries()
    {
        int fours = 0;
        foreach (BallChar bc in balls)
        {
            fours += (bc.isFour ? 1 : 0);
        }
        return fours;
    }

    public int getSixesBoundaries()
    {
        int sixes = 0;
        foreach (BallChar bc in balls)
        {
            sixes += (bc.isSix ? 1 : 0);
        }
        return sixes;
    }

}
