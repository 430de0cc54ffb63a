/*
 * Base class for batting shots. Subclasses supply the swipe score, the animator blend values, the
 * hit routine and a direction check. The base class provides the default wontHitFinally rule, the
 * trigger helper that can reset animation speed, and a dot product against a cached unit swipe
 * direction.
 */
using UnityEngine;

public abstract class ShotBase : MonoBehaviour
{
    public string shotName;
    public Vector3 shotSwipeDirection;
    public Transform cube;
    public bool wontHitFinally;
    public Vector3 playerSwipeDirection;
    public float allowedDeltaXDeviation;
    public float allowedDeltaYDeviation;
    /// <summary>
    /// Written by subclass hitball routines before the trigger fires.
    /// </summary>
    protected float animationSpeedRequiredToHit;
    public float maxElevation;
    public float minElevation;
    public float maxForce;
    public int shotNumber;
    /// <summary>
    /// Cached in OnEnable; later changes to shotSwipeDirection are not seen until the next enable.
    /// </summary>
    Vector3 _swipeDirectionNormalised;
    public float requiredDotProduct;

    public abstract bool canBeUsedToHitInDirection(Vector3 direction);
    public abstract float canHitBallScore(BallChar bc, Vector3 direction);
    public abstract void setAnimationParameter();
    public abstract void hitball(Animator batsmanAnimator);



    //----------------  virtual functions  ---------------------------------------------------

    public virtual void OnEnable()
    {
        _swipeDirectionNormalised = shotSwipeDirection.normalized;
    }

    public virtual void rehreshWontHitFinally()
    {
        // Ball position where it crosses the cube's z.
        Vector3 ballPositionAtZCube = BallDeliverer.bd.ballPositionAtZ(cube.position.z);

        // Mirrors the cube about BattingManager.bm.actual's x for left-handers, matching the ball
        // path.
        Vector3 actualCubePositionDueToStance = cube.position - BattingManager.bm.actual.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            actualCubePositionDueToStance.x = -actualCubePositionDueToStance.x;
        }
        actualCubePositionDueToStance += BattingManager.bm.actual.position;

        // The shot can hit only if the ball is within the allowed deviations of the cube in both x
        // and y.
        if (MyMath.isBetweenDeviation(actualCubePositionDueToStance.x, allowedDeltaXDeviation,
            ballPositionAtZCube.x) &&
            MyMath.isBetweenDeviation(actualCubePositionDueToStance.y
            , allowedDeltaYDeviation,
            ballPositionAtZCube.y))
        {
            wontHitFinally = false;
        }
        else
        {
            wontHitFinally = true;
        }


        // AI override: when the bounce marker lies within x of -0.6 to 0.6 and beyond z 6.5,
        // BatsmanInputProcessor's force flag alone decides the result.
        if (Match.mmd.currentInnings.isAIBatting)
        {
            if (BounceAt.bt.transform.position.x >= -0.6f)
            {
                if (BounceAt.bt.transform.position.x <= 0.6f)
                {
                    if (BounceAt.bt.transform.position.z > 6.5f)
                    {
                        if (BatsmanInputProcessor.bip.forceWontHitFinally == true)
                        {
                            wontHitFinally = true;
                        }
                        else
                        {
                            wontHitFinally = false;
                        }
                    }
                }
            }
        }
    }

    public virtual void SetShotTrigger(Animator animator, int parameter)
    {
        // The trigger fires either way; outside the allowed swipe range, speed is reset to 1
        // first, discarding the caller's timing.
        if (BallInformationHolder.ballInfo.isBallSwipedInAllowedRange())
        {
            animator.SetTrigger(parameter);
        }
        else
        {
            animator.speed = 1;
            animator.SetTrigger(parameter);
        }
    }

    Vector3 _dir;
    /// <summary>
    /// Unlike the subclass scores, direction is not normalized here, so the result scales with its
    /// length.
    /// </summary>
    public virtual float dotProductDirection(BallChar bc, Vector3 direction)
    {
        _dir = direction;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false)
        {
            _dir.x = -_dir.x;
        }
        return Vector3.Dot(_swipeDirectionNormalised, _dir);

    }
}
