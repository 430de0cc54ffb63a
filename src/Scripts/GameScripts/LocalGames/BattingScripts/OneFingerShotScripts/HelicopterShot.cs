/*
 * Drives the helicopter shot. A swipe is scored by its cosine with this shot's direction, and a
 * hit point is mapped to blend values between high and low reference bat positions. The animator
 * speed is timed to the ball's approach before this shot's own trigger fires. Left-handers are
 * mirrored in x.
 */
using UnityEngine;

public class HelicopterShot : ShotBase {

	public float timeRequiredToReachClimax;
	public float deltaPositionFromFinalPosition;

	public Transform highHelicopterAnimPerfectBatPosition;
	public Transform lowHelicopterAnimPerfectBatPosition;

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
		// Compiles each public instance method declared in this class up front by fetching its
		// function pointer; any exception is swallowed, so Awake still completes.
		try {
			System.Type exeType = typeof (HelicopterShot);
			System.Reflection.MethodInfo[] methodInfos = exeType.GetMethods (System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
			for (int i = 0; i < methodInfos.Length; i++) {
				methodInfos [i].MethodHandle.GetFunctionPointer ();
			}
		} catch (System.Exception) {

		}
	}

	public override float canHitBallScore(BallChar bc, Vector3 direction)
	{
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

		// Mirrors the hit point across the batsman's x: make it relative to
		// BattingManager.bm.actual, negate x, then add the offset back; with batsman x 2, a hit at
		// x 2.5 becomes 1.5.
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded) {
			hitPosition = hitPosition - BattingManager.bm.actual.position;
			hitPosition.x = -hitPosition.x;
			hitPosition = hitPosition + BattingManager.bm.actual.position;
		}

		parameter = VectorMath.divideValues(hitPosition - highHelicopterAnimPerfectBatPosition.position, lowHelicopterAnimPerfectBatPosition.position -
			highHelicopterAnimPerfectBatPosition.position);

		// The animator is read again from the current batsman on every call, so whatever was
		// assigned to the public field an is overwritten.
		an = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		an.SetFloat(AnHash.xPosition, parameter.x);
		an.SetFloat(AnHash.yPosition, parameter.y);
	}

	public override void hitball(Animator batsmanAnimator) {
		// Ball travel time between its current z and the final z pulled back by
		// deltaPositionFromFinalPosition; the unclamped speed ratio is kept in
		// animationSpeedRequiredToHit.
		float remainingTimeToHit = BallDeliverer.bd.timeToReachZ2fromZ1(BallDeliverer.bd.finalBallPosition.position.z - deltaPositionFromFinalPosition, BallInformationHolder.ballInfo.myTransform.position.z);
		animationSpeedRequiredToHit = timeRequiredToReachClimax / remainingTimeToHit;
		if (animationSpeedRequiredToHit > 0.7f)
			batsmanAnimator.speed = animationSpeedRequiredToHit;
		else
			batsmanAnimator.speed = 0.7f;

		SetShotTrigger(batsmanAnimator, AnHash.hitHelicopter);
	}

	public override bool canBeUsedToHitInDirection(Vector3 direction) {
		Vector3 rightDirection = direction;
		if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded) {
			rightDirection.x = -rightDirection.x;
		}
		return true;
	}
}
