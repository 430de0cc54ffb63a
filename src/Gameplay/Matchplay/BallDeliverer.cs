/*
 * Drives a bowled ball along a computed path instead of free physics. deliverBall takes a BallChar
 * from the AI or the user bowler. mathCalculation solves the launch angle that carries the ball
 * from its release point to its bounce point at the given speed. moveBall then steps the rigidbody
 * along ballPositionAtTime once per physics step. Before the bounce the path is a parabola with
 * gravity 10; after it, a second parabola heads in a spin-rotated direction. The z-to-time helpers
 * reuse vx2 and directionXZ, so mathCalculation must run on the current ballChar before any of
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallDeliverer : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points at whichever instance woke last.
	/// </summary>
	public static BallDeliverer bd;

	public BallChar ballChar;

	public Transform ball;
	public Transform StumpsPosition;
	public Transform finalBallPosition;

	public float timeInFlightSinceBowled;
	private float time;

	/// <summary>
	/// vx2 and vy2 are the horizontal and vertical launch speeds written by mathCalculation;
	/// directionXZ ends up as the unit horizontal direction from release to bounce.
	/// </summary>
	private float vx2, vy2;
	private float distXZtoBouncePos;
	public float bounceSettings = 0.5f;
	private Vector3 directionXZ;


	private void Awake()
	{
		bd = this;
		Precompilation();
	}

	private void Precompilation()
	{
		try
    	{
			System.Type type = typeof(BallDeliverer);
			System.Reflection.MethodInfo[] methodInfos = type.GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
        	for(int i=0;i<methodInfos.Length;i++)
        	{
				// Fetching each method's function pointer makes the runtime prepare every declared
				// method before its first call; any exception is swallowed.
				methodInfos[i].MethodHandle.GetFunctionPointer();
			}
      	}
    	catch (System.Exception)
    	{
    	}
	}

	void Start()
	{

	}

	public IEnumerator TestBowling()
	{
		while(true){
			yield return new WaitForSeconds(3.5f);
			beforeDeliverBall();
			// One frame passes between the reset and the delivery so the reset rigidbody state
			// applies first.
			yield return null;
			Vector3 releasePosition = transform.position + new Vector3(1f, 2f, 1f);

			deliverBall();
		}
	}

	public void deliverBall()
	{
		if(Match.mmd.currentInnings.isAIBowling ) {
        	ballChar = BowlingAI.bAI.getNextBall();
		}
		else {
			ballChar = BowlingUser.bUI.getNextBall();
		}
		Vector3 release = ballChar.bouncePosition;

		deliverBall2 (ballChar);

	}

	public void beforeDeliverBall()
	{
			BallInformationHolder.ballInfo.resetRigidBall();	
			BallInformationHolder.ballInfo.isBallTravellingFreely = false;
	}

	private void deliverBall2(BallChar ballChar)	
	{
		this.ballChar = ballChar;

		ball.position = ballChar.balledFrom;
		BallInformationHolder.ballInfo.ballchar = ballChar;

		mathCalculation();

		finalBallPosition.position = ballPositionAtZ (10f);

		StartCoroutine(moveBall());

		time = (ballChar.bouncePosition.z - ballChar.balledFrom.z) / ballChar.speed;
	}

	public void mathCalculation()
	{
		// Properties of bounce
		Vector3 balloriginxz = ballChar.balledFrom;
		balloriginxz.y = 0;
		Vector3 bouncePosXZ = ballChar.bouncePosition;
		bouncePosXZ.y = 0;
		double distOriginToBouncePoint = Vector3.Distance (balloriginxz, bouncePosXZ);

		Vector3 distOriginToBouncePointXYZ = ballChar.bouncePosition - ballChar.balledFrom;
		directionXZ = MyMath.setY (distOriginToBouncePointXYZ, 0f);

		double bouncePositionYComponent = distOriginToBouncePointXYZ.y;

		distOriginToBouncePoint = Vector3.Magnitude (directionXZ);

		// Despite its name, this value plays the part of gravity g in tanθ = (v² ± √(v⁴ − g(g·x² +
		// 2·y·v²)))/(g·x). Example: v=20, x=18, y=−2 gives √143600≈378.9, so the lower root is
		// atan(21.1/180)≈6.7°. If the ball is too slow to reach the point, the root is NaN.
		double launchHeight = 10d;


		// Speed axial V0
		double V0 = ballChar.speed;
		// SpeedSqr V0
		double V0_Square = V0 * V0;
		// Square root of the term
		double SquareRootTerm = System.Math.Sqrt(V0_Square * V0_Square - (launchHeight) *
			   (launchHeight * distOriginToBouncePoint * distOriginToBouncePoint + 2 * bouncePositionYComponent * V0_Square));

		// Possible two angles Theta1 and Theta2
		float angle1_Theta1 = (57.29578f) * (float)System.Math.Atan((V0_Square + SquareRootTerm) 
							/ (launchHeight * distOriginToBouncePoint));

		float angle2_Theta2 = (57.29578f) * (float)System.Math.Atan((V0_Square - 
							SquareRootTerm) / (launchHeight * distOriginToBouncePoint));

		// The flatter of the two trajectories is kept.
		float calc_theta = angle1_Theta1 < angle2_Theta2 ? angle1_Theta1: angle2_Theta2;
		// Vx v0x = v0 cosθ0
		vx2 = (float)V0 * Mathf.Cos(calc_theta * Mathf.Deg2Rad);

		// v0y = v0 sinθ0
		vy2 = (float) V0 * Mathf.Sin(calc_theta * Mathf.Deg2Rad);
		// Normalised only after its length has served as the horizontal distance.
		directionXZ = directionXZ.normalized;
	}

	public IEnumerator moveBall()
	{
		int i = 0;
		bool isBounced = false;
		ball.position = ballChar.balledFrom;
		while (true) {
			// Once the ball travels freely, physics owns it and this loop stops.
			if(BallInformationHolder.ballInfo.isBallTravellingFreely ) {
				break;
			}

			else {
				i++;

				if(FirstTimeLoadingMethods.isFirstTimeLoading && !SaveMode.instance.isUserPlayingSaveMode){
					break;
				}

				// Flight time counts fixed steps, so it is tied to the physics rate rather than to
				// frame time.
				timeInFlightSinceBowled = i * Time.fixedDeltaTime;

				BallInformationHolder.ballInfo.rigidBody.MovePosition(ballPositionAtTime(timeInFlightSinceBowled));

				if(!isBounced)
				{
					// The bounce is taken as the first step whose z passes the bounce z, so the
					// dust effect plays once.
					if (ball.position.z > ballChar.bouncePosition.z)
					{
						isBounced = true;
						
						BallDustParticle.instance.emitDustEffect ();
					}

				}
				yield return new WaitForFixedUpdate();

				if(ball.position.z > 50f) {
					break;
				}
			}

		}

		yield return null;
	}


	public Vector3 ballPositionAtTime(float t)
	{

		Vector3 pos;
		if(t < timeToReachBouncePos()) {
				pos = ballChar.balledFrom + vx2 * directionXZ * t;

			if(ballChar.balltype == BallType.SWING){
				// The sideways swing follows sin over 0 to π across release-to-bounce z, so it is
				// zero at both ends and peaks midway. It is scaled by spinSwingValue × 0.48 and
				// grows with bounce distance up to 17 units.
				pos.x += -Mathf.Sin(Mathf.Lerp(0, 180 * Mathf.Deg2Rad, 
								Mathf.InverseLerp(ballChar.balledFrom.z, ballChar.bouncePosition.z, pos.z)))  
								 * ballChar.spinSwingValue * 0.32f* 1.5f * Mathf.InverseLerp(
								 ballChar.balledFrom.z, ballChar.balledFrom.z + 17f, ballChar.bouncePosition.z);

			}
			// 5·t² is ½·g·t² with g=10.
			pos.y =  vy2*t - (5f* t*t) +  ballChar.balledFrom.y;
		} else {
			// (v0 sinθ - gt).(v0 cosθ)
			// v0 sinθ
			float vyReflected = -(vy2 - 10f * timeToReachBouncePos());
			float range = t - timeToReachBouncePos();
			pos = ballChar.bouncePosition + vx2 * spinnedDirection(directionXZ) * range;
			// Height restarts from zero at the bounce, scaled by the pitch's bounce factor.
			pos.y = vyReflected * range * Stadium.instance.pitchBounceFactor - 5f * range * range;
		}
		return pos;

	}

	public Vector3 spinnedDirection(Vector3 d)
	{
		// Turns the direction about the vertical by 6.4° per unit of spinSwingValue.
		return Quaternion.AngleAxis(20f * ballChar.spinSwingValue * 0.32f, Vector3.up) * d;
	}


	public Vector3 ballPositionAtZ(float z)
	{



		// Points at or before the bounce yield Vector3.zero.
		if(z > ballChar.bouncePosition.z)
		{
			float timeToReach = timeToReachZfromBouncePosition(z);

			if(FirstTimeLoadingMethods.isFirstTimeLoading && !SaveMode.instance.isUserPlayingSaveMode) {
				Vector3 dummyBallPos = new Vector3(0.1f, 0.2f, 0.3f);
				return dummyBallPos;
			}
			return ballPositionAtTime(timeToReach + timeToReachBouncePos());
		}
		else
			return Vector3.zero;
	}


	public float timeToReachBouncePos()
	{
		return timeToReachZfromBalledPosition(ballChar.bouncePosition.z);
	}


	public float timeToReachZfromBalledPosition(float z)
	{
		float t2 = 0f;
		if(z > ballChar.bouncePosition.z) {
			t2 = timeToReachZfromBouncePosition(z);
		}
		Vector3 d = ballChar.bouncePosition - ballChar.balledFrom;
		d.y = 0;
		// Scales the horizontal release-to-bounce vector so its z span matches the distance to
		// min(z, bounce z).
		d *= (Mathf.Min(z, ballChar.bouncePosition.z) - ballChar.balledFrom.z) / d.z;
		return (d.magnitude / vx2 ) + t2;
	}

	public float timeToReachZfromBouncePosition(float z)
	{
		// Uses the z speed of the spin-rotated post-bounce direction.
		return (z - ballChar.bouncePosition.z) / (spinnedDirection(directionXZ) * vx2).z;
	}

	public float timeToReachFinalPositionFromBouncePosition(float z)
	{
		return timeToReachZfromBouncePosition(finalBallPosition.position.z);
	}
	/*
		Time
	 */
	// Time = z2 - z1 = (timetoreachz2)MagnitudeSpeed - (timetoreachz1)MagnitudeSpeed
	public float timeToReachZ2fromZ1(float z2, float z1)
	{
		return timeToReachZfromBalledPosition(z2) - timeToReachZfromBalledPosition(z1);
	}

	public float timeToReachFinalPositionFromZ(float z)
	{
		return timeToReachZ2fromZ1(finalBallPosition.position.z, z);
	}
	/*
		Get new ball position as time progresses with hawkeye
	*/

	public void getHawkeyeBallPositionAtTime(float time)
	{
		ballPositionAtTime(time);
	}

	public void MakeHawkEyeCalculations(BallChar bc)
	{
		this.ballChar = bc;
		mathCalculation();
	}
}
