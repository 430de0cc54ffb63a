/*
 * Plays the reverse shot and decides from ball height whether it connects. Alongside the usual
 * cosine score, hit-point blend values and climax-timed speed, it overrides rehreshWontHitFinally.
 * wontHitFinally is cleared only when the ball's height at the cube's z is close to the cube's
 * height. Left-handers are mirrored in x.
 */
using UnityEngine;

public class ReverseShot : ShotBase {

	public float timeRequiredToReachClimax;
	public float deltaPositionFromFinalPosition;

	public Transform highReverseAnimPerfectBatPosition;
	public Transform lowReverseAnimPerfectBatPosition;

	public Transform hitBallAtPosition;

	Vector3 parameter;

	public Animator an;
	Vector3 finalPositionPercentage;
	Transform currentBallPosition;

	void Awake()
	{
		if (SwitchingCoroutine.instance.IsPreCompiling) {
			Precompilation();
		}
	}

	void Precompilation()
	{
		// Fetches the function pointer of each public instance method declared in this class so it
		// is compiled early; exceptions propagate.
		System.Type exeType = typeof (ReverseShot);
		System.Reflection.MethodInfo[] methodInfos = exeType.GetMethods (System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
		for (int i = 0; i < methodInfos.Length; i++) {
			methodInfos [i].MethodHandle.GetFunctionPointer ();
		}
	}

	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
		// The ShotBase version runs first and this class's override second, so the override's
		// height check is what wontHitFinally ends up holding.
		base.rehreshWontHitFinally();
		rehreshWontHitFinally();
		Vector3 rightDirection = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded) {
			rightDirection.x = -rightDirection.x;
		}
		return Vector3.Dot (shotSwipeDirection.normalized, rightDirection.normalized);
	}

	public override void setAnimationParameter()
	{
		Vector3 hitPosition = hitBallAtPosition.position;

		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded) {
			hitPosition = hitPosition - BattingManager.bm.actual.position;
			hitPosition.x = -hitPosition.x;
			hitPosition = hitPosition + BattingManager.bm.actual.position;
		}

		parameter = VectorMath.divideValues(hitPosition - highReverseAnimPerfectBatPosition.position, lowReverseAnimPerfectBatPosition.position -
			highReverseAnimPerfectBatPosition.position);

		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator) {
		float remainingTimeToHit = BallDeliverer.bd.timeToReachZ2fromZ1(BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition, BallInformationHolder.ballInfo.myTransform.position.z);
		// The climax time over the ball's remaining travel time, floored at 0.7 below.
		animationSpeedRequiredToHit = timeRequiredToReachClimax / remainingTimeToHit;
		if (animationSpeedRequiredToHit > 0.7f)
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		else
			batsmanAnimator.speed = 0.7f;

		SetShotTrigger(batsmanAnimator, AnHash.hitReverse);
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction) {
		Vector3 rightDirection = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded) {
			rightDirection.x = -rightDirection.x;
		}
		return true;
	}

    /// <summary>
    /// Clears wontHitFinally only when the ball's height from ballPositionAtZ at the cube's z is
    /// within 0.13 of the cube's height, bounds excluded. A ball at y 0.9 and a cube at 0.8 differ
    /// by 0.1, which clears it. A gap of exactly 0.13 sets it.
    /// </summary>
    public override void rehreshWontHitFinally() {
        Vector3 ballpos = BallDeliverer.bd.ballPositionAtZ(cube.position.z);
        // The cube position is mirrored about the batsman's x for a left-hander, using the same
        // subtract, negate and add-back steps as the hit point.
        Vector3 cubepos = cube.position - BattingManager.bm.actual.position;
        if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded) {
            cubepos.x = -cubepos.x;
        }
        cubepos = cubepos + BattingManager.bm.actual.position;
        if (ballpos.y - cubepos.y < 0.13f && ballpos.y - cubepos.y > -0.13f) {
            wontHitFinally = false;
        } else {
            wontHitFinally = true;
        }
    }
}
