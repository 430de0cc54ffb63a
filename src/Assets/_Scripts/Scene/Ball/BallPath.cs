using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Trajectory{
	public Vector3 beginPos;
	public Vector3 endPosition;
	public float duration;
	public float beginVelocity;
	public float verticalVelocity;
	public Vector3 direction;
}//end

[System.Serializable]
public class Parabola : Trajectory{
	public Parabola(Vector3 beginPosition, Vector3 endPosition,
	                float duration, float beginVelocity, float verticalVelocity){
		this.beginPos = beginPosition;
		this.endPosition = endPosition;
		this.duration = duration;
		this.beginVelocity = beginVelocity;
		this.verticalVelocity = verticalVelocity;
		this.direction = MyMath.setY (endPosition - beginPos, 0).normalized;
	}
}//end

[System.Serializable]
public class Straight : Trajectory{
	public Straight(Vector3 beginPosition, Vector3 endPosition,
	                float duration,float beginVelocity){
		this.beginPos = beginPosition;
		this.endPosition = endPosition;
		this.duration = duration;
		this.beginVelocity = beginVelocity;
		this.direction = (endPosition - beginPos).normalized;
		this.verticalVelocity = 0;
	}
}//e

[System.Serializable]
public class BounceInfo{

	public int bounceNumber;
	public Vector3 bounceAt;
	public Vector3 nextBounceAt;
	public float duration;
	public float velocity;
	public float verticalVelocity;//only used for vertical rotation axis
	public Vector3 direction;

	public BounceInfo(int bounceNumber, Vector3 bounceAt, Vector3 nextBounceAt, float duration, float velocity, float verticalVelocity){
		this.bounceNumber = bounceNumber;
		this.bounceAt = bounceAt;
		this.nextBounceAt = nextBounceAt;
		this.duration = duration;
		this.velocity = velocity;
		this.verticalVelocity = verticalVelocity;

		this.direction = (nextBounceAt - bounceAt).normalized;
		Debug.Log ("bounceNumber"+bounceNumber);
	}


}


public class BallPath : MonoBehaviour {

	//per ball variables
	[Header("Per Ball Variables")]
	public Vector3 startPosition = new Vector3(0, 0, 0);
	public Vector3 targetPosition = new Vector3(50, 0, 0);
	public float velocity = 10;

	[Header("BallPath Constants")]
	public float g = 9.8f;
	/// <summary>
	/// Must equal 2/g: a rebound with vertical speed Vy stays airborne 2*Vy/g. For example, Vy 4.9
	/// gives 1 s. Update it if g changes.
	/// </summary>
	public float twoByg = (2 / 9.8f);
	public float verticalRestitution = 0.3f;
	public float horizontalRestitution = 0.7f;
	/// <summary>
	/// Must stay negative, since rolling time is -v/rollingDeceleration. Zero divides by zero. At
	/// -1, v = 7 rolls 7 s and 24.5 m.
	/// </summary>
	public float rollingDeceleration = -1;//if code fails we can decrease this value to -0.5f
	public int allowedBounces = 3;
	public float lowestAllowedVerticalVelocity = 1;

	[Header("Derived")]
	public float totalDuration;
	public int bouncesInGround = 0;

	[Header("Generated")]
	[SerializeField]
	public List<Parabola> parabolas;
	public Straight straight;
	public BounceInfo bi;

	//local variables
	private float t = 0f;

	[Header("Add For Testing")]
	public Transform balll;

	// Use this for initialization
	public void Start () {
		if (Match.mmd.gameMode.mode == Mode.TEST) {
			verticalRestitution = 0.28f;
		}

	}

	/// <summary>
	/// Rebuilds the whole path from startPosition, targetPosition and velocity. getBallPositionAtT
	/// returns a zero vector until this has produced the rolling segment.
	/// </summary>
	public void GeneratePath(){
		parabolas = new List<Parabola>();
		straight = null;

		//generate first parabola and first bounce info
		BounceInfo lastBounceInfo = makeFirstSegment();
		bi = lastBounceInfo;

		//start generating other parabolas and other bounce info till we get stop at the end
		while(lastBounceInfo != null){
			lastBounceInfo = makeNextSegment(lastBounceInfo);
		}
	}

	public BounceInfo makeFirstSegment(){
		//get parabola
		float duration = MyMath.DistanceXZ(targetPosition, startPosition) / velocity;
		// Chooses Vy so height goes from start to target in exactly duration: y1 = y0 + Vy*t -
		// g*t²/2. For example, 20 m at 10 gives 2 s, and on flat ground Vy = 9.8.
		float verticalVelocity = (targetPosition.y - startPosition.y)/duration + 0.5f * g * duration;
		Parabola p = new Parabola (startPosition, targetPosition, duration, velocity, verticalVelocity);
		parabolas.Add (p);
        //get bounceInfo1 which is help in making parabola2 & bounceInfo2 and so on...
        float b = verticalVelocity - g * duration;

        totalDuration = duration;

        // Squared distance from the world origin against the squared boundary radius. It counts
        // only landings inside the boundary.
        bouncesInGround = targetPosition.sqrMagnitude < Stadium.instance.sqrBoundaryRadius ? 1 : 0;

        // Vertical speed at landing is damped by verticalRestitution and flipped upward, while
        // horizontal speed is cut by horizontalRestitution. With -9.8 landing speed the rebound is
        // 2.94, giving 0.6 s of flight. Speed 10 becomes 7, so the next bounce lands 4.2 m further
        // on.
        float newVerticalVelocity = Mathf.Abs(b * verticalRestitution);
		float newVelocity = velocity * horizontalRestitution;
		float newDuration = newVerticalVelocity * twoByg;
		// Only horizontal displacement is added, so every bounce point keeps the target's height.
		Vector3 newBeginPosition = newDuration * newVelocity * p.direction + targetPosition;
		return new BounceInfo (1, targetPosition, newBeginPosition, newDuration, newVelocity, newVerticalVelocity);
	}

    


	public BounceInfo makeNextSegment(BounceInfo lastBounceInfo){
		// Stops bouncing when the rebound is too weak or the bounce limit is reached, then rolls.
		if (lastBounceInfo.verticalVelocity > lowestAllowedVerticalVelocity && lastBounceInfo.bounceNumber < allowedBounces) {
			//decide bounce info to compute
			//start computing parabola
			float duration = MyMath.DistanceXZ(lastBounceInfo.nextBounceAt, lastBounceInfo.bounceAt) / lastBounceInfo.velocity;
			float verticalVelocity = (lastBounceInfo.nextBounceAt.y - lastBounceInfo.bounceAt.y)/duration + 0.5f * g * duration;
			Parabola p = new Parabola (lastBounceInfo.bounceAt, lastBounceInfo.nextBounceAt, duration, lastBounceInfo.velocity, verticalVelocity);
			parabolas.Add (p);
			totalDuration += duration;
			bouncesInGround += (lastBounceInfo.nextBounceAt.sqrMagnitude < Stadium.instance.sqrBoundaryRadius) ? 1 : 0;

            float b = verticalVelocity - g * duration;
			//compute BounceInfo
			float newVerticalVelocity = Mathf.Abs(b * verticalRestitution);
			float newVelocity = lastBounceInfo.velocity * horizontalRestitution;
			float newDuration = newVerticalVelocity * twoByg;
			Vector3 newBeginPosition = newDuration * newVelocity * p.direction + lastBounceInfo.nextBounceAt;
			// The pre-increment also writes to lastBounceInfo, so bi's bounceNumber changes after
			// generation.
			return new BounceInfo (++lastBounceInfo.bounceNumber, lastBounceInfo.nextBounceAt, newBeginPosition, newDuration, newVelocity, newVerticalVelocity);
		} else {//straight
			float rollingTimeTaken = -lastBounceInfo.velocity / rollingDeceleration;
			// Rolls until speed reaches zero, covering v²/(2*|rollingDeceleration|).
			Vector3 endPosition = (lastBounceInfo.velocity * rollingTimeTaken + 0.5f * rollingDeceleration * rollingTimeTaken * rollingTimeTaken) * (lastBounceInfo.direction) + lastBounceInfo.bounceAt;
			this.straight = new Straight (lastBounceInfo.bounceAt, endPosition, rollingTimeTaken, lastBounceInfo.velocity);
			totalDuration += rollingTimeTaken;
			return null;
		}
	}//end

	public Vector3 getBallPositionAtT(float t){

		if (parabolas == null || straight == null) {
			return new Vector3();
		}
		// After the full path the ball rests at the roll's end.
		if (t > totalDuration) {
			return straight.endPosition;
		}
		int parabolasCount;
		// Subtracts each parabola's duration so t becomes local to the segment it falls in.
		for (parabolasCount = 0; parabolasCount < parabolas.Count; parabolasCount++) {
			if (t > parabolas [parabolasCount].duration) {
				t -= parabolas [parabolasCount].duration;
			} else {
				break;
			}
		}
		if (parabolasCount < parabolas.Count) {
			return getBallPositionAtTInParabola (parabolas [parabolasCount], t);
		} else {
			return getBallPositionAtTInStraight (straight, t);
		}
	}

	//generateds only x and y on parabola
	public Vector3 getBallPositionAtTInParabola(Parabola p, float t){
		float height = getBallHeightAtTInParabola (p, t);
        // Horizontal speed is constant within a parabola. Only height uses gravity.
        Vector3 position = p.beginPos + p.direction * t * p.beginVelocity;
		position.y = height;
		return position;
	}

	public float getBallHeightAtTInParabola(Parabola p, float t){
		//h(t) = h0 + Vy * t - 0.5f * g * t^2
		float height = p.beginPos.y + p.verticalVelocity * t - 0.5f * g * t * t;
		return height;
	}

	//generateds only x and z on straight line
	public Vector3 getBallPositionAtTInStraight(Straight p, float t){
		Vector3 position =
			p.beginPos + ((p.beginVelocity * t) + 0.5f * rollingDeceleration * (t * t))* (p.direction);

		return position;
	}

	//it only works for interation inside
	public float getBallTimeToReach(float distance){
		//go through each parabola
		float totalDistance = 0f;
		float totalTime = 0f;
		float tempDistance;
		for (int i = 0; i < parabolas.Count; i++) {
			// Distances are summed along the bounce path horizontally, not as straight-line
			// distance from the start.
			tempDistance = parabolas [i].duration * parabolas [i].beginVelocity;
			totalDistance += tempDistance;
			if (totalDistance > distance) {
				totalDistance -= tempDistance;
				totalTime += (distance - totalDistance) / parabolas [i].beginVelocity;
				return totalTime;
			} else {
				totalTime += parabolas [i].duration;
			}
		}//jump to straight

		//Jump to straight
		float remainingDistance = distance - totalDistance;
		QuadraticSolution quadraticSolution = MyMath.SolveQuadratic(0.5f * rollingDeceleration, straight.beginVelocity, -remainingDistance);
		float straightTime;
		if (quadraticSolution.TryGetRealPositiveRoot (out straightTime)) {
			totalTime += straightTime;
			return totalTime;
		} else {
			// Returned when the ball stops rolling before covering the distance.
			return float.MaxValue;
		}
	}//end

	//as UAS Agent is near and faces towards the ball path end so ball height near renderPosition is used
	//time obtained is useless
	public float timeForBallToReachCatchHeight(float height){
		Parabola p = parabolas [0];
		//incrementable by 0.05f
		float timeEqualsPFD = p.duration / 2;
		// Steps back from landing toward half the flight time in 0.05 s steps. It returns the
		// latest time the ball is above height, or NaN if it never is.
		for (float t = p.duration; t > timeEqualsPFD; t -= 0.05f) {
			float ballHeight = getBallHeightAtTInParabola (p, t);
			if (ballHeight > height) {
				return t;
			}
		}
		//should not happen as parabolas are rejected if they are below
		return float.NaN;
	}//end

	//v = delta d/ delta t, assuming ball does not have vertical velocity then we can do it in 2d
	public float getVelocityInX0ZAtT(float t){
		// Forward difference over 0.1 s of the horizontal position only.
		var p1 = MyMath.setY (getBallPositionAtT (t + 0.1f), 0);
		var p2 = MyMath.setY (getBallPositionAtT (t), 0);
		return (p2 - p1).magnitude / 0.1f;
	}

}//end
