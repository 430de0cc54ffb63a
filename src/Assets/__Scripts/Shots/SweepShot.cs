/*
 * Scores, positions and times a sweep for the current batsman. Scoring runs the base
 * rehreshWontHitFinally and then this class's override, which sets wontHitFinally by comparing the
 * ball's height with the cube's height at the cube's z. Blend values come from the mirrored hit
 * point. hitball matches the swing speed to the ball and fires hitSweep.
 */
using UnityEngine;

public class SweepShot : ShotBase {
    public float timeRequiredToReachClimax;
    public float deltaPositionFromFinalPosition;
    public Transform highSweepAnimPerfectBatPosition;
    public Transform lowSweepAnimPerfectBatPosition;
    public Transform hitBallAtPosition;
    Vector3 parameter;
    public Animator an;
    Vector3 finalPositionPercentage;
    Transform currentBallPosition;

	void Awake () {
        //precompile declared public methods
        if (SwitchingCoroutine.instance.IsPreCompiling) {
            Precompilation();
        }
    }

    void Precompilation() {
        System.Type sb = typeof(SweepShot);
        var methodInfos = sb.GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);

        foreach (var method in methodInfos) {
            method.MethodHandle.GetFunctionPointer();
        }
    }

	public override float  canHitBallScore (BallChar bc, Vector3 direction) {
		// The override below assigns wontHitFinally in both of its branches, so it runs second and
		// its value replaces whatever the base call set.
		base.rehreshWontHitFinally();
		this.rehreshWontHitFinally();
		Vector3 newDirection = direction;
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
			newDirection.x = -newDirection.x;
		}
		// As in the other shots, the score is the cosine between the swipe, flipped in x for
		// left-handers, and shotSwipeDirection.
		return Vector3.Dot(shotSwipeDirection.normalized, newDirection.normalized);
	}

	public override void setAnimationParameter () {
        Vector3 hitBallAtPosition1 = hitBallAtPosition.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            hitBallAtPosition1 -= BattingManager.bm.actual.position;
            hitBallAtPosition1.x = -hitBallAtPosition1.x;
            hitBallAtPosition1 += BattingManager.bm.actual.position;
        }
		parameter= VectorMath.divideValues(hitBallAtPosition1 - highSweepAnimPerfectBatPosition.position,lowSweepAnimPerfectBatPosition.position - highSweepAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
    }

	public override void  hitball (Animator batsmanAnimator) {
        float timeToBallReachesFinalHitPosition = BallDeliverer.bd.timeToReachZ2fromZ1(BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition, BallInformationHolder.ballInfo.myTransform.position.z);
        // Example: a 0.4 s climax with 0.8 s of ball travel gives 0.5, so the speed is set to 0.7.
        animationSpeedRequiredToHit = timeRequiredToReachClimax / timeToBallReachesFinalHitPosition;
        if (animationSpeedRequiredToHit > 0.7f) {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else {
            batsmanAnimator.speed = 0.7f;
        }
        SetShotTrigger(batsmanAnimator, AnHash.hitSweep);
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction)
	{
		Vector3 newDirection = direction;
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
			newDirection.x = -newDirection.x;
		}
		return true;
	}

	public override void rehreshWontHitFinally() {
		// Gets where the delivery will be when it reaches the cube's z, so that its height there
		// can be compared with the bat's.
		Vector3 ballPosition = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
		Vector3 batPosition = cube.position - BattingManager.bm.actual.position;
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
			// The cube's offset from BattingManager.bm.actual is mirrored on x for left-handers
			// and then moved back to world space.
			batPosition.x = -batPosition.x;
		}
		batPosition = batPosition + BattingManager.bm.actual.position;
		// Only height decides the flag, within 0.2 either way using strict bounds. A ball at y 0.5
		// with the bat at 0.4 gives false, while a ball at 0.75 gives true.
		if (ballPosition.y - batPosition.y < 0.20f && ballPosition.y - batPosition.y > -0.20f) {
			wontHitFinally = false;
		}else{
			wontHitFinally = true;
		}
	}
}
