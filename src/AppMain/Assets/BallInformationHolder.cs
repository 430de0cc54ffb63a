/*
 * Keeps one live ball reachable through a static reference and drives it each frame from Update.
 * After a swipe, once the ball passes the chosen shot's cube and is still short of the batting
 * wicket, the hit step builds a launch velocity from swipe timing, difficulty curves, batsman
 * power and shot limits. It then hands that velocity to the BallPath, which positions the ball by
 * time since the hit. During a delivery, a short raycast along the ball's movement detects contact
 * with the batsman's body and can start an LBW decision that ends in the umpire state. Throws move
 * the ball along a sine-eased arc under a temporary parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallInformationHolder : MonoBehaviour
{
	[Header("Constants")]
	public const float ballRadius = 0.03f;

	/// <summary>
	/// Set in Awake. A newly woken instance destroys the previous holder's GameObject, so only the
	/// latest ball stays reachable here.
	/// </summary>
	public static BallInformationHolder ballInfo;

	/// <summary>
	/// When true the hit path moves the ball itself; when false it moves testingGO instead.
	/// </summary>
	public bool animateBallorTestingObj = true;

	public Transform tempBallParentForTween;

	/// <summary>
	/// Refreshed on every FixedUpdate2 pass, which runs once per rendered frame from Update.
	/// </summary>
	public Vector3 lastPositionFixedUpdate;

	/// <summary>
	/// Per-second velocity from the position change since the last LateUpdate; handleBallHitPlayer
	/// uses it as the ball's incoming velocity.
	/// </summary>
	public Vector3 speedCalculatedByUpdate;

	/// <summary>
	/// Written in LateUpdate, so during Update it still holds the previous frame's position.
	/// actualSpeed, speedCalculatedByUpdate and the delivery raycast all measure against it.
	/// </summary>
	public Vector3 lastPostionUpdate;

	private TrailRenderer t;

	public BallChar ballchar;

	public Transform myTransform;

	public Vector3 direction;

	private AudioSource aso;

	public bool isBallInFielderHand;

	public Player fielderWhoHasBallInHand;

	public Rigidbody rigidBody;

	/// <summary>
	/// Its z is the swipe timing measure: it is compared with idealZ for hit force and checked
	/// against the allowed swipe window.
	/// </summary>
	public Vector3 ballPositionWhenSwiped;

	/// <summary>
	/// Reused every frame by the delivery raycast in Update; its origin and direction persist
	/// between frames.
	/// </summary>
	private Ray ray = default(Ray);

	private RaycastHit rInfoExpol = default(RaycastHit);

	private RaycastHit rInfoInter = default(RaycastHit);

	private Vector3 point;

	private Ray ray2;

	private float distanceFromLine;

	private Vector3 pointOnCenterLine = Vector3.zero;

	private Vector3 extraPoint;

	private Vector3 extraNormal;

	private Vector3 extraDir;

	public Transform testingGO;

	public Vector3 ForceVelocityChange;

	public float forceMagnitude;

	/// <summary>
	/// Swipe z that counts as perfect timing. With maxDeviationFromIdeal 5.2, a swipe at z 0.4
	/// gives a deviation ratio of |3 - 0.4| / 5.2 = 0.5.
	/// </summary>
	private float idealZ = 3f;

	private float maxDeviationFromIdeal = 5.2f;

	/// <summary>
	/// Scales a timing curve's output into a launch force before batsman power and shot limits are
	/// applied.
	/// </summary>
	private float maxForceToHit = 50f;

	public float breakSegments = 10f;

	/// <summary>
	/// Timing curves map the deviation ratio to a force factor; match difficulty picks one, and AI
	/// batting always uses the easy curve.
	/// </summary>
	public AnimationCurve hitTimingEASY;

	public AnimationCurve hitTimingMEDIUM;

	public AnimationCurve hitTimingHARD;

	private AnimationCurve currentCurve;

	[Header("Ball Texture")]
	public MeshRenderer ballRenderer;

	public Texture normalMatchBallTexture;

	public Texture testMatchBallTexture;

	/// <summary>
	/// Generates the post-hit trajectory; the hit step fills its start, target and horizontal
	/// velocity before calling GeneratePath.
	/// </summary>
	[Header("BallPath")]
	public BallPath ballPath;

	/// <summary>
	/// Advanced by the frame delta while the innings is in ballHitTravelling_5 and reset to zero at
	/// each hit; the path is sampled at this time.
	/// </summary>
	public float timeInFlightSinceHit;

	public bool moveUsingBallPath;

	public bool isBallTravellingFreely;

	public Vector3 batBeginPos;

	public Vector3 batEndPos;

	public Quaternion batBeginRotation;

	public Quaternion batEndRotation;

	public Vector3 ballBeginPos;

	public Vector3 ballEndPos;

	private Vector3 T1;

	private Vector3 T2;

	/// <summary>
	/// Stays at 5 until a boundary is detected. It is then set to 1.5 and counts down to the umpire
	/// state. Boundary detection requires a value above 4.5, so each hit scores its boundary once.
	/// </summary>
	private float countDownTimer = 5f;

	private Rigidbody rb;

	private Vector3 ballVelocity;

	private Vector3 newBallVelocityAfterHit;

	private Vector3 tempVelocity;

	/// <summary>
	/// Fixed reflection normal pointing back toward negative z.
	/// </summary>
	private Vector3 normalToThePlaneOfReflection = -Vector3.forward;

	private Vector3 ballAlongVithAxis;

	public float waitInSeconds;

	public bool isAppealRequire;

	public bool isBallHitOnBatsmanBody;

	public bool isOutByLBW;

	private bool isBallHitOnStump;

	private bool isBallBounceInPitchLine;

	/// <summary>
	/// Gates the body-contact check in Update. It is cleared once a valid swipe happens with the
	/// ball still in front of the batting wicket.
	/// </summary>
	public bool allowedLbw;

	/// <summary>
	/// Both curves take the straight-line throw distance: this one gives the flight duration, the
	/// next gives the arc height.
	/// </summary>
	public AnimationCurve timeReqVsDistanceOfThrow;

	public AnimationCurve heightVsDistanceOfThrow;

	private void Awake()
	{
		myTransform = base.transform;
		t = GetComponent<TrailRenderer>();
		lastPositionFixedUpdate = myTransform.position;
		lastPostionUpdate = myTransform.position;
		// Replaces any earlier holder so the static reference always points at this instance.
		if (ballInfo != null)
		{
			UnityEngine.Object.Destroy(ballInfo.gameObject);
		}
		ballInfo = this;
		rigidBody = GetComponent<Rigidbody>();
		// The AudioSource is added at runtime, so the ball prefab does not need one.
		aso = base.gameObject.AddComponent<AudioSource>();
		aso.SetCustomCurve(AudioSourceCurveType.Spread, hitTimingEASY);
		aso.SetCustomCurve(AudioSourceCurveType.ReverbZoneMix, hitTimingMEDIUM);
		aso.SetCustomCurve(AudioSourceCurveType.SpatialBlend, hitTimingHARD);
	}

	private void Start()
	{
		// Runs the move routine with zero time and height, using Unity coroutines or MEC by the
		// switch. While GameManager's runOnlyOnce_move is still false, the routine only sets that
		// flag and ends.
		if (!SwitchingCoroutine.instance.Switch_To_MEC)
		{
			StartCoroutine(move(0f, 0f, Vector3.zero));
		}
		else
		{
			MovementEffects.Timing.RunCoroutine(this._move(0f, 0f, Vector3.zero).CancelWith(base.gameObject));
		}
		// Test mode gets its own ball texture; every other mode uses the normal one.
		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			ballRenderer.material.mainTexture = testMatchBallTexture;
		}
		else
		{
			ballRenderer.material.mainTexture = normalMatchBallTexture;
		}
	}

	/// <summary>
	/// Units per second from the distance since LateUpdate's stored position. When time is paused
	/// the frame delta is zero, so it returns 1e7 instead of dividing.
	/// </summary>
	public float actualSpeed
	{
		get
		{
			if (Time.timeScale != 0f)
			{
				return Vector3.Distance(myTransform.position, lastPostionUpdate) / Time.deltaTime;
			}
			return 1.0E+07f;
		}
	}

	/// <summary>
	/// Counts ground bounces only while the hit ball is travelling and before it has been marked as
	/// reaching the boundary.
	/// </summary>
	private void OnCollisionEnter(Collision c)
	{
		if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5" && c.gameObject.tag == "ground" && !ballchar.reachedBoundary)
		{
			ballchar.hasBounced = true;
			ballchar.numberOfTimesBounced++;
		}
	}

	/// <summary>
	/// LateUpdate runs after every Update, so this stored position becomes the previous-frame
	/// reference for the next Update.
	/// </summary>
	private void LateUpdate()
	{
		lastPostionUpdate = myTransform.position;
	}

	public bool checkIfWicketWillHitOnCurrentPath()
	{
		return false;
	}

	/// <summary>
	/// Freezes the body under script control: kinematic, no gravity, no velocity or spin, so the
	/// physics step won't move a ball that the path positions.
	/// </summary>
	public void resetRigidBall()
	{
		rigidBody.isKinematic = true;
		rigidBody.useGravity = false;
		rigidBody.velocity = Vector3.zero;
		rigidBody.angularVelocity = Vector3.zero;
		rigidBody.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Hands the ball back to physics with gravity, keeping whatever velocity was already set.
	/// </summary>
	public void setAsFreeFlowingRigidBody()
	{
		rigidBody.isKinematic = false;
		rigidBody.useGravity = true;
	}

	/// <summary>
	/// Called from Update rather than by the physics loop, so Time.deltaTime here is the frame
	/// delta. It advances path-driven flight, then, while a scored shot is pending, decides whether
	/// the bat meets the ball and computes the launch.
	/// </summary>
	private void FixedUpdate2()
	{
		// Nothing runs outside a live match or during a replay.
		if (!(GameManager.gm.currentState == "MatchRunning1") || RecordManager.Instance.isPlaying)
		{
			return;
		}
		if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5")
		{
			timeInFlightSinceHit += Time.deltaTime;
			if (moveUsingBallPath)
			{
				if (animateBallorTestingObj)
				{
					myTransform.position = ballPath.getBallPositionAtT(timeInFlightSinceHit);
				}
				else
				{
					testingGO.position = ballPath.getBallPositionAtT(timeInFlightSinceHit);
				}
			}
		}
		lastPositionFixedUpdate = ballInfo.myTransform.position;
		// A positive max shot score means a shot is pending. The hit sets it to -5, so this block
		// launches the ball at most once per chosen shot.
		if (!(ShotSelector.ss.maxShotScore > 0f))
		{
			return;
		}
		Vector3 position = myTransform.position;
		if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.isAIBatting && BowlingUser.bUI.hasPressedSpecialShot)
		{
			return;
		}
		// A valid swipe made before the ball reaches the wicket rules out LBW, even if the ball
		// has not reached the shot cube yet.
		if (!ShotSelector.ss.maxScoreShot.wontHitFinally && base.transform.position.z < StdPositions.s.battingWicket.position.z && isBallSwipedInAllowedRange())
		{
			allowedLbw = false;
		}
		// A hit needs the ball past the cube's z, short of the wicket's z, a shot that can
		// connect, and a swipe inside the allowed window.
		if (!(myTransform.position.z > ShotSelector.ss.maxScoreShot.cube.position.z) || ShotSelector.ss.maxScoreShot.wontHitFinally || !(myTransform.position.z < StdPositions.s.battingWicket.position.z) || !isBallSwipedInAllowedRange())
		{
			return;
		}
		Debug.Log("HitAt set at time : " + Time.realtimeSinceStartup, this);
		SfxPlayer.sp.playSound(SfxClips.sp.BatHit);
		resetRigidBall();
		rigidBody.velocity = Vector3.zero;
		rigidBody.angularVelocity = Vector3.zero;
		rigidBody.rotation = Quaternion.identity;
		// Deviation ratio: 0 is perfect timing. For example, a swipe at z 5.6 gives 2.6 / 5.2 =
		// 0.5.
		float num = Mathf.Abs(idealZ - ballInfo.ballPositionWhenSwiped.z) / maxDeviationFromIdeal;
		// Human batting outside the tutorial scales timing by a config boost chosen by the
		// first-match preference: 0, 1 or any other value.
		if (!Match.mmd.currentInnings.isAIBatting && !TutorialManager.IsFTUEActive)
		{
			if (PlayerPrefs.GetInt("keepItEasyForFirstMatch", 0) == 0)
			{
				num *= MlAppConfig.config.NoWin_TIMINGBOOST;
			}
			else if (PlayerPrefs.GetInt("keepItEasyForFirstMatch", 0) == 1)
			{
				num *= MlAppConfig.config.OneWin_TIMINGBOOST;
			}
			else
			{
				num *= MlAppConfig.config.Normal_TIMINGBOOST;
			}
		}
		float num2;
		// Normal controls use the difficulty curve, AI batting uses the easy curve, and
		// power-meter controls let PowerMeter evaluate the ratio.
		if (Prefences.p.hasNormalBattingControls())
		{
			currentCurve = ((Match.mmd.difficulty == "EASY") ? hitTimingEASY : ((Match.mmd.difficulty == "MEDIUM") ? hitTimingMEDIUM : hitTimingHARD));
			if (Match.mmd.currentInnings.isAIBatting)
			{
				currentCurve = hitTimingEASY;
			}
			num2 = currentCurve.Evaluate(num);
		}
		else if (Match.mmd.currentInnings.isAIBatting)
		{
			currentCurve = hitTimingEASY;
			num2 = currentCurve.Evaluate(num);
		}
		else
		{
			num2 = PowerMeter.pm.Evaluate(num, Match.mmd.difficulty);
		}
		// For example, a factor of 0.8 with batsman power 1 gives 0.8 * 50 * 1 = 40 before the
		// shot and boost scaling.
		forceMagnitude = num2 * maxForceToHit * Match.mmd.currentInnings.battingTeam.currentBatsman.power;
		if (Match.mmd.currentInnings.isAIBatting)
		{
			// AI batting ignores timing and samples the medium curve at a random ratio between
			// 0.05 and 0.6, with an extra 1.3 factor.
			forceMagnitude = hitTimingMEDIUM.Evaluate(UnityEngine.Random.Range(0.05f, 0.6f)) * maxForceToHit * 1.3f * Match.mmd.currentInnings.battingTeam.currentBatsman.power;
		}
		forceMagnitude *= ShotSelector.ss.maxScoreShot.maxForce;
		if (!Match.mmd.currentInnings.isAIBatting && !TutorialManager.IsFTUEActive)
		{
			if (PlayerPrefs.GetInt("keepItEasyForFirstMatch", 0) == 0)
			{
				forceMagnitude *= MlAppConfig.config.NoWin_POWER_BOOST;
			}
			else if (PlayerPrefs.GetInt("keepItEasyForFirstMatch", 0) == 1)
			{
				forceMagnitude *= MlAppConfig.config.OneWin_POWER_BOOST;
			}
			else
			{
				forceMagnitude *= MlAppConfig.config.Normal_POWER_BOOST;
			}
		}
		// The 2D swipe maps onto the ground plane. y is then set to the tangent of the elevation,
		// so 45 degrees gives y 1 and the direction (x, 1, z) has length about 1.41 before the
		// force multiplies it.
		Vector3 vector = new Vector3(ShotSelector.ss.playerSwipeDirection.x, 0f, ShotSelector.ss.playerSwipeDirection.y).normalized;
		if (Match.mmd.currentInnings.isAIBatting)
		{
			vector.y = Mathf.Tan(UnityEngine.Random.Range(ShotSelector.ss.maxScoreShot.minElevation, ShotSelector.ss.maxScoreShot.maxElevation) * ((float)Math.PI / 180f));
		}
		else if (Prefences.p.hasNormalBattingControls())
		{
			vector.y = Mathf.Tan(UnityEngine.Random.Range(ShotSelector.ss.maxScoreShot.minElevation, ShotSelector.ss.maxScoreShot.maxElevation) * ((float)Math.PI / 180f));
		}
		else
		{
			// The power meter's level picks the elevation linearly between the shot's limits; a
			// powerType of 4 gives the midpoint.
			vector.y = Mathf.Tan(Mathf.Lerp(ShotSelector.ss.maxScoreShot.minElevation, ShotSelector.ss.maxScoreShot.maxElevation, (float)PowerMeter.pm.powerType / 8f) * ((float)Math.PI / 180f));
		}
		// Tutorial with AI bowling: the first three balls of over 1 get scripted directions and a
		// force of 40.
		if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.isAIBowling)
		{
			if (Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
			{
				vector = new Vector3(-1f, 1.1f, -1f).normalized;
				forceMagnitude = 40f;
			}
			if (Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 1)
			{
				vector = new Vector3(1f, 1.1f, -1f).normalized;
				forceMagnitude = 40f;
			}
			if (Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 2)
			{
				vector = MyMath.setY(vector, 0.1f);
				forceMagnitude = 40f;
			}
		}
		// Tutorial AI batting keeps the launch force between 3 and 30.
		if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.isAIBatting)
		{
			forceMagnitude = Mathf.Clamp(forceMagnitude, 3f, 30f);
		}
		ForceVelocityChange = vector * forceMagnitude;
		// Any launch faster than 40 is rescaled to exactly 30 along the same direction.
		if (ForceVelocityChange.magnitude > 40f)
		{
			ForceVelocityChange = 30f * ForceVelocityChange.normalized;
		}
		Vector3 position2 = myTransform.position;
		BatFace bf = Match.mmd.currentInnings.battingTeam.currentBatsman.bf;
		Vector3 position3 = bf.topEdge.position;
		Vector3 position4 = bf.botEdge.position;
		// Snaps the ball into the box spanned by the bat's top and bottom edges, widened by 0.05,
		// so the path starts on the bat.
		position2 = MyMath.clampX(position2, MyMath.getLower(position3.x, position4.x) - 0.05f, MyMath.getUpper(position3.x, position4.x) + 0.05f);
		position2 = MyMath.clampY(position2, MyMath.getLower(position3.y, position4.y) - 0.05f, MyMath.getUpper(position3.y, position4.y) + 0.05f);
		testingGO.position = position2;
		myTransform.position = position2;
		// The path's speed is horizontal only; vertical motion comes from the landing time
		// computed below.
		ballPath.velocity = MyMath.setY(ForceVelocityChange, 0f).magnitude;
		ballPath.startPosition = position2;
		// Solves y0 + vy*t - 4.9*t*t = ballRadius for the landing time. Starting at ball-radius
		// height with vy 4.9 gives roots 1 and 0; 0 is not positive, so t = 1 s.
		float num3 = ballRadius;
		float y = ForceVelocityChange.y;
		float num4 = Mathf.Sqrt(y * y - 19.6f * (num3 - position2.y));
		float num5 = (y + num4) / 9.8f;
		float num6 = (y - num4) / 9.8f;
		// The smaller root is used when it is positive, otherwise the larger one, so the time
		// falls after launch.
		float num7 = ((num5 > num6) ? ((num6 > 0f) ? num6 : num5) : ((num5 > 0f) ? num5 : num6));
		// Landing point is start plus horizontal speed times landing time along the horizontal
		// direction, at ball-radius height; 20 units/s for 1 s lands 20 units away.
		ballPath.targetPosition = MyMath.setY(ballPath.velocity * num7 * MyMath.setY(ForceVelocityChange, 0f).normalized + ballPath.startPosition, num3);
		timeInFlightSinceHit = 0f;
		// The generated path fixes the bounce count, so hasBounced is set here instead of waiting
		// for ground collisions.
		ballPath.GeneratePath();
		ballchar.numberOfTimesBounced = ballPath.bouncesInGround;
		if (ballchar.numberOfTimesBounced > 0)
		{
			ballchar.hasBounced = true;
		}
		moveUsingBallPath = true;
		// Places the body at the path's start, since the time was just reset to zero.
		rigidBody.MovePosition(ballPath.getBallPositionAtT(timeInFlightSinceHit));
		CommentryAudio.ca.goodHit(ForceVelocityChange);
		float z = ballInfo.ballPositionWhenSwiped.z;
		string text = string.Empty;
		if (z < -6f)
		{
			text = "Very very Late";
		}
		else if (z < -2.26f)
		{
			text = "Very Early";
		}
		else if ((double)z < 1.7)
		{
			text = "Early";
		}
		else if ((double)z < 3.8)
		{
			text = "Perfect";
		}
		else if ((double)z < 5.6)
		{
			text = "Late";
		}
		else if ((double)z < 7.61)
		{
			text = "Very Late";
		}
		// Marks the delivery as hit, moves the innings into its travelling state and spends the
		// pending shot so this block cannot fire again.
		ballchar.isStruckByBat = true;
		isBallTravellingFreely = true;
		Match.mmd.currentInnings.changeState_fromTo_ballHittedTravelling();
		ShotSelector.ss.maxShotScore = -5f;
		string text2 = ((!BowlingUser.bUI.hasPressedSpecialShot) ? string.Empty : (" - ( " + BowlingUser.bUI.sbp.name + " )"));
		PlayerAbility ability = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;
		string text3 = string.Empty;
		if (ability.isSpinBowler)
		{
			text3 = "Spin" + text2;
		}
		else if (ability.isFastBowler)
		{
			text3 = "Mid Fast" + text2;
		}
		else if (ability.isSFastBowler)
		{
			text3 = "Fast" + text2;
		}
		string text4 = "NotSet";
		float z2 = ballchar.bouncePosition.z;
		if (z2 < 2.7f)
		{
			text4 = "Very Short";
		}
		else if (z2 < 5.19f)
		{
			text4 = "Short";
		}
		else if (z2 < 7.54f)
		{
			text4 = "Good";
		}
		else if (z2 < 10.2f)
		{
			text4 = "Full";
		}
		string text5 = ((!(ballchar.balledFrom.x > 0f)) ? "Left Side" : "Right Side");
	}

	/// <summary>
	/// Normal controls accept swipe z strictly between -6 and 5; power-meter controls use the
	/// meter's own bounds.
	/// </summary>
	public bool isBallSwipedInAllowedRange()
	{
		if (Prefences.p.hasNormalBattingControls())
		{
			return ballPositionWhenSwiped.z > -6f && ballPositionWhenSwiped.z < 5f;
		}
		return ballPositionWhenSwiped.z > PowerMeter.pm.swipeAllowedMin() && ballPositionWhenSwiped.z < PowerMeter.pm.swipeAllowedMax();
	}

	public void hitBallByTriggerTesting()
	{
	}

	public void interpolateTransformAndDetectCollision()
	{
		for (int i = 0; i < breakSegments; i++)
		{
		}
	}

	/// <summary>
	/// Runs the hit logic first, then measures velocity against last frame's position, then handles
	/// boundaries and delivery contact.
	/// </summary>
	public void Update()
	{
		FixedUpdate2();
		if (!RecordManager.Instance.isPlaying)
		{
			if (Time.timeScale != 0f)
			{
				speedCalculatedByUpdate = (myTransform.position - lastPostionUpdate) / Time.deltaTime;
			}
			if (GameManager.gm.currentState == "MatchRunning1")
			{
				if (BatFace.bf != null)
				{
					Debug.DrawLine(BatFace.bf.topEdge.position, BatFace.bf.botEdge.position, Color.blue);
					Debug.DrawLine(pointOnCenterLine, point);
					Debug.DrawRay(T1, T2, Color.green);
				}
				if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5")
				{
					// On the first frame the ball is inside the boundary check: a ball that has
					// bounced scores four, otherwise six.
					if (checkIfBoundary() && countDownTimer > 4.5f)
					{
						ballInfo.ballchar.reachedBoundary = true;
						countDownTimer = 1.5f;
						if (ballInfo.ballchar.hasBounced)
						{
							CommentryAudio.ca.four(ballInfo.ballchar.numberOfTimesBounced);
							SfxPlayer.sp.playSound(SfxClips.sp.commFour);
							StadiumBanners.instance.assignMat(2);
						}
						else
						{
							CommentryAudio.ca.BattingSix();
							SfxPlayer.sp.playSound(SfxClips.sp.commSix);
							StadiumBanners.instance.assignMat(3);
						}
						FieldManager.fm.BallReachedBoundary();
					}
					// After a boundary, waits 1.5 s of frame time, then hands over to the umpire
					// state and rearms the timer at 5.
					if (countDownTimer < 4.5f)
					{
						countDownTimer -= Time.deltaTime;
						if (countDownTimer < 0f)
						{
							Match.mmd.currentInnings.inningStates = "Umpire_8";
							countDownTimer = 5f;
						}
					}
				}
			}
		}
		if (!(GameManager.gm.currentState == "MatchRunning1") || RecordManager.Instance.isPlaying)
		{
			return;
		}
		// Contact checks run only while the bowler runs in or the ball is delivered.
		if (Innings.instance.inningStates == "balldelivered_3" || Innings.instance.inningStates == "bowlerRuning_2")
		{
			// Casts from the current position along this frame's displacement and over its length.
			// It catches colliders the ball would reach next frame at the same speed, which a fast
			// ball could otherwise pass through.
			ray.direction = base.transform.position - lastPostionUpdate;
			Debug.DrawLine(ray.origin, ray.direction + ray.origin, Color.black);
			ray.origin = base.transform.position;
			if (Physics.Raycast(ray, out rInfoExpol, ray.direction.magnitude))
			{
				// Wicket and ground hits are ignored here. Bat contact only records point, normal
				// and direction; body contact starts the LBW path when allowed.
				if (rInfoExpol.collider.tag != "wicket" && rInfoExpol.collider.tag != "ground")
				{
					if (rInfoExpol.collider.tag == "bat")
					{
						extraPoint = rInfoExpol.point;
						extraNormal = rInfoExpol.normal;
						extraDir = ray.direction;
					}
					else if (rInfoExpol.collider.tag == "BatsmanCollider" && allowedLbw)
					{
						handleBallHitPlayer();
					}
				}
			}
			ray.direction = -ray.direction;
		}
	}

	/// <summary>
	/// Releases the ball to physics with its measured incoming velocity, hides the batting controls
	/// and starts the LBW decision on MEC, cancelled if the ball's GameObject goes away.
	/// </summary>
	private void handleBallHitPlayer()
	{
		rb = GetComponent<Rigidbody>();
		ballVelocity = ballInfo.speedCalculatedByUpdate;
		newBallVelocityAfterHit = Vector3.Reflect(ballVelocity, normalToThePlaneOfReflection);
		tempVelocity = ballVelocity;
		isBallTravellingFreely = true;
		isBallHitOnBatsmanBody = true;
		rb.velocity = tempVelocity;
		rb.angularVelocity = Vector3.zero;
		setAsFreeFlowingRigidBody();
		PowerMeter.pm.hide();
		InGameIAPElements.instance.showBattingPanel = false;
		BatsmanMoveControlPannel.bmc.hideStrafeControls();
		MovementEffects.Timing.RunCoroutine(ChangeStateToUmpire().CancelWith(base.gameObject));
	}

	/// <summary>
	/// Judges LBW from where the delivery crosses the batting wicket's z and where it bounced,
	/// plays appeal animations, then sets the umpire state after the waits.
	/// </summary>
	public IEnumerator<float> ChangeStateToUmpire()
	{
		ballAlongVithAxis = BallDeliverer.bd.ballPositionAtZ(StdPositions.s.battingWicket.position.z);
		isBallHitOnStump = false;
		isBallBounceInPitchLine = false;
		FieldManager.fm.makeSlipFieldersIdeal();
		FieldManager.fm.makeFielderIdle();
		Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetBool(AnHash.isBallHitOnBatsmanBody, isBallHitOnBatsmanBody);
		Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.SetTrigger(AnHash.BL_Appeal);
		if (BowlerManager.bm.bowlingSide > 0f)
		{
			Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.SetBool(AnHash.isBowlerLeftSide, false);
		}
		else
		{
			Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.SetBool(AnHash.isBowlerLeftSide, true);
		}
		WicketKeeperManager.wkm.resetVariables();
		WicketKeeperManager.wkm.keeper.animator.SetBool(AnHash.WK_CatchTrigger, false);
		WicketKeeperManager.wkm.keeper.animator.SetTrigger(AnHash.WK_appeal);
		WicketKeeperManager.wkm.keeper.animator.SetBool(AnHash.WK_idle, true);
		WicketKeeperManager.wkm.keeper.animator.SetBool(AnHash.WK_ready, false);
		WicketKeeperManager.wkm.keeper.animator.SetBool(AnHash.WK_Strafing, false);
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetBool(AnHash.IsRightHandedBatsman, true);
			// A crossing more than 0.2 above the bails picks body-hit animation 2; otherwise
			// animation 1.
			if (ballAlongVithAxis.y >= StdPositions.s.bailposition.position.y + 0.2f)
			{
				Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger(AnHash.bodyHitAnimationNo, 2);
			}
			else
			{
				Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger(AnHash.bodyHitAnimationNo, 1);
			}
			// For a right-hander the bounce is in line when its x is below the left stump's x or
			// between the two stumps.
			if (ballchar.bouncePosition.x < StdPositions.s.leftStumpPosition.position.x || (ballchar.bouncePosition.x >= StdPositions.s.leftStumpPosition.position.x && ballchar.bouncePosition.x <= StdPositions.s.rightStumpPosition.position.x))
			{
				isBallBounceInPitchLine = true;
			}
		}
		else
		{
			Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetBool(AnHash.IsRightHandedBatsman, false);
			if (ballAlongVithAxis.y >= StdPositions.s.bailposition.position.y + 0.2f)
			{
				Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger(AnHash.bodyHitAnimationNo, 2);
			}
			else
			{
				Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger(AnHash.bodyHitAnimationNo, 1);
			}
			// For a left-hander the bounce is in line when its x is above the right stump's x or
			// between the stumps.
			if (ballchar.bouncePosition.x > StdPositions.s.rightStumpPosition.position.x || (ballchar.bouncePosition.x >= StdPositions.s.leftStumpPosition.position.x && ballchar.bouncePosition.x <= StdPositions.s.rightStumpPosition.position.x))
			{
				isBallBounceInPitchLine = true;
			}
		}
		// The ball would hit the stumps when it crosses between the stump x positions, no higher
		// than the bails.
		if (ballAlongVithAxis.x >= StdPositions.s.leftStumpPosition.position.x && ballAlongVithAxis.x <= StdPositions.s.rightStumpPosition.position.x && ballAlongVithAxis.y <= StdPositions.s.bailposition.position.y)
		{
			isBallHitOnStump = true;
		}
		ballchar.isHitByLeg = true;
		// Out only when both the stump test and the bounce-line test pass.
		if (isBallHitOnStump && isBallBounceInPitchLine)
		{
			isOutByLBW = true;
			ballchar.isWicket = true;
			ballchar.outType = OUT_TYPE.LBW;
			Match.mmd.currentInnings.battingTeam.currentBatsman.setOut(ballchar);
		}
		yield return MovementEffects.Timing.WaitForSeconds(0.5f);
		FieldManager.fm.makeAllFieldersAppeal();
		// After 0.5 s the fielders appeal. The wait before the umpire state is waitInSeconds, or
		// 0.15 s less when the user bowls.
		if (Match.mmd.currentInnings.isAIBowling)
		{
			yield return MovementEffects.Timing.WaitForSeconds(waitInSeconds);
		}
		else
		{
			yield return MovementEffects.Timing.WaitForSeconds(waitInSeconds - 0.15f);
		}
		Match.mmd.currentInnings.inningStates = "Umpire_8";
	}

	public void handleBallHitBat()
	{
	}

	/// <summary>
	/// Distance picks the flight time and arc height from the curves. The ball is parented under
	/// tempBallParentForTween at its own position until endiTweenLob detaches it.
	/// </summary>
	public void iTweenLobFromTo(Vector3 from, Vector3 to)
	{
		float t = Vector3.Distance(from, to);
		float num = timeReqVsDistanceOfThrow.Evaluate(t);
		float num2 = heightVsDistanceOfThrow.Evaluate(t);
		tempBallParentForTween.position = myTransform.position;
		tempBallParentForTween.rotation = Quaternion.identity;
		myTransform.parent = tempBallParentForTween;
		myTransform.rotation = Quaternion.identity;
		if (!SwitchingCoroutine.instance.Switch_To_MEC)
		{
			StartCoroutine(move(num, num2, to));
		}
		else
		{
			MovementEffects.Timing.RunCoroutine(this._move(num, num2, to).CancelWith(base.gameObject));
		}
	}

	/// <summary>
	/// While the shared flag is unset it only sets the flag. Otherwise it moves linearly in x and z
	/// while y eases up to from.y + h at the halfway point and down to to.y.
	/// </summary>
	private IEnumerator move(float t, float h, Vector3 to)
	{
		if (!GameManager.gm.runOnlyOnce_move)
		{
			GameManager.gm.runOnlyOnce_move = true;
			yield return null;
			yield break;
		}
		float moveBackTime = 0f;
		Vector3 from = myTransform.position;
		while (moveBackTime < t)
		{
			moveBackTime += Time.deltaTime;
			float num = moveBackTime / t;
			Vector3 vector = Vector3.Lerp(from, to, num);
			if (num < 0.5f)
			{
				// Example: with h 2 at a quarter of the time, easeOutSine(0, 1, 0.5) is about
				// 0.707, so the ball sits about 1.41 above its start.
				vector.y = Mathf.Lerp(from.y, from.y + h, easeOutSine(0f, 1f, 2f * num));
			}
			else
			{
				vector.y = Mathf.Lerp(from.y + h, to.y, easeInSine(0f, 1f, 2f * num - 1f));
			}
			myTransform.position = vector;
			yield return null;
		}
		// Ends exactly at the target, including when t is zero and the loop never runs.
		myTransform.position = to;
	}

	/// <summary>
	/// MEC copy of move with the same flag handling and arc; it yields one frame per step.
	/// </summary>
	private IEnumerator<float> _move(float t, float h, Vector3 to)
	{
		if (!GameManager.gm.runOnlyOnce_move)
		{
			GameManager.gm.runOnlyOnce_move = true;
			yield return MovementEffects.Timing.WaitForOneFrame;
			yield break;
		}
		float moveBackTime = 0f;
		Vector3 from = myTransform.position;
		while (moveBackTime < t)
		{
			moveBackTime += Time.deltaTime;
			float num = moveBackTime / t;
			Vector3 vector = Vector3.Lerp(from, to, num);
			if (num < 0.5f)
			{
				vector.y = Mathf.Lerp(from.y, from.y + h, easeOutSine(0f, 1f, 2f * num));
			}
			else
			{
				vector.y = Mathf.Lerp(from.y + h, to.y, easeInSine(0f, 1f, 2f * num - 1f));
			}
			myTransform.position = vector;
			yield return MovementEffects.Timing.WaitForOneFrame;
		}
		myTransform.position = to;
	}

	/// <summary>
	/// Starts slowly and speeds up: value 0 returns start and value 1 returns end.
	/// </summary>
	private float easeInSine(float start, float end, float value)
	{
		end -= start;
		return (0f - end) * Mathf.Cos(value * ((float)Math.PI / 2f)) + end + start;
	}

	/// <summary>
	/// Starts fast and slows down: value 0.5 returns start plus about 0.707 of the span.
	/// </summary>
	private float easeOutSine(float start, float end, float value)
	{
		end -= start;
		return end * Mathf.Sin(value * ((float)Math.PI / 2f)) + start;
	}

	/// <summary>
	/// Returns the eased fraction directly, without start or end; for example, value 0.25 doubles
	/// to 0.5 and gives 0.5 * 0.0625 = 0.03125.
	/// </summary>
	private float easeInOutQuart(float start, float end, float value)
	{
		value /= 0.5f;
		if (value < 1f)
		{
			return 0.5f * value * value * value * value;
		}
		value -= 2f;
		return -0.5f * (value * value * value * value - 2f);
	}

	/// <summary>
	/// Takes the carrier's position before unparenting, so the ball keeps its place in world space.
	/// </summary>
	public void endiTweenLob()
	{
		myTransform.position = tempBallParentForTween.position;
		myTransform.parent = null;
	}

	public bool checkIfBoundary()
	{
		return Stadium.instance.isInBoundary(myTransform);
	}

	/// <summary>
	/// Ball position projected onto the ground plane at y 0.
	/// </summary>
	public Vector3 posOnGround
	{
		get
		{
			Vector3 position = myTransform.position;
			position.y = 0f;
			return position;
		}
	}
}
