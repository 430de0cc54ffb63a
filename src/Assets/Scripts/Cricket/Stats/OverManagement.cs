/*
 * Keeps the ball-by-ball record of one innings. Up to four components register in static slots by
 * object name. reset starts a fresh over 1, getNewBall prepares each delivery, and UpdateBall
 * files the delivery into the current Over while updating running totals and tallies. When an over
 * reaches six legal balls, UpdateBall opens the next over and may show an interstitial ad.
 * currentOver has no initializer, so reset must run before the other calls.
 */
using UnityEngine;
using System.Collections.Generic;
using VoxelBusters.RuntimeSerialization;
using com.beltarix.dorleria.sdkplugin;
using SydaTec;

[RuntimeSerializable(typeof(MonoBehaviour), true, false)]
public class OverManagement : MonoBehaviour {

	/// <summary>
	/// Slots 0-3 match innings 1-4 and are filled in Awake, so a slot stays null until its object
	/// has woken.
	/// </summary>
	public static OverManagement[] instances = new OverManagement[4];

	public static OverManagement overManager1, overManager2, overManager3, overManager4;
    public Over currentOver;
    public BallChar lastBall;

    /// <summary>
    /// The last entry is always the in-progress over, because reset and over completion both add
    /// the new over straight away.
    /// </summary>
    public List<Over> overs = new List<Over>();

    public List<BallChar> fowDeliveries = new List<BallChar>();

    public int totalRuns = 0;

	public static string getOvers;
	int getOverValue;

    public int Singles { get; private set; }
    public int Doubles { get; private set; }
    public int Triples { get; private set; }

    public int SpecialShotsUsed { get; private set; }

    public int TotalBallsBowled { get; private set; }

    public int Fours { get; private set; }
    public int Sixes { get; private set; }
    public int NOB_strafeingWasUsed = 0;
    public int NOB_usedForPowerBar = 0, countForLoftedShots=0,countForGroundShots=0,countForDefensiveShots=0;


    // Use this for initialization
    public void Awake()
    {
        // Only these four exact object names register; a component with any other name stays out
        // of the static slots.
        if (this.gameObject.name == "OverManagerForInning1")
        {
            overManager1 = this;
            instances[0] = this;
        }
        else if (this.gameObject.name == "OverManagerForInning2")
        {
            overManager2 = this;
            instances[1] = this;
        }
        else if (this.gameObject.name == "OverManagerForInning3")
        {
            overManager3 = this;
            instances[2] = this;
        }
        else if (this.gameObject.name == "OverManagerForInning4")
        {
            overManager4 = this;
            instances[3] = this;
        }

    }

    /// <summary>
    /// Restarts at over 1. fowDeliveries, SpecialShotsUsed and the NOB and shot-type counters are
    /// not cleared here.
    /// </summary>
    public void reset() {
        overs.Clear();
        currentOver = new Over();
        currentOver.overNo = 1;
        overs.Add(currentOver);
        lastBall = null;
        totalRuns = 0;
        Sixes = 0;
        Fours = 0;
        Singles = 0;
        Triples = 0;
        Doubles = 0;
        TotalBallsBowled = 0;
    }

    public int totalOvers() {
            // Counts completed overs, since the in-progress over is always the last entry. For
            // example, after 14 legal balls the list holds overs 1-3 and this returns 2.
            return overs.Count - 1;
    }

    public string oversStatusString() {
        // Gives completed overs and legal balls, so 14 legal balls give "2.2"; wides and no-balls
        // don't advance it.
        return ((totalOvers().ToString()) + "." + (currentOver.getCountableDeliveries().ToString()));
    }

    public BallChar getNewBall() {
        BallChar newDelivery = new BallChar();
        newDelivery.hasBounced = false;
        newDelivery.numberOfTimesBounced = 0;
        newDelivery.reachedBoundary = false;

        // A free hit follows a no-ball only within the same over, and never in Mode.TEST. An over
        // only closes on a legal ball, so a new over's first delivery can't follow a no-ball.
        if (currentOver.balls.Count > 0) {
            if (currentOver.previousBall.isNoBall && Match.mmd.gameMode.mode != Mode.TEST) {
                newDelivery.isFreeHit = true;
            }else {
                newDelivery.isFreeHit = false;
            }
        }else {
            newDelivery.isFreeHit = false;
        }

        return newDelivery;
    }

    public void UpdateBall(BallChar bc, bool isSimulation)
    {
        totalRuns += bc.getScore();
        lastBall = bc;
        bc.scoreTillThisDelivery = totalRuns;

        currentOver.addBall(bc);

        TotalBallsBowled++;

        // The run buckets are exclusive: only the first matching check of single, double or triple
        // is counted.
        if (bc.isSingle())
        {
            Singles++;
        }else if (bc.isDouble())
        {
            Doubles++;
        }else if (bc.isTripple())
        {
            Triples++;
        }

        // Six is tested first, so a ball flagged as both counts only as a six.
        if (bc.isSix)
        {
            Sixes++;
        }else if (bc.isFour)
        {
            Fours++;
        }

        if (bc.isSpecialShot)
        {
            SpecialShotsUsed++;
        }

        if (bc.isWicket)
        {
            fowDeliveries.Add(bc);
        }

        // Each flag on the input and power-meter singletons is cleared once counted, so each
        // ball's use is tallied once.
        if (BatsmanInputProcessor.bip.strafeUsedInThisBall)
        {
            NOB_strafeingWasUsed++;
            BatsmanInputProcessor.bip.strafeUsedInThisBall = false;
        }

        if (PowerMeter.pm.sliderUsed)
        {
            NOB_usedForPowerBar++;
            PowerMeter.pm.sliderUsed = false;
        }

        // Meter index 0-2 counts as defensive, 3-5 as ground and 6-8 as lofted; any other index
        // adds to none.
        switch (PowerMeter.pm.index)
        {
            case 0:
            case 1:
            case 2:
                {
                    countForDefensiveShots++;
                    break;
                }
            case 3:
            case 4:
            case 5:
                {
                    countForGroundShots++;
                    break;
                }
            case 6:
            case 7:
            case 8:
                {
                    countForLoftedShots++;
                    break;
                }
        }


        // This check runs after the ball is added, so the sixth legal delivery closes the over;
        // the new over links back to it and takes the next number.
        if (currentOver.isCompleted()) {
            Over newOver = new Over();
            newOver.previousOver = currentOver;
            currentOver = newOver;
            currentOver.overNo = currentOver.previousOver.overNo + 1;
            overs.Add(currentOver);


			// The ad needs all of the following: a live game rather than a simulation, no active
			// tutorial, network reach, a successful config fetch, a finished over number divisible
			// by ad_after_over, an unfinished innings, and the "removeads" preference not set to
			// "true". For example, ad_after_over 2 gives ads after overs 2, 4 and 6.
			if (!isSimulation &&  !TutorialManager.IsFTUEActive ) {
				if (Application.internetReachability != NetworkReachability.NotReachable) { 
					if (NSDK.instance.getNumbers.isSuccess) {
						if (currentOver.previousOver.overNo % NSDK.instance.getNumbers.ad_after_over == 0){
							if (!Match.mmd.currentInnings.isComplete){
                                if (PlayerPrefs.GetString("removeads") != "true")
                                {
                                    BeltarixSDKML.instance.interstitialAdSpotLocation = "OverComplete";
                                    // Readiness is only reported here; showInterstitial is called
                                    // either way.
                                    if (NAZARASDK.Mediation.isAdReady())
                                    {
                                        BeltarixSDKML.instance.TDAdsEvent("interstitial", "yes");
                                    }
                                    else
                                    {
                                        BeltarixSDKML.instance.TDAdsEvent("interstitial", "no");
                                    }
                                    BeltarixSDKML.instance.showInterstitial();
                                }
                            }
						}
					}
				}
			}

        }

    }

    public int getAllFours() {
        int fours = 0;
        foreach(Over over in overs) {
            fours += over.getFoursBoundaries();
        }
        return fours;
    }

    public int getAllSixes() {
        int sixes = 0;
        foreach (Over over in overs) {
            sixes += over.getSixesBoundaries();
        }
        return sixes;
    }

}
