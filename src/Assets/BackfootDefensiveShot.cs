/*
 * Implements a backfoot defensive shot. It scores how well a swipe matches the shot, turns the
 * contact point into two animator blend values, and starts the animation so that it peaks as the
 * ball arrives. canHitBallScore first refreshes wontHitFinally with this class's bounce rule.
 * setAnimationParameter writes to the current batsman's animator, and hitball sets that animator's
 * speed, shot number and trigger. Left-handed batsmen are handled by mirroring x.
 */
using UnityEngine;
using System;

public class BackfootDefensiveShot : ShotBase {


    public float timeRequiredToReachShotClimax;    // while hitting at max
    /// <summary>
    /// Subtracted from the ball's final z to get the z the ball must reach at the shot's climax;
    /// see hitball.
    /// </summary>
    public float deltaPositionFromFinalPosition;
    /// <summary>
    /// Ends of the blend range: setAnimationParameter maps the contact point to 0 at this position
    /// and 1 at the off position, per axis.
    /// </summary>
    public Transform onBackfootDefensiveAnimPerfectBatPosition;
    public Transform offBackfootDefensiveAnimPerfectBatPosition;
    public Transform hitBallAtPosition;
    Vector3 parameter;   // the actual value passed to animator
    public Animator an;
    Vector3 finalPositionPercentage;

    Transform currentBallPosition;

    private void Awake()
    {
        if (SwitchingCoroutine.instance.IsPreCompiling)
        {
            Precompilation();
        }
    }

    private void Precompilation()
    {
        Type myUnkownClass = typeof(BackfootDefensiveShot);
        var methods = myUnkownClass.GetMethods(System.Reflection.BindingFlags.NonPublic |
                                               System.Reflection.BindingFlags.Instance |
                                               System.Reflection.BindingFlags.Public);
        // Asks for the native function pointer of each public and non-public instance method
        // reflection returns; the pointers are discarded.
        foreach (var methodInfo in methods)
        {
            var methodReference = methodInfo.MethodHandle.GetFunctionPointer();
        }
    }
    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        rehreshWontHitFinally();
        // Mirroring x lets a left-hander's swipe be compared with the right-handed
        // shotSwipeDirection.
        Vector3 swipeDir = direction;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            swipeDir.x = -swipeDir.x;
        }

        // I expect the player to swipe in straight dirction a push in spirit of the shot. Something like hitting the ball off the front foot
        Vector3 ballPositionAtZCube = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
        // Boosted case: at the cube's z the ball is within 0.15 of the cube in x (both bounds
        // strict) and lower than 0.5. A perfectly matched swipe then scores 2.2 instead of 1.
        if (ballPositionAtZCube.x - cube.position.x < 0.15f)
        {
            if (ballPositionAtZCube.x - cube.position.x > -0.15f)
            {
                if (ballPositionAtZCube.y < 0.5)
                {

                    return Vector3.Dot(shotSwipeDirection.normalized, swipeDir.normalized) * 2.2f;

                }
            }
        }
        return Vector3.Dot(shotSwipeDirection.normalized, swipeDir.normalized);
    }
    public override void setAnimationParameter()
    {
        Vector3 blockAt = hitBallAtPosition.position;

        // Reflects the contact point across the vertical plane through BattingManager.bm.actual,
        // so a left-hander uses the right-handed blend space.
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            blockAt = blockAt - BattingManager.bm.actual.position;
            blockAt.x = -blockAt.x;
            blockAt = blockAt + BattingManager.bm.actual.position;
        }

        // Per-axis fraction between the two perfect bat positions. For example, an on x of 0, an
        // off x of 2 and a contact x of 0.5 give 0.25. Only x and y are sent on.
        parameter = VectorMath.divideValues(blockAt - onBackfootDefensiveAnimPerfectBatPosition.position,
            offBackfootDefensiveAnimPerfectBatPosition.position - onBackfootDefensiveAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {

        float timeToTravelUpto = BallDeliverer.bd.timeToReachZ2fromZ1(
            BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition,
             BallInformationHolder.ballInfo.myTransform.position.z);
        // Speed that lands the climax on the ball's arrival: a climax of 0.5 s and a travel of 0.4
        // s give 1.25, while a travel of 1 s gives 0.5, raised to the 0.7 floor.
        animationSpeedRequiredToHit = timeRequiredToReachShotClimax / timeToTravelUpto;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else {
            batsmanAnimator.speed = 0.7f;
        }
        // Set before the trigger so the animator has the shot number when the transition fires.
        batsmanAnimator.SetInteger(AnHash.hitShotNumber, shotNumber);
        SetShotTrigger(batsmanAnimator, AnHash.hitShot);

    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {
        Vector3 hitDirection = direction;

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            hitDirection.x = -hitDirection.x;
        }

   
        // Returns true for every direction.
        return true;
        
    }

    public override void rehreshWontHitFinally()
    {
        // Replaces the base deviation test: only a bounce with z below 5.85 leaves the shot able
        // to hit.
        if (BallInformationHolder.ballInfo.ballchar.bouncePosition.z < 5.85f)
        {
            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }
    }
}
