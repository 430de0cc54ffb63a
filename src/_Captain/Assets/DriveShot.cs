/*
 * Implements a straight drive. Its score is the dot product between the player's swipe and the
 * shot's direction. Hittability follows ShotBase's deviation rule. The contact point becomes x and
 * y blend values on the current batsman's animator. hitball times the animation to the ball's
 * remaining travel and then fires the drive trigger.
 */
using UnityEngine;
using System;

public class DriveShot : ShotBase {



    public float timeRequiredToReachDriveShotClimax;    // while hitting at max
    /// <summary>
    /// Distance before the ball's final z at which the shot is meant to peak.
    /// </summary>
    public float deltaPositionFromFinalPosition;
    public Transform onDriveAnimPerfectBatPosition;
    public Transform offDriveAnimPerfectBatPosition;
    public Transform hitBallAtPosition;
    Vector3 parameter;   // the actual value passed to animator
    public Animator an;
    Vector3 finalPositionPercentage;
    Transform currentBallPosition;
    /// <summary>
    /// Reflection warm-up runs only during a SwitchingCoroutine precompile pass.
    /// </summary>
    private void Awake()
    {
        if (SwitchingCoroutine.instance.IsPreCompiling)
        {
            Precompilation();
        }
    }

    private void Precompilation()
    {
        try
        {
            // Requests and discards the native function pointer of each reflected method; any
            // exception is swallowed.
            Type myUnkownClass = typeof(DriveShot);
            var methods = myUnkownClass.GetMethods(System.Reflection.BindingFlags.NonPublic |
                                                   System.Reflection.BindingFlags.Instance |
                                                   System.Reflection.BindingFlags.Public);
            foreach (var methodInfo in methods)
            {
                var methodReference = methodInfo.MethodHandle.GetFunctionPointer();
            }
        }
        catch (System.Exception e)
        {
        }
    }

    public override float canHitBallScore(BallChar bc, Vector3 direction)
    {
        rehreshWontHitFinally();
        Vector3 swipeDir = direction;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            swipeDir.x = -swipeDir.x;
        }

        // Score from -1 to 1: a swipe along shotSwipeDirection gives 1 and the opposite swipe
        // gives -1.
        return Vector3.Dot(shotSwipeDirection.normalized, swipeDir.normalized);
    }
    public override void setAnimationParameter()
    {

        // Left-handers have this point reflected about BattingManager.bm.actual's x before
        // mapping.
        Vector3 blockAt = hitBallAtPosition.position;

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            blockAt = blockAt - BattingManager.bm.actual.position;
            blockAt.x = -blockAt.x;
            blockAt = blockAt + BattingManager.bm.actual.position;
        }

        // Blend value per axis is (contact - on) / (off - on). For example, a contact at on gives
        // 0 and at off gives 1. Only x and y reach the animator.
        parameter = VectorMath.divideValues(blockAt - onDriveAnimPerfectBatPosition.position, offDriveAnimPerfectBatPosition.position - onDriveAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
        an.SetFloat(AnHash.xPosition, parameter.x);
        an.SetFloat(AnHash.yPosition, parameter.y);
    }

    public override void hitball(Animator batsmanAnimator)
    {
        // Time for the ball to go from its current z to deltaPositionFromFinalPosition short of
        // its final z.
        float timeToTravelUpto = BallDeliverer.bd.timeToReachZ2fromZ1(BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition,
            BallInformationHolder.ballInfo.myTransform.position.z);
        // Climax time over travel time, floored at 0.7. For example, 0.4 s over 0.8 s is 0.5, so
        // the animator speed becomes 0.7.
        animationSpeedRequiredToHit = timeRequiredToReachDriveShotClimax / timeToTravelUpto;
        if (animationSpeedRequiredToHit > 0.7f)
        {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else
        {
            batsmanAnimator.speed = 0.7f;
        }
        // May set speed back to 1 when the ball's swipe is outside the allowed range.
        SetShotTrigger(batsmanAnimator, AnHash.hitDrive);
    }

    public override bool canBeUsedToHitInDirection(Vector3 direction)
    {

        Vector3 hitDirection = direction;

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            hitDirection.x = -hitDirection.x;
        }
     
        // Always allowed, in any direction.
        return true;
       
    }
}
