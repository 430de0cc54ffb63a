/*
 * Builds a precomputed ball path as a chain of parabolic flights that ends in a decelerating roll,
 * then samples it by time. Generate resets the shared Parabolas, RollingSegment and Duration and
 * adds the launch flight from AddInitialSegment. It then feeds a BounceInfo through
 * AddBounceSegment, which calls ProcessBounce to derive each next flight until a bounce cap or a
 * minimum apex height switches to the roll. GetPositionAt walks the segments by accumulated
 * duration, and the z-crossing and bounce queries read the same lists, so they only give
 * meaningful results after Generate has run. Update replays the path on the balll transform each
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallTrajectory : MonoBehaviour {

    /// <summary>
    /// Transform that Update moves along the path every frame.
    /// </summary>
    public Transform balll;
    /// <summary>
    /// Playback clock in seconds since the last reset; Update feeds it to GetPositionAt.
    /// </summary>
    float t = 0;
    /// <summary>
    /// When assigned, its position is used as the first landing point instead of TargetPosition.
    /// </summary>
    public Transform TargetTransform;
    public Vector3 StartPosition;
    public Vector3 TargetPosition;
    /// <summary>
    /// Horizontal ground speed; the launch flight lasts ground distance divided by this value, and
    /// the same speed carries into every bounce.
    /// </summary>
    public float Velocity;
    /// <summary>
    /// Treated as a positive magnitude: the formulas subtract it, so y falls by 0.5 * Gravity *
    /// t^2.
    /// </summary>
    public float Gravity;              //gravity
    public Vector2 Input;
    /// <summary>
    /// Fraction of the landing vertical speed kept at each bounce; for example 0.5 turns a landing
    /// speed of -4.9 into a rebound of 2.45.
    /// </summary>
    public float Restitution;
    /// <summary>
    /// Added to the first landing point's height, and used as the y of every later bounce point.
    /// </summary>
    public float BallRadius;
    /// <summary>
    /// Sideways bow of the launch flight only; bounce flights are built with a curve of 0.
    /// </summary>
    public float CurveStrength;
    /// <summary>
    /// Passed as the acceleration toward speed 0 in CalcTimeToVelocity, so the roll gets a positive
    /// duration only when this is negative, e.g. -2 with ground speed 10 gives 5 s.
    /// </summary>
    public float RollDeceleration;
    public bool SwingBall;
    public float DegreesPerSideSpin;
    /// <summary>
    /// Yaw in degrees applied to the ground direction at the first bounce only.
    /// </summary>
    public float FirstBounceAngle;
    /// <summary>
    /// Highest BounceNumber that still gets a flight; the first rebound is numbered 1, so 3 allows
    /// three rebound parabolas before rolling.
    /// </summary>
    public int MaxBounces;
    // Use this for initialization
    public void Start () {
       
        // Each call discards the previous lists and Duration, so the second result replaces the
        // first.
        Generate();
        Generate();
        Debug.Log(GetPositionAt(0) + "  ::  " + GetPositionAt(Duration));
            // Restart playback at the beginning of the new path.
            t = 0;
    }
	
	// Update is called once per frame
	public void Update () {
        // Times past Duration are clamped inside GetPositionAt, so the ball rests at the end once
        // t passes it.
        t += Time.deltaTime;
        balll.position = GetPositionAt(t);

        // GetKey is true on every frame the key is held, so holding B pins playback at the start.
        if (UnityEngine.Input.GetKey(KeyCode.B))
        {
            t = 0;
        }
        // Holding A regenerates the path on every held frame, picking up edited fields such as
        // TargetPosition.
        if (UnityEngine.Input.GetKey(KeyCode.A))
        {
            Start();
        }
    }
    /// <summary>
    /// Total seconds of all segments, summed by AddParabola and AddRollingSegment and reset to 0 by
    /// Generate.
    /// </summary>
    public float Duration { get; set; }

    [SerializeField]
    public List<Parabola> Parabolas { get; set; }

    [SerializeField]
    public Rolling RollingSegment { get; set; }

    /// <summary>
    /// Returns true unconditionally, so Generate always builds a path.
    /// </summary>
    public bool IsValid()
    {
        return true;
    }

    /// <summary>
    /// Sum of all flight durations, i.e. when the roll begins; 0 when there is no rolling segment
    /// or no parabola.
    /// </summary>
    public float GetTimeAtLastBounce()
    {
        if(RollingSegment != null)
        {
            int count = Parabolas.Count;
            float time = 0.0f;
            if (count > 0)
            {
                for (int i = 0; i < count; ++i)
                {
                    time += Parabolas[i].Duration;
                }
                return time;
            }
        }
        return 0.0f;
    }

    public bool InRollingSegmentAtTime(float time)
    {
        return (RollingSegment != null) && time > GetTimeAtLastBounce();
    }

    /// <summary>
    /// The first flight starts at time 0, so its duration is the moment of the first landing.
    /// </summary>
    public float GetFirstBounceTime()
    {
        if (Parabolas.Count > 0)
        {
            Parabola p = Parabolas[0];
            return p.Duration;
        }
        else
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// Falls back to the roll's start when there are no flights.
    /// </summary>
    public Vector3 GetFirstBouncePosition()
    {
        Vector3 firstBouncePosition;

        if (Parabolas.Count > 0)
        {
            Parabola p = Parabolas[0];
            firstBouncePosition = new Vector3(p.TargetPos.x, p.TargetPos.y, p.TargetPos.z);

        }
        else
        {
            firstBouncePosition = RollingSegment.OriginPos;
        }
        return firstBouncePosition;
    }

    public Vector3 GetLastBouncePosition()
    {
        if(RollingSegment != null)
        {
            return RollingSegment.OriginPos;
        }
        else
        {
            return FinalPosition();
        }
    }

    /// <summary>
    /// Landing point of the last flight, or the origin when there are no flights.
    /// </summary>
    public Vector3 FinalPosition()
    {
        Vector3 position;
        if (Parabolas.Count > 0)
        {
            int count = Parabolas.Count;
            Parabola p = Parabolas[count - 1];
            position = new Vector3(p.TargetPos.x, p.TargetPos.y, p.TargetPos.z);
        }
        else
        {
            position = new Vector3(0, 0, 0);
        }
        return position;
    }

    /// <summary>
    /// Numerical search: steps through the path in 0.01 s slices, maps each sample through space,
    /// and returns the first sample time at which z has been reached or passed in either direction.
    /// The result can trail the true crossing by up to one slice; -1 means no crossing before
    /// Duration.
    /// </summary>
    public float GetTimeAtZ(float z, Matrix4x4 space)
    {
        float time = 0;
        float timeSlice = 0.01f;

        // StartPosition is also the first flight's origin, so a crossing inside the first slice is
        // caught.
        Vector3 previousPos = StartPosition;
        previousPos = space.MultiplyPoint(previousPos);

        while(time < Duration)
        {
            time += timeSlice;
            // The last slice is shortened so the point at Duration is still tested.
            if(time > Duration)
            {
                time = Duration;
            }

            Vector3 pos = GetPositionAt(time);
            pos = space.MultiplyPoint(pos);

            if ((pos.z >= z && previousPos.z < z) ||
                (pos.z <= z && previousPos.z > z))
            {
                return time;
            }
            else
            {
                previousPos = pos;
            }
            
        }
        return -1.0f;
    }

    /// <summary>
    /// Uses the analytic world-space search; on no crossing, position is Vector3.zero and the
    /// result is false.
    /// </summary>
    public bool GetPositionAtZ(float z, out Vector3 position)
    {
        float time = GetTimeAtZ(z);

        if (time >= 0.0f)
        {
            position = GetPositionAt(time);
            return true;
        }
        else
        {
            position = Vector3.zero;
            return false;
        }
    }

    /// <summary>
    /// Analytic world-space search: within a flight z is taken as linear between origin and target,
    /// so the crossing time is the matching fraction of its duration; if no flight spans z, the
    /// roll is solved as a quadratic. Returns -1 when nothing spans z.
    /// </summary>
    public float GetTimeAtZ(float z)
    {
        float time = 0;
        int count = Parabolas.Count;
        for (int i = 0; i < count; ++i)
        {
            Parabola p = Parabolas[i];
            Vector3 origin = p.OriginPos;
            Vector3 target = p.TargetPos;

            float inZ = origin.z;
            float outZ = target.z;


            // Origin side exclusive, target side inclusive, so a z equal to a shared bounce point
            // resolves to the end of the earlier flight.
            if ((inZ < z && outZ >= z) || (inZ > z && outZ <= z))
            {
                // Example: origin z 0, target z 10, duration 2 and z 4 give 0.4 of the flight,
                // i.e. 0.8 s into this segment.
                float percentageOfTimeAtZ = (z - inZ) / (outZ - inZ);
                float timeRelativeToP = p.Duration * percentageOfTimeAtZ;
                return time + timeRelativeToP;
            }
            else
            {
                // Accumulate so the returned time is measured from the start of the whole path.
                time += p.Duration;
            }
        }

        Rolling r = RollingSegment;
        Vector3 ro = r.OriginPos;
        Vector3 rtp = r.TargetPos;
        Vector3 initVelocity = r.InitialVelocity;

        float rInZ = ro.z;
        float rOutZ = rtp.z;
        float rInitZVelocity = initVelocity.z;

        if ((rInZ < z && rOutZ >= z) || (rInZ > z && rOutZ <= z))
        {
            // Same constant deceleration GetPositionAt uses, bringing the z speed to 0 exactly at
            // the roll's Duration.
            float rDecel = -rInitZVelocity / RollingSegment.Duration;

            float rA = 0.5f * rDecel;
            float rB = rInitZVelocity;
            float rC = (rInZ - z);

            // Roots of 0.5*a*t^2 + v*t + (z0 - z) = 0. Example: v 4, Duration 2 (a = -2), z0 0, z
            // 3 give roots 1 and 3; the smaller, 1, is when the ball first reaches z.
            float t1 = (-rB + Mathf.Sqrt(rB * rB - 4 * rA * rC)) / (2 * rA);
            float t2 = (-rB - Mathf.Sqrt(rB * rB - 4 * rA * rC)) / (2 * rA);

            float rTimeAtZ = Mathf.Min(t1, t2);

            return time + rTimeAtZ;
        }
        return -1.0f;
    }

    /// <summary>
    /// Same as the world-space search, but compares z after mapping segment points through
    /// worldToLocalMatrix; the roll velocity uses MultiplyVector so the matrix's translation does
    /// not affect it.
    /// </summary>
    public float GetTimeAtLocalZ(float z, Matrix4x4 worldToLocalMatrix)
    {
        float time = 0;
        int count = Parabolas.Count;
        for (int i = 0; i < count; ++i)
        {
            Parabola p = Parabolas[i];
            Vector3 origin = worldToLocalMatrix.MultiplyPoint(p.OriginPos);
            Vector3 target = worldToLocalMatrix.MultiplyPoint(p.TargetPos);

            float inZ = origin.z;
            float outZ = target.z;


            if ((inZ < z && outZ >= z) || (inZ > z && outZ <= z))
            {
                float percentageOfTimeAtZ = (z - inZ) / (outZ - inZ);
                float timeRelativeToP = p.Duration * percentageOfTimeAtZ;
                return time + timeRelativeToP;
            }
            else
            {
                time += p.Duration;
            }
        }

        Rolling r = RollingSegment;
        Vector3 ro = worldToLocalMatrix.MultiplyPoint(r.OriginPos);
        Vector3 rtp = worldToLocalMatrix.MultiplyPoint(r.TargetPos);
        Vector3 initVelocity = worldToLocalMatrix.MultiplyVector(r.InitialVelocity);

        float rInZ = ro.z;
        float rOutZ = rtp.z;
        float rInitZVelocity = initVelocity.z;

        if ((rInZ < z && rOutZ >= z) || (rInZ > z && rOutZ <= z))
        {
            float rDecel = -rInitZVelocity / RollingSegment.Duration;

            float rA = 0.5f * rDecel;
            float rB = rInitZVelocity;
            float rC = (rInZ - z);

            float t1 = (-rB + Mathf.Sqrt(rB * rB - 4 * rA * rC)) / (2 * rA);
            float t2 = (-rB - Mathf.Sqrt(rB * rB - 4 * rA * rC)) / (2 * rA);

            float rTimeAtZ = Mathf.Min(t1, t2);

            return time + rTimeAtZ;
        }
        return -1.0f;
    }

    public Vector3 GetPositionAtEnd()
    {
        return GetPositionAt(Duration);
    }

    /// <summary>
    /// Samples the path at a time measured from launch. Times past Duration are clamped; negative
    /// times are not, and extrapolate the first flight.
    /// </summary>
    public Vector3 GetPositionAt(float time)
    {
        if (time > Duration)
        {
            time = Duration;
        }
       

        int parabolaCount = Parabolas.Count;
        Vector3 pos;
        if (parabolaCount > 0)
        {
            
            float startTime = 0;
            int index = 0;
            // Linear scan; each flight owns the half-open interval [startTime, startTime +
            // Duration).
            for (; index < parabolaCount; ++index)
            {
                // Find the right parabola amongst the candidates, using the time
                if (startTime + Parabolas[index].Duration > time)
                {
                    break;
                }
                startTime += Parabolas[index].Duration;
            }


            // index equals parabolaCount once time reaches the end of the last flight.
            if (index < parabolaCount)
            {
                Parabola p = Parabolas[index];

                time -= startTime;
                float percentage = time / p.Duration;

                // y = v0*t - 0.5*g*t^2 + y0, the form CalcInitialVelocity is solved from, so the
                // launch flight reaches its TargetPos.y at its end.
                float y = p.InitialVelocity * time - 0.5f * Gravity * time * time + p.OriginPos.y;
                pos = new Vector3(p.OriginPos.x + (p.TargetPos.x - p.OriginPos.x) * percentage, y, p.OriginPos.z + (p.TargetPos.z - p.OriginPos.z) * percentage);
                // C*p*(1-p) is zero at both ends and largest, C/4, at the midpoint; e.g. C 2 at p
                // 0.5 shifts the ball 0.5 units along Tangent.
                float curvemod = p.CurveStrength * percentage - p.CurveStrength * percentage * percentage;
                pos.x += p.Tangent.x * curvemod;
                pos.z += p.Tangent.y * curvemod;
            }
            else if(RollingSegment != null)
            {
                // Find the right time in the rolling segment
                time -= startTime;

                // Constant deceleration that brings the speed to zero at the roll's end;
                // displacement at Duration is v0*Duration/2, the distance AddRollingSegment used.
                Vector3 decel = -1.0f * RollingSegment.InitialVelocity / RollingSegment.Duration;
                float timeSquared = time * time;

                float x = (RollingSegment.InitialVelocity.x * time) + (0.5f * decel.x * timeSquared);
                float z = (RollingSegment.InitialVelocity.z * time) + (0.5f * decel.z * timeSquared);
                // The roll keeps the height of the bounce point it starts from.
                pos = new Vector3(RollingSegment.OriginPos.x + x, RollingSegment.OriginPos.y, RollingSegment.OriginPos.z + z);
            }
            else
            {
                // Unlikely catch alls

                Parabola p = Parabolas[parabolaCount - 1];
                pos = new Vector3(p.TargetPos.x, 0, p.TargetPos.y);
            }
        }
        else
        {
            pos = new Vector3(0, 0, 0);
        }
        return pos;
    }


    // v = d / t
    private float CalcTime(float distance, float velocity)
    {
        // A velocity of 0 yields infinity rather than an exception, as float division does.
        return distance / velocity;
    }

    // a = 2(vt - d) / t^2
    private float CalcInitialVelocity(float acceleration, float time, float distance)
    {
        // Solved from y(T) = y0 - distance with gravity subtracted: g 9.8, T 1 and distance 0 give
        // 4.9 upward.
        return ((acceleration * time) / 2) - (distance / time);
    }

    // Vf = Vi + at
    private float CalcFinalVelocity(float velocity, float acceleration, float time)
    {
        // Gravity is subtracted: 4.9 up after 1 s with g 9.8 becomes -4.9.
        return velocity - (acceleration * time);
    }

    private float CalcStaticCollisionVelocity(float velocity, float coefficient)
    {
        // Reverses the impact speed and scales it by the coefficient.
        return coefficient * velocity * -1;
    }

    // t = 2Vi/a
    private float CalcFlightTime(float initialVelocity, float acceleration)
    {
        // Time to rise and fall back to the launch height: 2.45 with g 9.8 gives 0.5 s.
        return 2 * initialVelocity / acceleration;
    }

    // d = Vi^2 / 2a
    private float CalcFlightHeight(float initialVelocity, float acceleration)
    {
        // Apex above the launch point: 2.45 with g 9.8 gives about 0.306.
        return (initialVelocity * initialVelocity) / (2 * acceleration);
    }

    // t = (Vf - Vi) / a
    private float CalcTimeToVelocity(float initialVelocity, float finalVelocity, float acceleration)
    {
        return ((finalVelocity - initialVelocity) / acceleration);
    }

    // d = ((Vi + Vf) / 2) * t
    float CalcDistance(float initialVelocity, float finalVelocity, float time)
    {
        float avg = (initialVelocity + finalVelocity) * 0.5f;
        return avg * time;
    }

    float GetEndTime()
    {
        return Duration;
    }

    /// <summary>
    /// Appends a flight and extends Duration in the same order GetPositionAt later walks.
    /// </summary>
    void AddParabola(Vector3 originPosition, Vector3 targetLocation, float duration, float initialVelocity, float gravity, float curve)
    {
        Parabolas.Add(new Parabola(originPosition, targetLocation, duration, initialVelocity, gravity, curve));
        Duration += duration;
    }

    /// <summary>
    /// Builds the launch flight from StartPosition to the target raised by BallRadius, and returns
    /// the state the first bounce starts from.
    /// </summary>
    BounceInfo AddInitialSegment()
    {
        Vector2 target2d;
        Vector3 target;

        if (TargetTransform)
        {
            target2d.x = TargetTransform.position.x;
            target2d.y = TargetTransform.position.z;
            target = TargetTransform.position;
        }
        else
        {
            target2d.x = TargetPosition.x;
            target2d.y = TargetPosition.z;
            target = TargetPosition;
        }

        Vector2 start2d;
        start2d.x = StartPosition.x;
        start2d.y = StartPosition.z;

        // Only the 3D landing point is lifted; the ground distance below uses x and z only.
        target.y += BallRadius;

        float groundDistance = Vector2.Distance(start2d, target2d);
        float time = CalcTime(groundDistance, Velocity);
        // Positive when the start is above the landing point.
        float yDist = StartPosition.y - target.y; //vertical distance
        // vertical velocity
        float initialVelocity = CalcInitialVelocity(
            Gravity,    // negative is handled by formulae
            time,
            yDist );
        // what the xz plane looks like
        AddParabola(StartPosition, target, time, initialVelocity, Gravity, CurveStrength);

        // Vertical speed at landing, negative on the way down; ProcessBounce reflects it into the
        // rebound.
        float finalVelocity = CalcFinalVelocity(initialVelocity, Gravity, time);

        // calc direction
        Vector2 nextDirection = target2d - start2d;
        // When start and target share x and z, Unity's Normalize leaves a zero vector, and the
        // bounces get no horizontal motion.
        nextDirection.Normalize();
        // calc height and return next bounce    
        float height = CalcFlightHeight(initialVelocity, Gravity) + StartPosition.y;
        // BounceNumber 0 marks the launch, which makes the next ProcessBounce apply
        // FirstBounceAngle.
        return new BounceInfo(0, StartPosition, target, nextDirection, 
            initialVelocity, finalVelocity, Velocity, height, time);
    }

    /// <summary>
    /// Standard 2D rotation of v by angle radians, counterclockwise in the x-y plane.
    /// </summary>
    Vector2 rotateByAngle(Vector2 v, float angle)
    {
        float ca = Mathf.Cos(angle);
        float sa = Mathf.Sin(angle);
        float xp = ca * v.x - sa * v.y;
        float yp = sa * v.x + ca * v.y;
        v.x = xp;
        v.y = yp;
        return v;
    }

    /// <summary>
    /// Turns the state at one landing into the next flight in place. The landing point becomes the
    /// origin, vertical speed is reflected by Restitution, ground speed and direction carry over,
    /// and the new landing sits at y BallRadius. Returns the same object mutated, or null for null
    /// input.
    /// </summary>
    BounceInfo ProcessBounce(BounceInfo bounceInfo)
    {
        if (bounceInfo != null)
        {
            bounceInfo.OriginPos = bounceInfo.NextBouncePos;
            // handle restitution
            float horizontalRestitution = 1.0f;
            float verticalRestitution = 1.0f;
            float bounceVelocity = CalcStaticCollisionVelocity(bounceInfo.FinalVerticalVelocity, Restitution);
            bounceVelocity *= verticalRestitution;
            float bounceTime = CalcFlightTime(bounceVelocity, Gravity);
            float bounceHeight = CalcFlightHeight(bounceVelocity, Gravity);

            float angleToApply = 0.0f;
            if (bounceInfo.BounceNumber == 0)
            {
                angleToApply = FirstBounceAngle;
            }

            // apply the angle
            Vector2 dir = bounceInfo.Direction;
            Vector3 twoDto3d = new Vector3(dir.x, 0, dir.y);
            // AngleAxis takes degrees; the XZ direction is lifted to 3D and turned about world up.
            twoDto3d = Quaternion.AngleAxis(angleToApply, Vector3.up) * twoDto3d;
            dir.x = twoDto3d.x; dir.y = twoDto3d.z;

            float x = dir.x * bounceInfo.GroundVelocity;
            float z = dir.y * bounceInfo.GroundVelocity;
            x *= horizontalRestitution;
            z *= horizontalRestitution;

            float distanceX = x * bounceTime;
            float distanceZ = z * bounceTime;
            Vector3 nextBouncePos = new Vector3(bounceInfo.OriginPos.x + distanceX, BallRadius, bounceInfo.OriginPos.z + distanceZ);
            Vector2 xz = new Vector2(x, z);

            // Incremented after the angle check, so the first rebound is numbered 1.
            bounceInfo.BounceNumber++;
            bounceInfo.Direction = dir;
            bounceInfo.NextBouncePos = nextBouncePos;
            bounceInfo.StartVerticalVelocity = bounceVelocity;
            bounceInfo.FinalVerticalVelocity = CalcFinalVelocity(bounceVelocity, Gravity, bounceTime);
            bounceInfo.GroundVelocity = xz.magnitude;
            bounceInfo.Height = bounceHeight;
            bounceInfo.Time = bounceTime;
            return bounceInfo;
        }
        return null;
    }


    /// <summary>
    /// Ends the path with a straight roll from the last bounce point along the current direction,
    /// slowing at RollDeceleration to speed 0.
    /// </summary>
    void AddRollingSegment(BounceInfo bounceInfo)
    {
        float groundVelocity = bounceInfo.GroundVelocity;
        float finalVelocity = 0.0f;
        float timeToEnd = CalcTimeToVelocity(groundVelocity, finalVelocity, RollDeceleration);
        Vector2 direction = bounceInfo.Direction;

        float rollingDistance = CalcDistance(groundVelocity, finalVelocity, timeToEnd);
        // Holds the roll's displacement, unit direction times rolling distance, not a speed.
        Vector2 velocity = direction * rollingDistance;
        Vector3 endPosition = new Vector3(bounceInfo.OriginPos.x + velocity.x, bounceInfo.OriginPos.y, bounceInfo.OriginPos.z + velocity.y);

        RollingSegment = new Rolling(bounceInfo.OriginPos, endPosition, timeToEnd, groundVelocity);
        Duration += timeToEnd;
    }

    /// <summary>
    /// Adds one rebound flight. When the bounce cap is passed or the apex is below 0.01 units, it
    /// adds the roll instead and returns null, which stops the loop in Generate.
    /// </summary>
    BounceInfo AddBounceSegment(BounceInfo bounceInfo)
    {
        BounceInfo nextInfo = ProcessBounce(bounceInfo);
        if (nextInfo != null)
        {

            float heightForMinimumDuration = 0.01f;
            if (nextInfo.BounceNumber <= MaxBounces && nextInfo.Height >= heightForMinimumDuration)
            {
                AddParabola(nextInfo.OriginPos, nextInfo.NextBouncePos, nextInfo.Time, nextInfo.StartVerticalVelocity, Gravity, 0);
            }
            else
            {
                AddRollingSegment(nextInfo);
                nextInfo = null;
            }

        }
        return nextInfo;
    }


    /// <summary>
    /// Rebuilds the whole path from the current fields; every query method reads what this leaves
    /// behind.
    /// </summary>
    public void Generate()
    {
        Parabolas = null;
        RollingSegment = null;
        if (IsValid())
        {
            Parabolas = new List<Parabola>();
            if (Parabolas != null)
            {
                Duration = 0;
                BounceInfo nextBounce = AddInitialSegment();
                while (nextBounce != null)
                {
                    nextBounce = AddBounceSegment(nextBounce);
                }
            }
        }
    }

    /// <summary>
    /// Walks back from the first landing in 0.01 s steps and returns the latest launch-flight time
    /// at which the ball is above height, or -1 if none is found before time 0.
    /// </summary>
    public float GetTimeForCatchableHeight(float height)
    {
        float time = GetFirstBounceTime();
        float timeSlice = 0.01f;

        while (time > 0.0f)
        {
            if (GetPositionAt(time).y > height)
            {
                return time;
            }
            time -= timeSlice;
        }
        return -1.0f;
    }


    /// <summary>
    /// One flight: linear in time on the ground plane, with height from InitialVelocity;
    /// GetPositionAt reads the outer Gravity, not the Gravity stored here.
    /// </summary>
    [System.Serializable]
    public class Parabola
    {
        // Represents a segment of the ball trajectory
     
        public Vector3 OriginPos;
        public Vector3 TargetPos;
        public float Duration;
        public float InitialVelocity;
        public float Gravity;
        public float CurveStrength;
        /// <summary>
        /// Unit perpendicular to the ground direction in (x, z) order; zero when origin and target
        /// share x and z.
        /// </summary>
        public Vector2 Tangent;

        public Parabola(Vector3 originPosition, Vector3 targetLocation, float duration, float initialVelocity, float gravity, float curveStrength)
        {
            OriginPos = originPosition;
            TargetPos = targetLocation;
            Duration = duration;
            InitialVelocity = initialVelocity;
            Gravity = gravity;
            CurveStrength = curveStrength;

            Vector2 v1 = new Vector2(OriginPos.x, OriginPos.z);
            Vector2 v2 = new Vector2(TargetPos.x, TargetPos.z);
            Vector2 target2d = v2 - v1;
            target2d.Normalize();
            // (dz, -dx) is the ground direction turned a quarter turn; this sign fixes which side
            // a positive CurveStrength bends toward.
            Tangent = new Vector2(target2d.y, -target2d.x);
        }
    }

    [System.Serializable]
    public class Rolling
    {
        // Represents the segment of the trajectory that starts when the ball is no longer bouncing
        public Vector3 OriginPos;
        public Vector3 TargetPos;

        public Vector3 InitialVelocity;
        public float Duration;

        public Rolling(Vector3 originPosition, Vector3 targetLocation, float duration, float initialSpeed)
        {
            OriginPos = originPosition;
            TargetPos = targetLocation;
            // Initial speed along the unit direction to the target; GetPositionAt reads only its x
            // and z.
            InitialVelocity = initialSpeed * (targetLocation - originPosition).normalized;
            Duration = duration;
        }

    }

    /// <summary>
    /// Mutable state passed from one bounce to the next; ProcessBounce overwrites its fields
    /// instead of creating a new object.
    /// </summary>
    [System.Serializable]
    public class BounceInfo
    {
        public int BounceNumber;
        public Vector3 OriginPos;    // Used to apply the next constant acceleration at
        public Vector2 Direction;    // Which way it's moving
        /// <summary>
        /// Where the current flight lands; becomes OriginPos at the next ProcessBounce.
        /// </summary>
        public Vector3 NextBouncePos;
        public float StartVerticalVelocity;
        public float FinalVerticalVelocity;
        public float GroundVelocity;
        /// <summary>
        /// Apex of the current flight; AddBounceSegment compares it with 0.01 to decide when to
        /// stop bouncing.
        /// </summary>
        public float Height;
        public float Time;

        public BounceInfo(int bounceNumber, Vector3 originPosition, Vector3 nextBouncePos, Vector2 direction, float startVerticalVelocity, float finalVerticalVelocity, float groundVelocity, float height, float time)
        {
            BounceNumber = bounceNumber;
            OriginPos = originPosition;
            Direction = direction;
            NextBouncePos = nextBouncePos;
            StartVerticalVelocity = startVerticalVelocity;
            FinalVerticalVelocity = finalVerticalVelocity;
            GroundVelocity = groundVelocity;
            Height = height;
        }

    }
}
