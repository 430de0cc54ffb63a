/*
 * Holds the ground's boundary geometry and decides when the ball has reached the boundary. Awake
 * caches the squared radius and the boundary centre on the XZ plane. isInBoundary reports a
 * boundary when a wall was just hit, when ropeCollisionCheck detects the rope, or when the ball is
 * outside the radius, below 3 units high and not in a fielder's hand. Each true result clears the
 * hit flags. PitchType and StadiumConditions carry named pitch factors.
 */
using UnityEngine;
using simulation;

public class Stadium : MonoBehaviour
{

	public static Stadium instance;
	public	float BoundaryRadius;
	public Transform boundaryCenterTransform;
	public Wall[] boundingWalls;
	public Wall[] boundaryRope;
	public	StadiumConditions conditions;

	private Vector2 rbPos;
	public bool justHitRope = false;
	public float sqrBoundaryRadius;
	public Vector2 boundaryCenter;

	void Awake ()
	{
		instance = this;

		// Storing the square lets boundary tests compare sqrMagnitude without a square root; a
		// radius of 70 gives 4900.
		sqrBoundaryRadius = BoundaryRadius * BoundaryRadius;

		// World z goes into y, so boundaryCenter is a point on the ground plane.
		boundaryCenter.x = boundaryCenterTransform.position.x;
		boundaryCenter.y = boundaryCenterTransform.position.z;
	}

	void Start ()
	{
		if (Match.mmd.gameMode.mode == Mode.TEST) {
			pitchBounceFactor = 0.7f;
		} else {
			pitchBounceFactor = 0.7f;
		}
	}

	public float pitchBounceFactor = 0.7f;
			

	public void resetWalls ()
		{
			for (int i = 0; i < boundingWalls.Length; i++) {
				boundingWalls [i].justHit = false;
			}
			justHitRope = false;
		}

		
		public bool isInBoundary (Transform t)
		{
		for (int i = 0; i < boundingWalls.Length; i++) {
			if (boundingWalls [i].justHit) {
					resetWalls ();
					return true;
				}
			}



		if (ropeCollisionCheck (t)) {
			resetWalls ();
			return true;
		}

			rbPos.x = t.position.x;
			rbPos.y = t.position.z;

			// Compares squared distance with squared radius; a ball 71 from the centre with radius
			// 70 gives 5041, which is more than 4900.
			if ((boundaryCenter - rbPos).sqrMagnitude > sqrBoundaryRadius && !BallInformationHolder.ballInfo.isBallInFielderHand) {
				if (t.position.y < 3f) {	
				
					resetWalls ();
					return true;
				}

			}
			return false;

		}

		/// <summary>
		/// The rope is a circle of radius 75 around the world origin, separate from BoundaryRadius
		/// and boundaryCenter. When MyMath.isBetween places 75 between the last and current
		/// horizontal distances, the height is interpolated at that crossing. Below 0.06, the ball
		/// rebounds at 0.17 of the reflected incoming speed and switches to free rigid-body motion.
		/// justHitRope stays set until resetWalls runs.
		/// </summary>
		public bool ropeCollisionCheck (Transform t)
		{

				BallInformationHolder ball = BallInformationHolder.ballInfo;
				rbPos.x = t.position.x;
				rbPos.y = t.position.z;
				Vector2 lastRbPos = MyMath.V3toV2xz (ball.lastPostionUpdate);
				float currentHeight = t.position.y;
				if (MyMath.isBetween (rbPos.magnitude, lastRbPos.magnitude, 75f, 0.03f)) {
					if (Mathf.Lerp (currentHeight, ball.lastPostionUpdate.y, MyMath.InverseLerpUnclamped (rbPos.magnitude, lastRbPos.magnitude, 75f)) < 0.06f) {	//this simple check might create a straight line but its a valid output
						justHitRope = true;

						Vector3 incomingVector = BallInformationHolder.ballInfo.speedCalculatedByUpdate;
						Vector3 outgoingVector = 0.17f * Vector3.Reflect (incomingVector, MyMath.setY (-incomingVector.normalized, 0.5f));
						BallInformationHolder.ballInfo.rigidBody.MovePosition (BallInformationHolder.ballInfo.myTransform.position + outgoingVector * Time.deltaTime * 0.5f);
						BallInformationHolder.ballInfo.moveUsingBallPath = false;
						BallInformationHolder.ballInfo.setAsFreeFlowingRigidBody ();
						BallInformationHolder.ballInfo.rigidBody.velocity = outgoingVector;
						BallInformationHolder.ballInfo.rigidBody.angularVelocity = Vector3.zero;
					}
				}
			return justHitRope;
	}

	/// <summary>
	/// Band test on squared distances: true only when y is under 0.1 and the squared distance lies
	/// between 12 below and 18 above the squared radius.
	/// </summary>
	bool isInRopeBounds (Vector2 point, float y)
	{
		if (y < 0.1f) {
			if ((boundaryCenter - point).sqrMagnitude > sqrBoundaryRadius - 12f) {
				if ((boundaryCenter - point).sqrMagnitude < sqrBoundaryRadius + 18f) {
					return true;
				}
			}
		}
		return false;
	}
}

public class StadiumConditions
{
	public PitchType pitchType;

	public StadiumConditions (PitchType pitchType)
	{
		this.pitchType = pitchType;
	}
}

public class PitchType
{
	public string name;
	public float spinFactor, swingFactor, bounceFactor;
	float ballSpeedFactor;

	public PitchType (string name, float spinFactor, float swingFactor, float bounceFactor, float ballSpeedFactor)
	{
		this.name = name;
		this.spinFactor = spinFactor;
		this.swingFactor = swingFactor;
		this.bounceFactor = bounceFactor;
		this.ballSpeedFactor = ballSpeedFactor;
	}

	/// <summary>
	/// All three presets set every factor to 1.
	/// </summary>
	public	static PitchType DUSTY = new PitchType ("DUSTY", 1, 1, 1, 1);
	public	static PitchType DRY = new PitchType ("DRY", 1, 1, 1, 1);
	public	static PitchType GREEN = new PitchType ("GREEN", 1, 1, 1, 1);
}
