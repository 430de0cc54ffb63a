/*
 * Holds the commentary clips, assigned in the inspector, that CommentryAudio reads through the
 * static csp: single clips for fixed lines and arrays for lines chosen at random. The first
 * instance is kept across scene loads, and later copies destroy themselves and their GameObject.
 */
using UnityEngine;

public class CommentrySoundPack : MonoBehaviour {
    public static CommentrySoundPack csp;

    /// <summary>
    /// Each welcome entry is a group of clips, and StadiumRoamWelcome queues its first three in
    /// order.
    /// </summary>
    [SerializeField]
    public MultiAudioClips[] StadiumRoamWelcome;

    public AudioClip[] TeamWalkin;

    public AudioClip AnotherRunAdded;
    public AudioClip AulTheWayFor4Runs;
    public AudioClip CouldNtApplyThatAnyBetterMyself;
    public AudioClip FantasticShot;
    public AudioClip LovelyShot;
    public AudioClip NiceBowling;
    public AudioClip OneBounceAndOverTheBoundary;
    public AudioClip OneMoreDotBallInThisOver;
    public AudioClip OweAnotherMiss;
    public AudioClip OweHeVeryQuickHeShouldPunishTheBatsmanWithPurePace;
    public AudioClip ThatsADotBallAgain;
    public AudioClip ThatsOneMoreRunToTheTotal;
    public AudioClip ThatsOuttCaughtInTheField;
    public AudioClip TheBatsmanIsHavingAHardTimeSpottingTheBall;
    public AudioClip ThisIsInTheAir;
    public AudioClip VeryGoodRunUp;


    public AudioClip[] NiceFieldingStop2Words;
    public AudioClip[] NiceCatchSentence;
    public AudioClip[] BattingLongSentenceEarly;
    public AudioClip[] BattingLongSentenceMid2ndInning;
    public AudioClip[] BattingGoodHitNoRuns;
    public AudioClip[] BattingLooseHitNoRuns;
    public AudioClip[] BattingFour;
    public AudioClip[] BattingSix;
    public AudioClip[] BattingRunOut;
    public AudioClip[] BattingNotPlayed;
    public AudioClip[] BattingSingle;
    public AudioClip[] BattingDouble;
    /// <summary>
    /// For Test matches the all-out pick skips index 0, so entry 0 here is heard only in other
    /// modes.
    /// </summary>
    public AudioClip[] InningOverAllOut;
    public AudioClip[] InningOverOversFinished;
    public AudioClip[] MatchOverWin2ndBatting;
    public AudioClip[] MatchOverWin1stBatting;
    public AudioClip[] MatchOverLoss1stBatting;
    public AudioClip[] MatchOverLoss2ndBatting;
    public AudioClip[] MatchOverTie;

    private void Awake() {
        if(csp != null) {
            if(csp != this) {
                Destroy(this);
                DestroyImmediate(this.gameObject);
            }
        } else {
            DontDestroyOnLoad(this);
            csp = this;
        }
    }
}

/// <summary>
/// Serializable so the inspector can edit the clip groups held in the welcome array.
/// </summary>
[System.Serializable]
public class MultiAudioClips {
    public AudioClip[] audioClip;
}
