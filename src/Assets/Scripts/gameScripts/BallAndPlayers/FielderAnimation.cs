//a way of fielding the ball and the times it needs: the ball's time to the point, the fielder's, and the gap between them
public class FielderAnimation
{
	public FieldingAnimationType fieldingType;
	public float minBallTimeRequired;
	public float minFielderTimeRequired;
	public float minDiffrenceInBallFielderReachTime;
	public bool isAnimationPossible;

	public FielderAnimation (FieldingAnimationType fieldingType, float minBallTimeRequired, float minFielderTimeRequired, float minDiffrenceInBallFielderReachTime)
	{
		this.fieldingType = fieldingType;
		this.minBallTimeRequired = minBallTimeRequired;
		this.minFielderTimeRequired = minFielderTimeRequired;
		this.minDiffrenceInBallFielderReachTime = minDiffrenceInBallFielderReachTime;
	}

	//the fielder fields the ball this way at his interception point
	public void Execute (Player p, float speed)
	{
		p.isReachEarlyNormalPick = fieldingType == FieldingAnimationType.NORMAL_REACH_EARLY_PICK;
		p.isRunningPick = fieldingType == FieldingAnimationType.RUNNING_PICK;
		p.isSlidingToGetBall = fieldingType == FieldingAnimationType.SLIDE_PICK;
		p.isDivingToGetBall = fieldingType == FieldingAnimationType.DIVE;
		p.chaseBall (speed, fieldingType);
	}
}
