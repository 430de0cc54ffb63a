/*
 * Holds the game's audio clips as inspector fields. The first SfxClips to wake is exposed through
 * the static sp and kept alive across scene loads, so other code reaches the clips through it.
 */
using UnityEngine;
public class SfxClips : MonoBehaviour {


    /// <summary>
    /// Set only by the first instance's Awake.
    /// </summary>
    public static SfxClips sp;


    public AudioClip commFour;



    public AudioClip commSix;

    public AudioClip commOut;
    public AudioClip commGoneRunOut;
    public AudioClip commCatch;
    public AudioClip commBowled;
    
    public AudioClip BatHit;
    public AudioClip BodyHit;
    public AudioClip Missed;    
    public AudioClip commPowerFulMagnitudeHitCouldBeSixOrFour;
    public AudioClip commNoBallSignal;
    public AudioClip commWide;
    public AudioClip commFirstWalkin;
    public AudioClip FielderCatch;
    public AudioClip commGoodBall;
    public AudioClip commBouncer;
    public AudioClip commGoodShot;
    public AudioClip commGoodPlacement;
    public AudioClip commClassyShot;
    public AudioClip commNicelyPlayed;
    public AudioClip commControlledShot;
    public AudioClip commEdged;
    public AudioClip commHalfCentury;
    public AudioClip commCentury;
    public AudioClip commPowerShot;
    public AudioClip commStraightDrive;
    public AudioClip commWhatAShot;

    public AudioClip commSavedCloseRunOut;
    public AudioClip step1;
    public AudioClip step2;
    public AudioClip step3;

    public AudioClip stepL;
    public AudioClip stepR;

    public AudioClip teamWalkin;
    public AudioClip keeperCaught;
    public AudioClip keeperStumps;

    public AudioClip[] Drums;
    public AudioClip FielderSaysCatchIt;
    public AudioClip btnPress;

    // Use this for initialization

	void Awake () {
        // A later duplicate destroys itself and, immediately, its whole GameObject, taking any
        // other components on that object with it.
        if (sp != null)
        {
            if (sp != this)
            {
                Destroy(this);
                DestroyImmediate(this.gameObject);
            }

        }
        else
        {
            // Only the first instance survives scene changes and becomes sp.
            DontDestroyOnLoad(this);
            sp = this;
        }
	}
	
	
}
