using UnityEngine;

//where and when a fielder meets the ball (Player.interceptionPointInfo, set by FieldManager)
public class InterceptionPoint
{
	public Vector3 position;
	public Vector3 ballDirection;
	public float ballReachingTime;
	public float fielderReachingTime;
	public Vector3 fielderDirection;
	public Vector3 fielderStartPosition;

	public Vector3 positionX0Z {
		get { return MyMath.setY (position, 0f); }
	}

	public void setValues (Vector3 position, Vector3 ballDirection, float ballReachingTime, float fielderReachingTime, Vector3 fielderDirection, Vector3 fielderStartPosition)
	{
		this.position = position;
		this.ballDirection = ballDirection;
		this.ballReachingTime = ballReachingTime;
		this.fielderReachingTime = fielderReachingTime;
		this.fielderDirection = fielderDirection;
		this.fielderStartPosition = fielderStartPosition;
	}
}
