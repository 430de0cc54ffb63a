/*
 * Builds the order in which bowlers take overs. Each BowlingSession turns an index range and an
 * over limit into an alternating list. BowlingSequence joins the sessions' lists end to end and
 * looks up an over's bowler index in the result, wrapping around when the list runs out.
 */
using UnityEngine;

[System.Serializable]
[VoxelBusters.RuntimeSerialization.RuntimeSerializable(typeof(BowlingSequence), true, true)]
public class BowlingSequence 
{
    int[] bowlingOrderArray;
    int nextBowlerIndex;

    public BowlingSession[] bowlingSessions;
    int[] bowlingSequenceArray;

    public BowlingSequence()
    {
        
    }

    public BowlingSequence(BowlingSession[] bowlingSessions)
    {
        this.bowlingSessions = bowlingSessions;
    }

    void calculateSequence()
    {
        int i = 0;
        int j = 0;
        for (i = 0; i < bowlingSessions.Length; i++)
        {
            bowlingSessions[i].calculateSessionArray();
        }


        //now we have the session orders, we will work on the final array

        System.Collections.Generic.List<int> Q = new System.Collections.Generic.List<int>();

        for (i = 0; i < bowlingSessions.Length; i++)
        {
            for (j = 0; j < bowlingSessions[i].bowlingOrder.Length; j++)
            {
                Q.Add(bowlingSessions[i].bowlingOrder[j]);

            }

        }

        bowlingSequenceArray = Q.ToArray();
    }

    /// <summary>
    /// overNumber must be at least 1, and the whole sequence is rebuilt on every call. Example:
    /// with 10 entries, over 12 reads index 11 % 10 = 1.
    /// </summary>
    public int getBowlerIndex(int overNumber)
    {
        //the overNumber ranges from 1 to total overs for an innings
        //need to index from [0 - totalOvers-1];

        int actualIndex = overNumber -1;
        calculateSequence();
        return bowlingSequenceArray[actualIndex % bowlingSequenceArray.Length];
        
       
    }

}
[System.Serializable]
[VoxelBusters.RuntimeSerialization.RuntimeSerializable(typeof(BowlingSession), true, true)]
public class BowlingSession
{
    //for use in inspector
    public int startIndex;
    public int endIndex;
    public int overlimit;


	/// <summary>
	/// Not serialized; calculateSessionArray rebuilds it.
	/// </summary>
	[System.NonSerialized]
	public int[] bowlingOrder;
    public int arrLength;

    public BowlingSession()
    {
        
    }

    public BowlingSession(int startIndex, int endIndex, int overLimit)
    {
        this.startIndex = startIndex;
        this.endIndex = endIndex;
        this.overlimit = overLimit;
    }

    /// <summary>
    /// Pairs bowlers: chaser and bowler alternate for overlimit pairs, then both move up by 2,
    /// capped at endIndex. Example: start 0, end 3 and overlimit 2 give length 8 and the order
    /// 0,1,0,1,2,3,2,3. When the length is odd, the last pair writes only the chaser.
    /// </summary>
    public void calculateSessionArray()
    {
        this.arrLength = ((endIndex - startIndex) + 1) * overlimit;
        bowlingOrder = new int[arrLength];

        //set the start pointers
        int chaser = startIndex;
        int bowler = startIndex + 1;

        int loopCount;
        int i;
        for (i = 0; i < arrLength; )
        {
            for (loopCount = overlimit; loopCount != 0 && i < arrLength; loopCount--)
            {
                bowlingOrder[i] = chaser;
                int next = ++i;
                if (next < arrLength)
                    bowlingOrder[next] = bowler;
                i++;
            }
            if ((chaser + 2) <= endIndex)
            {
                chaser = chaser + 2;
            }
            else
            {
                chaser = endIndex;
            }
            if ((bowler + 2) <= endIndex)
            {
                bowler = bowler + 2;
            }
            else
            {
                bowler = endIndex;
            }

        }
    }


}
