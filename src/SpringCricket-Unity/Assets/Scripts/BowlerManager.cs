/*
 * Runs the bowler's part of each delivery. It picks a bowling action and run-up start point from
 * the current bowler's ability and hand, then places and animates the bowler. The ball stays in
 * the bowling hand until the animator reaches a release state, when it goes to BallDeliverer;
 * after a hit, the bowler is walked out of the runners' way. BowlingAction holds per-action
 * positions and animator values, plus a shared static currentAction that both BowlerManager and
 * BowlingAI read and set. BowlingAI picks the bounce point, swing and speed for computer-bowled
 * balls and writes them into a BallChar. The static singletons bm and bAI are set in Awake and
 * used across these classes.
 */
using UnityEngine;

public class BowlerManager : MonoBehaviour
{
    public Player currentBowler;
    public Animator bowlerAnimator;
    public Transform bowlingPosition; //bowler's position while bowling
    /// <summary>
    /// Set while the animator is in a run-up state, so the release branch of UpdateBowler delivers
    /// only once per run-up.
    /// </summary>
    private bool readyToBowl = false;
    private bool returnBowlerToOrigin = false;

    /// <summary>
    /// Must be raised again on every frame it is wanted, because LateUpdate clears it each frame
    /// after acting on it.
    /// </summary>
    public bool returnToWicket = false;

    //Bowling Position
    public float bowlingSide = 1.0f;

    /// <summary>
    /// Singleton assigned in Awake; other classes reach the bowler logic through it.
    /// </summary>
    public static BowlerManager bm;

    /// <summary>
    /// Seconds counted in LateUpdate before an isSFastBowler bowler starts moving away; reset to
    /// zero in beginBowling.
    /// </summary>
    private float timer;

    #region Public methods
    /// <summary>
    /// Picks the BowlingAction for the current bowler and moves bowlingPosition to that action's
    /// start point. Ability flags are tested in the order fast, spin, isSFastBowler, so the first
    /// true flag wins, and a bowler with none gets fastRight whatever their hand. A positive
    /// bowlingSide selects startPositionRightSide and zero or negative selects the left one, so
    /// callers must set bowlingSide before calling.
    /// </summary>
    public void loadBowlerCharacteristics()
    {
        BattingManager.bm.moveRunnerToNewPositionInstantly();
        currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
        if (currentBowler.info.ability.isFastBowler)
        {
            if (currentBowler.info.isRightHandedBowler)
            {
                bowlingPosition.position = (bowlingSide > 0) ? BowlingAction.fastRight.startPositionRightSide : BowlingAction.fastRight.startPositionLeftSide;
                BowlingAction.currentAction = BowlingAction.fastRight;
            }
            else
            {
                bowlingPosition.position = (bowlingSide > 0) ? BowlingAction.fastLeft.startPositionRightSide : BowlingAction.fastLeft.startPositionLeftSide;
                BowlingAction.currentAction = BowlingAction.fastLeft;
            }
        }
        else if (currentBowler.info.ability.isSpinBowler)
        {
            if (currentBowler.info.isRightHandedBowler)
            {

                bowlingPosition.position = (bowlingSide > 0) ? BowlingAction.spinRight.startPositionRightSide : BowlingAction.spinRight.startPositionLeftSide;
                BowlingAction.currentAction = BowlingAction.spinRight;
            }
            else
            {

                bowlingPosition.position = (bowlingSide > 0) ? BowlingAction.spinLeft.startPositionRightSide : BowlingAction.spinLeft.startPositionLeftSide;
                BowlingAction.currentAction = BowlingAction.spinLeft;
            }
        }
        else if (currentBowler.info.ability.isSFastBowler)
        {
            if (currentBowler.info.isRightHandedBowler)
            {

                bowlingPosition.position = (bowlingSide > 0) ? BowlingAction.sfastRight.startPositionRightSide : BowlingAction.sfastRight.startPositionLeftSide;
                BowlingAction.currentAction = BowlingAction.sfastRight;
            }
            else
            {
                bowlingPosition.position = (bowlingSide > 0) ? BowlingAction.sfastLeft.startPositionRightSide : BowlingAction.sfastLeft.startPositionLeftSide;
                BowlingAction.currentAction = BowlingAction.sfastLeft;
            }
        }
        else
        {
            bowlingPosition.position = (bowlingSide > 0) ? BowlingAction.fastRight.startPositionRightSide : BowlingAction.fastRight.startPositionLeftSide;
            BowlingAction.currentAction = BowlingAction.fastRight;
        }
    }




    /// <summary>
    /// After a six or four, may switch the bowler to the other side. It reads the last entry of
    /// deliveriesBowled, so at least one delivery must already be recorded.
    /// </summary>
    public void changeBowlingSide()
    {
        Debug.Log("Change bowling State before  " );
        currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
        BallChar lastDelivery = currentBowler.deliveriesBowled[currentBowler.deliveriesBowled.Count - 1];
        if (lastDelivery.isSix || lastDelivery.isFour)
        {
        
            // Random.Range(0, 3) returns 0, 1 or 2, so the side flips with one chance in three;
            // with bowlingSide 1.0 the value passed on is -1 or 1.
            this.changeBowlingSide((int)((UnityEngine.Random.Range(0, 3) == 1 ? (-1.0f) : (1.0f)) * bowlingSide ));
        }
    }
    /// <summary>
    /// Stores the side, sets the runner's bat hand and isLeftSide animator flag to match, then
    /// reloads the start position, which depends on the new bowlingSide.
    /// </summary>
    public void changeBowlingSide(int side)
    {

        Debug.Log("Change bowling State");
        // In the tutorial the side is forced to -1 and the runner's bat and animator flag are left
        // as they are.
        if (TutorialManager.IsFTUEActive)
        {
            bowlingSide = -1;
            loadBowlerCharacteristics();
            return;
        }
        bowlingSide = side;
        Debug.Log("Change bowling State side is  " + bowlingSide);
        if (bowlingSide > 0)
        {
            Debug.Log("bowler side is right");
            Match.mmd.currentInnings.battingTeam.runner.changeBatToHand(false);
            Match.mmd.currentInnings.battingTeam.runner.animator.SetBool(AnHash.isLeftSide, true);
        }
        else
        {
            Debug.Log("bowler side is left");
            Match.mmd.currentInnings.battingTeam.runner.changeBatToHand(true);
            Match.mmd.currentInnings.battingTeam.runner.animator.SetBool(AnHash.isLeftSide, false);
        }
        // Called last so the start position is taken from the bowlingSide just stored.
        loadBowlerCharacteristics();


    }


    #endregion


    void Awake()
    {
        bm = this;
    }

    public void changeBowler()
    {
    }

    public void startBowlerManager()
    {


    }

    // Use this for initialization
    void Start()
    {
        // Copies release positions from the scene's StdPositions markers into the static actions,
        // so StdPositions.s must exist by the time Start runs.
        BowlingAction.InitialiseActions();
    }

    /// <summary>
    /// Checks the bowler's layer-0 animator state each frame, but only while the game state is
    /// MatchRunning1. During a run-up state it keeps the ball and the AI pointer in step with the
    /// animation. On reaching a release state it delivers the ball once and moves the innings on.
    /// </summary>
    void UpdateBowler()
    {
        if (GameManager.gm.currentState == "MatchRunning1")
        {
            currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
            bowlerAnimator = currentBowler.animator;
            AnimatorStateInfo info = bowlerAnimator.GetCurrentAnimatorStateInfo(0);
            // True when the animator is in any of the six action states under their plain names;
            // these count as run-up states below.
            bool bowlingLeft = info.IsName(BowlingAction.fastLeft.animationStateName) ||
                    info.IsName(BowlingAction.fastRight.animationStateName) ||
                    info.IsName(BowlingAction.sfastLeft.animationStateName) ||
                    info.IsName(BowlingAction.sfastRight.animationStateName) ||
                    info.IsName(BowlingAction.spinLeft.animationStateName) ||
                    info.IsName(BowlingAction.spinRight.animationStateName);

            // True in the same six states with "Left" appended to the name; these count as release
            // states below.
            bool bowlingRight = info.IsName(BowlingAction.fastLeft.animationStateName + "Left") ||
                    info.IsName(BowlingAction.fastRight.animationStateName + "Left") ||
                    info.IsName(BowlingAction.sfastLeft.animationStateName + "Left") ||
                    info.IsName(BowlingAction.sfastRight.animationStateName + "Left") ||
                    info.IsName(BowlingAction.spinLeft.animationStateName + "Left") ||
                    info.IsName(BowlingAction.spinRight.animationStateName + "Left");


            if (bowlerAnimator.GetCurrentAnimatorStateInfo(0).IsName("BowlerBalling") || bowlingLeft)
            {
                BallDeliverer.bd.beforeDeliverBall();
                if (Match.mmd.currentInnings.isAIBowling)
                {
                    // normalizedTime is the fraction of the current animation played, so the AI
                    // pointer follows the run-up; 0.5 below means halfway.
                    BounceAt.bt.updateAnimation(bowlerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime);
                }

                // The IsShown check makes the controls and field radar hide only once per run-up,
                // after the animation passes its midpoint.
                if (bowlerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f && BowlingUser.bUI.bowlingControlsHideByAlpha.IsShown)
                {
                    BowlingUser.bUI.bowlingControlsHideByAlpha.hide(0.1f);
                    FieldView.instance.hideFieldRadar();
                }
                readyToBowl = true;
            }
            else if (bowlerAnimator.GetCurrentAnimatorStateInfo(0).IsName("BallLeftHand") || bowlingRight)
            {
                // A release state lasts several frames; clearing readyToBowl here keeps the ball
                // from being delivered more than once.
                if (readyToBowl)
                {
                    readyToBowl = false;

                    if (Match.mmd.currentInnings.isAIBowling)
                    {
                        // Snaps the AI pointer to the end of its animation before stopping it.
                        BounceAt.bt.updateAnimation(1);
                    }
                    BounceAt.bt.stopAnimating();

                    // Detaches the ball from the hand that beginBowling parented it to, so it no
                    // longer follows the bowler once delivered.
                    BallInformationHolder.ballInfo.transform.parent = null;

                    BallDeliverer.bd.deliverBall();

                    // Runs after deliverBall, so the innings reaches its delivered state only once
                    // the ball has been launched.
                    Match.mmd.currentInnings.changeState_bowlerRunning_ballDelivered();


                    readyToBowl = false;
                }
            }
            else if (bowlerAnimator.GetCurrentAnimatorStateInfo(0).IsName("returnToBowl"))
            {
                if (returnBowlerToOrigin)
                {
                    returnBowlerToOrigin = true;
                    BounceAt.bt.hidePointer();
                }
            }






        }
    }

    void updateBowlerManager()
    {
    }

    /// <summary>
    /// Sends the bowler to the start point last set by loadBowlerCharacteristics, facing the
    /// batting wicket, and caches their animator under the Bowler2 role.
    /// </summary>
    public void moveBowlerToBowlingPosition()
    {
        currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
        currentBowler.assignAnimatorRole("Bowler2");
        bowlerAnimator = currentBowler.animator;
        //set bowlers location lerp to bowling position
        Match.mmd.currentInnings.bowlingTeam.currentBowler.goToPosition(bowlingPosition.position, StdPositions.s.battingWicket.position);
    }

    /// <summary>
    /// Same as moveBowlerToBowlingPosition but places the bowler with goToPositionInstantly.
    /// </summary>
    public void moveBowlerToBowlingPositionInstantly()
    {
        currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
        currentBowler.assignAnimatorRole("Bowler2");
        bowlerAnimator = currentBowler.animator;
        //set bowlers location lerp to bowling position
        Match.mmd.currentInnings.bowlingTeam.currentBowler.goToPositionInstantly(bowlingPosition.position, StdPositions.s.battingWicket.position);
    }

    /// <summary>
    /// Starts a delivery, using currentBowler as last cached by the move or load methods. It faces
    /// the bowler at the wicket, passes handedness and action to the animator and fires the run-up
    /// trigger. If the computer bowls it prepares the AI ball, and in every case it puts the ball
    /// in the bowling hand; UpdateBowler then follows the animation frame by frame.
    /// </summary>
    public void beginBowling()
    {

        // Restarts the LateUpdate delay for isSFastBowler bowlers.
        timer = 0;

        Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.LookAt(StdPositions.s.battingWicket.position);

        currentBowler.animator.SetBool(AnHash.IsRightHandedBowler, currentBowler.info.isRightHandedBowler);
        // Animator_BL_BowlingAction runs from 0 to 5 across the six actions and selects the
        // animation branch.
        currentBowler.animator.SetInteger(AnHash.BL_BowlingAction, BowlingAction.currentAction.Animator_BL_BowlingAction);
        currentBowler.animator.SetTrigger(AnHash.BL_beginBowling);


        //call to AI to generate best ball for the situation
        if (Match.mmd.currentInnings.isAIBowling)
        {
            // The bounce point, swing and speed are chosen here, before the pointer is shown
            // below.
            BowlingAI.bAI.GenerateNextBall();
        }

        BallInformationHolder.ballInfo.resetRigidBall();

        // Parented to the hand so the ball is carried through the run-up; UpdateBowler detaches it
        // at release.
        BallInformationHolder.ballInfo.transform.parent = Match.mmd.currentInnings.bowlingTeam.currentBowler.ballingHandPosition;
        BallInformationHolder.ballInfo.transform.position = Match.mmd.currentInnings.bowlingTeam.currentBowler.ballingHandPosition.position;

        // The pointer is shown for every bowler but animated only when the AI bowls.
        BounceAt.bt.showPointer();
        if (Match.mmd.currentInnings.isAIBowling)
        {
            BounceAt.bt.startAnimating();
        }

    }


    public void bowlerRunning()
    {
        //execute BowlingAction accordingly
        UpdateBowler();
    }

    /// <summary>
    /// Raises returnToWicket only while runs are being taken; since LateUpdate clears the flag each
    /// frame, this must be called on every frame the bowler should keep moving.
    /// </summary>
    public void ballHitTravelling()
    {


        if (BattingManager.bm.takingRun)
        {

            returnToWicket = true;
        }
    }

    /// <summary>
    /// On frames when returnToWicket is raised, moves the bowler out of the runners' way. An
    /// isSFastBowler bowler first waits until timer passes 0.4 s. While more than 50 degrees off
    /// the target direction, the bowler turns on the spot at 360 degrees per second and plays the
    /// turn animation. Closer than that, the bowler walks forward at 7 units per second while
    /// turning at 180, then snaps onto the target and turns toward the ball.
    /// </summary>
    public void LateUpdate()
    {


        if (returnToWicket)
        {
            returnToWicket = false;
            // timer only advances on frames when the flag is raised, so the delay counts only
            // those frames' time.
            if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSFastBowler && timer <= 0.4f)
            {
                timer += Time.deltaTime;
                Debug.Log("fast bowler ");
            }
            else
            {
                // The target marker follows the same bowlingSide sign used for the run-up.
                Vector3 newDirection = bowlingSide > 0 ? StdPositions.s.BowlerGoesOutOfRunnersWayRight.position : StdPositions.s.BowlerGoesOutOfRunnersWayLeft.position;
                Quaternion fromRotation = currentBowler.transform.rotation;
                Vector3 origin = currentBowler.transform.position;
                Quaternion toRotation = Quaternion.LookRotation(newDirection - origin);
                float angle = Quaternion.Angle(fromRotation, toRotation);
                if (angle > 50)
                {
                    currentBowler.transform.rotation = Quaternion.RotateTowards(fromRotation, toRotation, Time.deltaTime * 360);
                    currentBowler.animator.SetTrigger(AnHash.BL_TurnTrigger);
                }
                else
                {
                    currentBowler.animator.ResetTrigger(AnHash.BL_TurnTrigger);
                    // Example: at 60 fps Time.deltaTime is about 0.0167, so the bowler steps about
                    // 0.12 units a frame and snaps to the target once within about 0.2 units.
                    if ((origin - newDirection).magnitude > Time.deltaTime * 12)
                    {
                        currentBowler.transform.rotation = Quaternion.RotateTowards(fromRotation, toRotation, Time.deltaTime * 180);
                        currentBowler.transform.position += currentBowler.transform.forward * Time.deltaTime * 7;
                    }
                    else
                    {
                        currentBowler.transform.position = newDirection;
                        // Turns from the target point toward the ball's posOnGround.
                        currentBowler.transform.rotation = Quaternion.RotateTowards(fromRotation, Quaternion.LookRotation(BallInformationHolder.ballInfo.posOnGround - newDirection), Time.deltaTime * 180);
                    }
                }
            }
        }
    }


}

/// <summary>
/// One bowling action: its run-up start on each side, its release point for the right side, its
/// animator state name and the integer sent to BL_BowlingAction. There are six static instances:
/// fast, sfast and spin, each for both hands.
/// </summary>
public class BowlingAction
{
    public string actionName;
    public Vector3 startPositionRightSide;
    public Vector3 startPositionLeftSide;
    public Vector3 releasePositionRightSide;
    public string animationStateName;
    public int Animator_BL_BowlingAction;

    /// <summary>
    /// Shared by BowlerManager and BowlingAI; set in loadBowlerCharacteristics or getNextBall.
    /// </summary>
    public static BowlingAction currentAction;

    BowlingAction(string actionName, Vector3 startPositionRightSide,
                  Vector3 startPositionLeftSide, Vector3 releasePositionRightSide,
                  string animationStateName, int Animator_BL_BowlingAction)
    {
        this.actionName = actionName;
        this.startPositionRightSide = startPositionRightSide;
        this.startPositionLeftSide = startPositionLeftSide;
        this.releasePositionRightSide = releasePositionRightSide;


        this.animationStateName = animationStateName;
        this.Animator_BL_BowlingAction = Animator_BL_BowlingAction;
    }

    /// <summary>
    /// Overwrites releasePositionRightSide on all six actions with the scene marker positions,
    /// replacing the values given in the constructors.
    /// </summary>
    public static void InitialiseActions()
    {

        fastLeft.releasePositionRightSide = StdPositions.s.ReleasePos_FastLeft_RightSide.position;
        fastRight.releasePositionRightSide = StdPositions.s.ReleasePos_FastRight_RightSide.position;
        sfastLeft.releasePositionRightSide = StdPositions.s.ReleasePos_SFastLeft_RightSide.position;
        sfastRight.releasePositionRightSide = StdPositions.s.ReleasePos_SFastRight_RightSide.position;
        spinLeft.releasePositionRightSide = StdPositions.s.ReleasePos_SpinLeft_RightSide.position;
        spinRight.releasePositionRightSide = StdPositions.s.ReleasePos_SpinRight_RightSide.position;
    }


    /// <summary>
    /// Release point used by BowlingAI. During first-time loading outside save mode it returns a
    /// fixed point. Otherwise a positive side returns releasePositionRightSide, and any other side
    /// moves it by the left-minus-right start offset. Example for fastRight: that offset is (-2.2,
    /// 0, 0), so the left release point is the right one moved 2.2 units along -x.
    /// </summary>
    public Vector3 getReleasePosition(float bowlingSide)
    {
        if (FirstTimeLoadingMethods.isFirstTimeLoading && !SaveMode.instance.isUserPlayingSaveMode)
        {
            Vector3 releasePosition = new Vector3(-0.9f, 2f, -7.7f);

            return releasePosition;
        }
        return bowlingSide > 0 ? releasePositionRightSide : releasePositionRightSide - startPositionRightSide + startPositionLeftSide;
    }


    /// <summary>
    /// Start positions mirror each other in x; spin run-ups start at z -14, fast at -17.747 and
    /// sfast at -25.
    /// </summary>
    public static BowlingAction fastRight = new BowlingAction("FastRight", new Vector3(1.1f, 0, -17.747f), new Vector3(-1.1f, 0, -17.747f),
                                                              new Vector3(0, -1f, 0), "FastRight", 3);
    public static BowlingAction spinRight = new BowlingAction("SpinRight", new Vector3(0.9f, 0, -14), new Vector3(-0.9f, 0, -14f),
                                                              new Vector3(0, 0, 0), "SpinRight", 1);
    public static BowlingAction sfastRight = new BowlingAction("SFastRight", new Vector3(1.1f, 0, -25), new Vector3(-1.1f, 0, -25),
                                                               new Vector3(0, 0, 0), "SFastRight", 5);


    public static BowlingAction fastLeft = new BowlingAction("FastLeft", new Vector3(1.1f, 0, -17.747f), new Vector3(-1.1f, 0, -17.747f),
                                                             new Vector3(0, -1f, 0), "FastLeft", 2);


    public static BowlingAction spinLeft = new BowlingAction("SpinLeft", new Vector3(0.9f, 0, -14), new Vector3(-0.9f, 0, -14),
                                                             new Vector3(0, 0, 0), "SpinLeft", 0);
    public static BowlingAction sfastLeft = new BowlingAction("SFastLeft", new Vector3(1.1f, 0, -25), new Vector3(-1.1f, 0, -25),
                                                              new Vector3(0, 0, 0), "SFastLeft", 4);
}


/// <summary>
/// Chooses each computer-bowled ball. GenerateNextBall must run before getNextBall, which writes
/// the chosen release point, bounce point, swing and speed into the BallChar that GenerateNextBall
/// fetched.
/// </summary>
public class BowlingAI : MonoBehaviour
{

    /// <summary>
    /// Transform of the BounceAt pointer; its position is the chosen bounce point.
    /// </summary>
    public Transform bounceAt;

    private BallChar bc;
    public static BowlingAI bAI;
    public float spinSwingValue;
    public float fastestBallSpeed = 40.0f;
    public float slowestBallSpeed = 20.0f;

    public float ballSpeed;

    public void Awake()
    {
        BowlingAI.bAI = this;

        // BounceAt.bt must already be assigned when this Awake runs.
        bounceAt = BounceAt.bt.transform;
    }


    public void GenerateNextBall()
    {
        Stadium.instance.resetWalls();

        bc = Match.mmd.currentInnings.overManager.getNewBall();
        Vector3 _startPos = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
        // Aim point beside the stumps: 0.25 units toward +x for a right-handed batsman and -x for
        // a left-hander, scaled by -1.2 in the tutorial and by 1.6 in TEST mode. Example: a
        // right-hander in a TEST match outside the tutorial gives an offset of 0.25 × 1.6 = 0.4.
        Vector3 wicket = StdPositions.s.battingWicket.position + Vector3.right * 0.25f * (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? 1 : -1) * (Prefences.p.IsFTUE ? -1.2f : 1f) * (Match.mmd.gameMode.mode == Mode.TEST ? 1.6f : 1.0f);   //center of wicket
        Vector3 wide = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? StdPositions.s.widePositionLeft.position : StdPositions.s.widePositionRight.position; //center of wide depending on who is batting
        Vector3 _ballingHandPosFlatY = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide); _ballingHandPosFlatY.y = 0; // doctored release position projected to ground
        // The first lerp sets the line between the aim point and the wide marker. The second sets
        // the length by placing the bounce point 60 to 80 percent of the way from the release
        // point's ground projection toward that line.
        Vector3 towards = Vector3.Lerp(wicket, wide, UnityEngine.Random.Range(0.0f, 0.8f)); // randomly between center of wicket and max wide on either side
        towards = Vector3.Lerp(_ballingHandPosFlatY, towards, UnityEngine.Random.Range(0.6f, 0.8f));
        towards.y = 0;
        // Random.Range(0, 7) returns 0 to 6, so outside the tutorial about one ball in seven uses
        // a fixed line close to the aim point at 80 percent of the way.
        if (UnityEngine.Random.Range(0, 7) == 4 && !Prefences.p.IsFTUE)
        {
            towards = Vector3.Lerp(wicket, wide, 0.1f);
            towards = Vector3.Lerp(_ballingHandPosFlatY, towards, 0.8f);
        }


        PlayerAbility bowlerAbility = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;


        bounceAt.position = towards;


        spinSwingValue = UnityEngine.Random.Range(bowlerAbility.minTurn * 5, bowlerAbility.maxTurn * 5);
        // Multiplying by (|v| + 2) / 35 keeps the sign and grows faster than linearly. Example: 3
        // becomes 5 × 3 / 35 ≈ 0.43, and -3 becomes about -0.43.
        spinSwingValue = (UnityEngine.Mathf.Abs(spinSwingValue) + 2) * spinSwingValue / 35;
        spinSwingValue = spinSwingValue * 1;


        spinSwingValue *= Prefences.p.IsFTUE ? 0.1f : 1.0f;
        ballSpeed = UnityEngine.Random.Range(slowestBallSpeed, fastestBallSpeed);
        // Tutorial balls are scripted by how many balls the current over already holds: 0, 1, or
        // more.
        if (Prefences.p.IsFTUE)
        {
            if (Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
            {
                bounceAt.position = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? new Vector3(-0.4f, 0, 4.5f) : new Vector3(0.15f, 0, 4.5f);
                spinSwingValue = 0.0f;
                ballSpeed = 30;
            }
            else
            if (Match.mmd.currentInnings.overManager.currentOver.balls.Count == 1)
            {
                bounceAt.position = new Vector3(0.0f, 0, 4.5f);
                spinSwingValue = -0.4f;
                ballSpeed = 30;
            }
            else
            {
                bounceAt.position = new Vector3(-0.2f, 0, 4.5f);
                spinSwingValue = 0.0f;
                ballSpeed = 30;
            }


        }
        // Sends the final bounce point, speed and swing to the bowling UI.
        BowlingUser.bUI.setBowlingUITo(bounceAt.position, ballSpeed, spinSwingValue);

    }

    /// <summary>
    /// Fills and returns the BallChar from GenerateNextBall. During first-time loading outside save
    /// mode it forces fastRight, calls firstload, fetches a fresh ball and types it SWING.
    /// Otherwise only an isFastBowler bowler gets FAST, and every other bowler's ball is typed
    /// SPIN.
    /// </summary>
    public BallChar getNextBall()
    {
        if (FirstTimeLoadingMethods.isFirstTimeLoading && !SaveMode.instance.isUserPlayingSaveMode)
        {
            BowlingAction.currentAction = BowlingAction.fastRight;
            Match.mmd.firstload();
            bc = Match.mmd.currentInnings.overManager.getNewBall();
            Vector3 releasePosition = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
            BallType ballType = BallType.SWING;
            bc.setBallChar(releasePosition, bounceAt.position, ballType, spinSwingValue, ballSpeed);
        }
        else
        {
            Vector3 releasePosition = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
            BallType ballType = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isFastBowler ? BallType.FAST : BallType.SPIN;
            bc.setBallChar(releasePosition, bounceAt.position, ballType, spinSwingValue, ballSpeed);
        }

        return bc;
    }


    /// <summary>
    /// Clamps the current bowler's speed range to 10 to 40 before GenerateNextBall draws ballSpeed
    /// from it.
    /// </summary>
    public void updateSpeedLimitsBasedOnCurrentBowler()
    {

        PlayerAbility bowlerAbility = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;

        BowlingAI.bAI.fastestBallSpeed = UnityEngine.Mathf.Clamp(bowlerAbility.maxBowlingSpeed, 10.0f, 40.0f);
        BowlingAI.bAI.slowestBallSpeed = UnityEngine.Mathf.Clamp(bowlerAbility.minBowlingspeed, 10.0f, 40.0f);
    }
}
