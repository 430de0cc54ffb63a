using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

//a cricketer on the field: his stats per innings, his animator role, and his moves (batting, running, bowling, fielding, keeping)
[RuntimeSerializable(typeof(MonoBehaviour), true, false, MemberSerializationMechanism = SerializationMechanism.IgnoreNonSerializableMembers)]
public class Player : MonoBehaviour
{
    public PlayerInfo info;
    public Animator animator;
    public PlayerRenderer playerRenderer;
    public BatFace bf;
    public Collider playerCollider;
    public Transform ballingHandPosition;
    public Transform animationBallTransform;
    public Transform L_toe;
    public Transform R_toe;
    public Transform targetCrease;
    public FieldPosition fieldPosition;
    public InterceptionPoint interceptionPointInfo = new InterceptionPoint();
    public Coroutine lookAtTargetRoutineRefrence;

    public string _playerRole;
    public string playerRole { get { return _playerRole; } set { _playerRole = value; } }
    public bool isCaptain;
    public int preferredFiedlArrangement;
    public float power = 1f;
    public float runSpeed = 10f;   //metres a second at speed multiplier 1
    public int animationNumber;
    public bool hasCompletedThrowEvent;
    public bool hasCelebrated50, hasCelebrated100;
    public bool isReachEarlyNormalPick, isRunningPick, isSlidingToGetBall, isDivingToGetBall;

    #region stats
    //one record per innings of the match (Match.allInnings); the totals count from firstCountedInning (2 once a Test's 3rd innings starts)
    public PlayerInningData[] inningsData = new PlayerInningData[5];
    public int firstCountedInning;

    public PlayerInningData getData(int inningIndex)
    {
        return inningsData[inningIndex] ?? (inningsData[inningIndex] = new PlayerInningData());
    }

    PlayerInningData currentData { get { return getData(Match.mmd.currentInnings.inningIndex); } }

    int sum(System.Func<PlayerInningData, int> f)
    {
        int s = 0;
        for (int i = firstCountedInning; i < inningsData.Length; i++)
            if (inningsData[i] != null) s += f(inningsData[i]);
        return s;
    }

    List<BallChar> all(System.Func<PlayerInningData, List<BallChar>> f)
    {
        List<BallChar> l = new List<BallChar>();
        for (int i = firstCountedInning; i < inningsData.Length; i++)
            if (inningsData[i] != null) l.AddRange(f(inningsData[i]));
        return l;
    }

    public int runsScored { get { return sum(d => d.runsScored); } }
    public int ballsFaced { get { return sum(d => d.ballsFaced); } }
    public int foursHit { get { return sum(d => d.foursHit); } }
    public int sixesHit { get { return sum(d => d.sixesHit); } }
    public int wicketsTaken { get { return sum(d => d.wicketsTaken); } }
    public int runsGiven { get { return sum(d => d.runsGiven); } }
    public int totalValidBallsBowled { get { return sum(d => d.totalValidBallsBowled); } }
    public int oversBowled { get { return totalValidBallsBowled / 6; } }
    public int _noBallsBowled { get { return sum(d => d.noBallsBowled); } }
    public int _wideBallsBowled { get { return sum(d => d.wideBallsBowled); } }
    public int _maidenOversBowled { get { return sum(d => d.maidenOversBowled); } }
    public List<BallChar> deliveriesPlayed { get { return all(d => d.deliveriesPlayed); } }
    public List<BallChar> deliveriesBowled { get { return all(d => d.deliveriesBowled); } }
    public bool isOut { get { return deliveryWhichGotUOut != null; } }
    public BallChar deliveryWhichGotUOut
    {
        get
        {
            for (int i = firstCountedInning; i < inningsData.Length; i++)
                if (inningsData[i] != null && inningsData[i].isOut) return inningsData[i].deliveryWhichGotUOut;
            return null;
        }
    }
    public float momPoints { get { return calcMomPoints(runsScored, wicketsTaken); } }

    //man of the match points: a run each, 25 a wicket
    public static float calcMomPoints(float runs, int wickets)
    {
        return runs + 25f * wickets;
    }

    public void addPlayedBall(BallChar bc)
    {
        PlayerInningData d = currentData;
        d.deliveriesPlayed.Add(bc);
        bc.batsman = this;
        if (!bc.isWideBall) d.ballsFaced++;
        d.runsScored += bc.isWideBall ? 0 : bc.getBatsmanScore();
        if (bc.isFour) d.foursHit++;
        if (bc.isSix) d.sixesHit++;
        if (bc.isSingle()) d.singlesTaken++;
        else if (bc.isDouble()) d.doublesTaken++;
        else if (bc.isTripple()) d.tripplesTaken++;
    }

    public void addBowledBallAndWicketsTaken(BallChar bc, OverManagement om)
    {
        PlayerInningData d = currentData;
        d.deliveriesBowled.Add(bc);
        bc.bowler = this;
        d.runsGiven += bc.getScore();
        if (bc.isWideBall) d.wideBallsBowled++;
        else if (bc.isNoBall) d.noBallsBowled++;
        else d.totalValidBallsBowled++;
        if (bc.isWicket && bc.outType != OUT_TYPE.RUNOUT) d.wicketsTaken++;
        //the over this ball completed (OverManagement may already have opened the next one)
        Over over = om.currentOver.balls.Contains(bc) ? om.currentOver : om.currentOver.previousOver;
        if (over != null && over.balls.Count > 0 && over.balls[over.balls.Count - 1] == bc && over.isCompleted() && over.getScore() == 0)
            d.maidenOversBowled++;
    }

    public void setOut(BallChar bc)
    {
        PlayerInningData d = currentData;
        d.isOut = true;
        d.deliveryWhichGotUOut = bc;
        d.battingStatus = bc.outType.ToString();
        bc.outPlayer = this;
    }

    public void resetAllData()
    {
        inningsData = new PlayerInningData[5];
        firstCountedInning = 0;
        hasCelebrated50 = hasCelebrated100 = false;
        targetCrease = null;
        cancelGoToPosition();
        resetFielder();
    }

    public void shiftTo3rdInningData()
    {
        firstCountedInning = 2;
        hasCelebrated50 = hasCelebrated100 = false;
    }
    #endregion

    #region looks and animator
    public void createPlayer(ModelDefination md)
    {
        playerRenderer.createLook(md);
    }

    public void assignAnimatorRole(AnRole role)
    {
        assignAnimatorRole(role.ToString());
    }

    //role: Batsman0, Runner1, Bowler2, fielder3, wicketkeeper4
    public void assignAnimatorRole(string role)
    {
        animator.SetBool(AnHash.IsBatsmanBool, role == "Batsman0");
        animator.SetBool(AnHash.IsRunnerBool, role == "Runner1");
        animator.SetBool(AnHash.IsBowlingBool, role == "Bowler2");
        animator.SetBool(AnHash.IsFielderBool, role == "fielder3");
        animator.SetBool(AnHash.IsKeeperBool, role == "wicketkeeper4");
        animator.SetBool(AnHash.IsRightHandedBatsman, info.isRightHanded);
        animator.SetBool(AnHash.IsRightHandedBowler, info.isRightHandedBowler);
        animator.SetTrigger(AnHash.ReAssignPlayerRoleTrigger);
        playerRenderer.createHighPolyRole(role);
    }

    public void resetPlayerMachine()
    {
        animator.Rebind();
        animator.speed = 1f;
        if (!string.IsNullOrEmpty(playerRole) && playerRole != "unAssigned")
            assignAnimatorRole(playerRole);
    }

    public void resetModelTransformOnly()
    {
        animator.transform.localPosition = Vector3.zero;
        animator.transform.localRotation = Quaternion.identity;
    }

    public void changeBatToHand(bool value)
    {
        animator.SetBool(AnHash.switchBat, value);
    }

    public void PutBatOnCrease()
    {
        animator.SetBool(AnHash.dragBatOnGround, true);
        animator.SetTrigger(AnHash.backToCrease);
    }

    Vector3 positionBeforeMovingOut;
    public void movePlayerOutOfStadium()
    {
        positionBeforeMovingOut = transform.position;
        transform.position = new Vector3(1000, 1000, 1000);
    }

    public void returnPlayerToStadium()
    {
        transform.position = positionBeforeMovingOut;
    }
    #endregion

    #region moving
    Vector3 target, finishLookAt;
    float moveSpeed;
    bool moving;
    BattingManager.PointerToFunction onReached;

    public bool playerStillRunning { get { return moving; } }

    public void goToPosition(Vector3 position, Vector3 lookAt, float speedMultiplier = 1f, BattingManager.PointerToFunction done = null)
    {
        moveTo(position, lookAt, runSpeed * speedMultiplier, done);
    }

    //RB: run to the turning point short of the crease, ready to come back; animNo picks the turn animation
    public void goToPositionRB(Vector3 position, Vector3 lookAt, float speedMultiplier, BattingManager.PointerToFunction done = null, int animNo = 0)
    {
        animationNumber = animNo;
        goToPosition(position, lookAt, speedMultiplier, done);
    }

    public void goToPositionInstantly(Vector3 position, Vector3 lookAt)
    {
        cancelGoToPosition();
        transform.position = position;
        lookAtFlat(lookAt);
    }

    public void cancelGoToPosition()
    {
        moving = false;
        onReached = null;
        if (animator != null) animator.SetBool(AnHash.IsRunning, false);
    }

    void moveTo(Vector3 position, Vector3 lookAt, float metresPerSecond, BattingManager.PointerToFunction done)
    {
        target = position;
        finishLookAt = lookAt;
        moveSpeed = metresPerSecond;
        onReached = done;
        moving = true;
        animator.SetBool(AnHash.IsRunning, true);
        animator.SetFloat(AnHash.speed, metresPerSecond / runSpeed);
    }

    void lookAtFlat(Vector3 point)
    {
        Vector3 dir = MyMath.setY(point - transform.position, 0f);
        if (dir.sqrMagnitude > 0.0001f)
            transform.rotation = Quaternion.LookRotation(dir.normalized, Vector3.up);
    }

    IEnumerator lookAtTarget(Vector3 point)
    {
        Quaternion from = transform.rotation;
        lookAtFlat(point);
        Quaternion to = transform.rotation;
        for (float t = 0; t < 1f; t += Time.deltaTime * 4f)
        {
            transform.rotation = Quaternion.Slerp(from, to, t);
            yield return null;
        }
        transform.rotation = to;
        lookAtTargetRoutineRefrence = null;
    }

    void Update()
    {
        if (RecordManager.Instance != null && RecordManager.Instance.isPlaying)
            return;
        if (moving)
        {
            lookAtFlat(target);
            transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.deltaTime);
            if ((transform.position - target).sqrMagnitude < 0.0001f)
            {
                BattingManager.PointerToFunction done = onReached;
                cancelGoToPosition();
                lookAtTargetRoutineRefrence = StartCoroutine(lookAtTarget(finishLookAt));
                if (done != null) done();
            }
        }
        if (chasingBall)
            fieldingUpdate();
    }
    #endregion

    #region fielding and keeping
    bool chasingBall, catching;
    float chaseTime, timeToBounce;

    public void goToFieldingPosition()
    {
        goToPosition(fieldPosition.position, StdPositions.s.battingWicket.position);
    }

    public void goToFieldingPositionInstantly()
    {
        goToPositionInstantly(fieldPosition.position, StdPositions.s.battingWicket.position);
    }

    //normal (outfield) fielders start a few steps back and walk in while the bowler runs up (FieldManager.Update)
    public void goToFieldingPositionInstantlyNormal(Transform t)
    {
        goToPositionInstantly(fieldPosition.position + MyMath.setY(fieldPosition.position, 0f).normalized * 3f, StdPositions.s.battingWicket.position);
    }

    public void resetFielder()
    {
        chasingBall = catching = false;
        isReachEarlyNormalPick = isRunningPick = isSlidingToGetBall = isDivingToGetBall = false;
        if (animator != null) animator.SetBool(AnHash.disableRunning, false);
    }

    //runs to where the ball will be (interceptionPointInfo) and fields it there (FielderAnimation.Execute)
    public void chaseBall(float speed, FieldingAnimationType pickType)
    {
        animator.SetInteger(AnHash.Fld_PickType, (int)pickType);
        startChase(interceptionPointInfo.positionX0Z, speed);
    }

    //the ball is in the air: run under it and catch it before it bounces; animNo 1 one-hand high, 2 chest, 3 low
    public void CatchTheBall(Vector3 bouncePoint, float speed, float timeToBounce, int animNo)
    {
        animator.SetInteger(AnHash.Fld_PickType, animNo);
        startChase(bouncePoint, speed);
        catching = true;
        this.timeToBounce = timeToBounce;
    }

    //mode 1: near the boundary, runs sideways along it; 2: runs after the ball
    public void followBallDirection(float speed, int mode)
    {
        animator.SetTrigger(AnHash.Fld_FollowBall);
        startChase(interceptionPointInfo.positionX0Z, speed);
    }

    //the second fielder backs up the first one and stops short of the ball
    public void secPFollowBallDirection(float speed, int mode)
    {
        animator.SetTrigger(AnHash.Fld_FollowBall);
        Vector3 p = interceptionPointInfo.positionX0Z;
        goToPosition(p - (p - transform.position).normalized * 3f, p, speed / runSpeed);
    }

    void startChase(Vector3 point, float speed)
    {
        goToPosition(point, BallInformationHolder.ballInfo.posOnGround, speed / runSpeed);
        chasingBall = true;
        catching = false;
        chaseTime = 0;
    }

    void fieldingUpdate()
    {
        BallInformationHolder ball = BallInformationHolder.ballInfo;
        chaseTime += Time.deltaTime;
        if (Match.mmd.currentInnings.inningStates != InningStates.ballHitTravelling || ball.ballchar.reachedBoundary)
        {
            chasingBall = false;
            return;
        }
        Vector3 b = ball.transform.position;
        if (MyMath.DistanceXZ(b, transform.position) > 1.5f || b.y > (catching ? 2.6f : 1.6f))
            return;
        chasingBall = false;
        cancelGoToPosition();
        BallChar bc = ball.ballchar;
        bc.fieldedBy = this;
        bc.fieldedAt = transform.position;
        ball.moveUsingBallPath = false;
        //caught before its first bounce (the ball's hasBounced is set at the hit already, when its path lands inside the ground)
        if (catching && chaseTime <= timeToBounce + 0.1f && !bc.isNoBall && !bc.isFreeHit)
        {
            bc.isWicket = true;
            bc.outType = OUT_TYPE.CATCH;
            Match.mmd.currentInnings.battingTeam.currentBatsman.setOut(bc);
            animator.SetTrigger(AnHash.Fld_Appeal);
            Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
            return;
        }
        //pick the ball up and throw it to the keeper
        animator.SetTrigger(AnHash.Fld_pickBall);
        ball.isBallInFielderHand = true;
        ball.fielderWhoHasBallInHand = this;
        Match.mmd.currentInnings.changeState_BallHittedTravelling_ballReturningBack();
        ball.iTweenLobFromTo(b, StdPositions.s.demoPositionForKeeper.position + Vector3.up);
        ball.isBallInFielderHand = false;
    }

    public void StopAllCoroutines_MEC()
    {
        chasingBall = false;
        cancelGoToPosition();
    }

    //the keeper steps sideways (diff metres along x) to get in line with the ball
    public void wkEnterStrafefTo(float diff)
    {
        animator.SetBool(AnHash.WK_Strafing, true);
        animator.SetFloat(AnHash.WK_staffingPos, diff);
        transform.position = Vector3.MoveTowards(transform.position, transform.position + Vector3.right * diff, 3f * Time.deltaTime);
    }
    #endregion
}
