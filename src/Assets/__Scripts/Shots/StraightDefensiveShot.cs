/*
 * Scores, positions and times a straight defensive shot for the current batsman. Besides the swipe
 * alignment, the score is boosted when the ball, at the z of the cube, passes close to it and low.
 * The override of rehreshWontHitFinally sets wontHitFinally from the ball's bounce z. The other
 * steps follow the common pattern: blend values from a mirrored hit point, a speed-matched swing
 * and the hitStraightDefensive trigger.
 */
using UnityEngine;

public class StraightDefensiveShot : ShotBase {
    public float timeRequiredToReachShotClimax;
    public float deltaPositionFromFinalPosition;
    public Transform onStraightDefensiveAnimPerfectBatPosition;
    public Transform offStraightDefensiveAnimPerfectBatPosition;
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
        System.Type sb = typeof(StraightDefensiveShot);
        var methodInfos = sb.GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);

        foreach (var method in methodInfos) {
            // Compiles the public instance methods declared in this class before they are first
            // called.
            method.MethodHandle.GetFunctionPointer();
        }
    }

	public override float  canHitBallScore (BallChar bc, Vector3 direction) {
		rehreshWontHitFinally();
		Vector3 newDirection = direction;
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
			newDirection.x = -newDirection.x;
		}
		// This is the plain alignment score from -1 to 1, taken after the left-hander flip of x.
		float hitBallScore = Vector3.Dot(shotSwipeDirection.normalized, newDirection.normalized);
		Vector3 actualBallZGivenPosition = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
		// The boost needs the ball within 0.15 of the cube on x, using strict bounds, and below y
		// 0.5. With a score of 0.8, a ball 0.1 off at y 0.3 returns 1.76, while one 0.2 off
		// returns 0.8. A negative score is made more negative.
		if ((actualBallZGivenPosition.x - cube.position.x < 0.15f) && (actualBallZGivenPosition.x - cube.position.x > -0.15f) && (actualBallZGivenPosition.y < 0.50f)) {
			return hitBallScore*2.2f;
		}
		return hitBallScore;
	}

	public override void setAnimationParameter () {
        Vector3 hitBallAtPosition1 = hitBallAtPosition.position;
        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == false) {
            hitBallAtPosition1 -= BattingManager.bm.actual.position;
            hitBallAtPosition1.x = -hitBallAtPosition1.x;
            hitBallAtPosition1 += BattingManager.bm.actual.position;
        }
		// Here the blend span runs from the on pose position to the off pose position.
		parameter = VectorMath.divideValues(hitBallAtPosition1 - onStraightDefensiveAnimPerfectBatPosition.position, offStraightDefensiveAnimPerfectBatPosition.position - onStraightDefensiveAnimPerfectBatPosition.position);
        an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
    }

	public override void  hitball (Animator batsmanAnimator) {
        float timeToBallReachesFinalHitPosition = BallDeliverer.bd.timeToReachZ2fromZ1(BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition, BallInformationHolder.ballInfo.myTransform.position.z);
        // Example: a 0.35 s climax with 0.5 s of travel gives 0.7, which is not above 0.7, so the
        // floor value 0.7 is set.
        animationSpeedRequiredToHit = timeRequiredToReachShotClimax / timeToBallReachesFinalHitPosition;
        if (animationSpeedRequiredToHit > 0.7f) {
            batsmanAnimator.speed = animationSpeedRequiredToHit;
        }
        else {
            batsmanAnimator.speed = 0.7f;
        }
        SetShotTrigger(batsmanAnimator, AnHash.hitStraightDefensive);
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
		// A bounce at z 6.0 sets wontHitFinally to false, while a bounce at 5.0 sets it to true;
		// exactly 5.85 counts as false.
		if (BallInformationHolder.ballInfo.ballchar.bouncePosition.z >= 5.85f) {
			wontHitFinally = false;
		}else{
			wontHitFinally = true;
		}
	}
}
