/*
 * Makes a camera rig follow the ball each LateUpdate. A zoom step nudges the child camera's field
 * of view toward a target size, and one of six placement rules, chosen by the first set flag,
 * moves the rig toward a point derived from the ball and its start position and turns it to face
 * the ball. OnEnable snaps the rig straight to that pose, and setBeginingCamParameters, called by
 * CamManager on a switch, records the previous camera so the right camera can blend from it.
 */
using UnityEngine;

public class CamMover : MonoBehaviour
{
    public Transform target;
    public float translationSmoothing = 2.0f;
    public float rotationSmoothing = 5.0f;
    public Vector3 axis;
    public bool isLeftCam;
    public bool isRightCam;
    public bool isForwardLeftCam;
    public bool isForwardRightCam;
    public bool isBackRightCam;
    public bool isBackLeftCam;
    /// <summary>
    /// Start position of the rig, used as the floor or the offset in every placement rule.
    /// </summary>
    Vector3 beginPos;
	public Camera cam;

	Vector3 t;
	Vector3 p1, p2;
	float oldCamFov;
	Vector3 oldCamPosition;
	Quaternion oldCamRotation;
	/// <summary>
	/// Seconds since the last switch; drives the 0.5-second field-of-view blend in UpdateRightCam.
	/// </summary>
	float timeSinceSwitched;

	void Awake () {
		beginPos = transform.position;
		cam = GetComponentInChildren<Camera> ();
	}

	void Start () {
		target = BallInformationHolder.ballInfo.transform;
		beginPos = transform.position;
	}

	void LateUpdate()
    {
		// Without a ball target there is no zoom and no movement.
		if(target == null)
		{
			return;
		}
		calculateRequiredScale ();
		// The flags are checked in this order, so if several are set, only the first one counts.
		if (isLeftCam)
        {
            UpdateLeftCam();
        }
        else if (isRightCam)
        {
            UpdateRightCam();
        }
        else if (isForwardRightCam)
        {
            UpdateForwardRightCam();
        }
        else if (isForwardLeftCam)
        {
            UpdateForwardLeftCam();
        }
        else if (isBackRightCam)
        {
            UpdateBackRightCam();
        }
        else if (isBackLeftCam)
        {
            UpdateBackLeftCam();
        }
    }

	/// <summary>
	/// Measures the world height covered by the bottom 5% of the view at the ball's distance and
	/// eases the field of view toward fov * 0.72 / height, so that strip tends toward 0.72 units.
	/// Example: a height of 0.36 at fov 40 gives a goal of 80, approached at 3 * deltaTime per
	/// frame.
	/// </summary>
	float calculateRequiredScale() {
		Camera cam = GetComponentInChildren<Camera> ();
		if (target == null) {
			return 0;
		}
		float distanceFromTarget = Vector3.Distance (transform.position, target.position);
		p1 = cam.ViewportToWorldPoint(new Vector3(0,0,distanceFromTarget));
		p2 = cam.ViewportToWorldPoint(new Vector3(0,0.05f,distanceFromTarget));
		float screenSpace = Vector3.Distance (p1, p2);
		cam.fieldOfView = Mathf.Lerp (cam.fieldOfView, cam.fieldOfView * 0.72f/screenSpace, Time.deltaTime * 3);
		return  Vector3.Distance (p1, p2);
	}

    private void UpdateRightCam()
    {
		timeSinceSwitched += Time.deltaTime;
        t = target.position;
        // Each axis takes the larger of the scaled ball value and the start value. Example: ball
        // (10, 2, 13) and start (3, 1, -5) give the goal (5, 1, 5).
        t.x = t.x / 2 > beginPos.x ? t.x / 2 : beginPos.x;
        t.y = t.y / 4 > beginPos.y ? t.y / 4 : beginPos.y;
        t.z = beginPos.z + t.z / 1.3f;
		// Blends from the previous camera's field of view to the current one over 0.5 seconds,
		// since timeSinceSwitched * 2 reaches 1 at that point.
		cam.fieldOfView = Mathf.Lerp (oldCamFov, cam.fieldOfView, Mathf.Clamp01 (timeSinceSwitched * 2));

        // Lerp by deltaTime * smoothing covers a fraction of the remaining gap each frame, so the
        // rig eases in rather than jumps.
        transform.position = Vector3.Lerp(transform.position, t, Time.deltaTime * translationSmoothing);
        // Faces the ball position as returned by MyMath.clampY with the bounds 1.7 and 1000.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MyMath.clampY(target.position, 1.7f, 1000f) -
            transform.position), Time.deltaTime * rotationSmoothing);
    }

    private void UpdateLeftCam()
    {
        // Works on absolute x values and negates the result, mirroring the right-camera rule onto
        // the negative x side; beginPos.x stays positive from here on.
        beginPos.x = Mathf.Abs(beginPos.x);

        t = target.position;
        t.x = Mathf.Abs(t.x);

        t.x = t.x / 2 > beginPos.x ? t.x / 2 : beginPos.x;
        t.y = t.y / 4 > beginPos.y ? t.y / 4 : beginPos.y;
        t.z = beginPos.z + t.z / 1.3f;
        // Example: ball x -8 becomes 8, and 8 / 2 = 4 beats a start of 3, so the goal x is -4.
        t.x = -t.x;
        transform.position = Vector3.Lerp(transform.position, t, Time.deltaTime * translationSmoothing);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MyMath.clampY(target.position, 1.7f, 1000f) -
            transform.position), Time.deltaTime * rotationSmoothing);
    }

    private void UpdateForwardRightCam()
    {
        t = target.position;
        // Follows half of the ball's sideways offset from the start x and a quarter of its depth.
        // Example: ball x 6 and start x 2 give a goal x of 5.
        t.x = t.x * 0.5f + beginPos.x;
        t.y = t.y / 4 > beginPos.y ? t.y / 4 : beginPos.y;
        t.z = beginPos.z + t.z / 4;
        transform.position = Vector3.Lerp(transform.position, t, Time.deltaTime * translationSmoothing);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MyMath.clampY(target.position, 1.7f, 1000f) -
            transform.position), Time.deltaTime * rotationSmoothing);
    }

    private void UpdateForwardLeftCam()
    {
        beginPos.x = Mathf.Abs(beginPos.x);

        t = target.position;
        t.x = Mathf.Abs(t.x);

        // Same rule as the forward-right camera but on absolute values, negated below to place the
        // rig on the negative x side.
        t.x = t.x * 0.5f + beginPos.x;
        t.y = t.y / 4 > beginPos.y ? t.y / 4 : beginPos.y;
        t.z = beginPos.z + t.z / 4;
        t.x = -t.x;

        transform.position = Vector3.Lerp(transform.position, t, Time.deltaTime * translationSmoothing);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MyMath.clampY(target.position, 1.7f, 1000f) -
            transform.position), Time.deltaTime * rotationSmoothing);
    }

    private void UpdateBackRightCam()
    {
        t = target.position;
        // Adds a third of the ball's x and z to the start position.
        t.x = beginPos.x + t.x / 3;
        t.y = t.y / 4 > beginPos.y ? t.y / 4 : beginPos.y;
        t.z = beginPos.z + t.z / 3;
        transform.position = Vector3.Lerp(transform.position, t, Time.deltaTime * translationSmoothing);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MyMath.clampY(target.position, 1.7f, 1000f) -
            transform.position), Time.deltaTime * rotationSmoothing);
    }

    private void UpdateBackLeftCam()
    {
        t = target.position;
        // The test uses half of the ball's x, but the chosen value is x / 1.4. Example: ball x 10
        // and start 3 give 5 > 3, so the goal x is about 7.14.
        t.x = t.x / 2 > beginPos.x ? t.x / 1.4f : beginPos.x;
        t.y = t.y / 4 > beginPos.y ? t.y / 4 : beginPos.y;
        t.z = beginPos.z + t.z / 3;

        transform.position = Vector3.Lerp(transform.position, t, Time.deltaTime * translationSmoothing);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MyMath.clampY(target.position, 1.7f, 1000f) -
            transform.position), Time.deltaTime * rotationSmoothing);
    }

    public void OnEnable()
    {
		target = BallInformationHolder.ballInfo.transform;
		float cachedTranslationSmoothing = translationSmoothing;
		float cacheRotationSmoothing = rotationSmoothing;
		// Setting smoothing to 1 / deltaTime makes the lerp and slerp factors 1, so this one
		// LateUpdate places the rig and its rotation at their goals at once; the zoom step still
		// eases. The cached values are restored afterwards.
		translationSmoothing = 1f / Time.deltaTime;
		rotationSmoothing = 1f / Time.deltaTime;
		LateUpdate ();
		translationSmoothing = cachedTranslationSmoothing;
		rotationSmoothing = cacheRotationSmoothing;
    }


	/// <summary>
	/// Called before this camera becomes current. Only the right camera also jumps to the old
	/// camera's pose, so its follow starts from the previous view.
	/// </summary>
	public void setBeginingCamParameters(Camera switchingFromCamera) {
		timeSinceSwitched = 0;
		oldCamFov = switchingFromCamera.fieldOfView;
		oldCamPosition = switchingFromCamera.transform.position;
		oldCamRotation = switchingFromCamera.transform.rotation;
		if (isRightCam) {
			transform.position = oldCamPosition;
			transform.rotation = oldCamRotation;
		}
	}

}
