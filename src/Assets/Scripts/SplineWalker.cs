/*
 * Moves this object along a Bezier spline each frame by advancing a 0 to 1 progress value by
 * elapsed time over duration. At the end it stops, wraps or bounces back, depending on mode.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour {
	
	public BezierSpline spline;

	public float duration;
	
	public bool lookForward;
	
	public SplineWalkerMode mode;
	
	private float progress;
	private bool goingForward = true;

	private void Update () {
		if (goingForward) {
			progress += Time.deltaTime / duration;
			if (progress > 1f) {
				if (mode == SplineWalkerMode.Once) {
					progress = 1f;
				}
				else if (mode == SplineWalkerMode.Loop) {
					// Keeps the overshoot, so 1.03 becomes 0.03.
					progress -= 1f;
				}
				else {
					// For any other mode it reflects the overshoot and reverses, so 1.05 becomes
					// 0.95. The backward branch reflects at 0 in the same way.
					progress = 2f - progress;
					goingForward = false;
				}
			}
		}
		else {
			progress -= Time.deltaTime / duration;
			if (progress < 0f) {
				progress = -progress;
				goingForward = true;
			}
		}
		Vector3 position = spline.GetPoint(progress);
		transform.localPosition = position;
		if (lookForward) {
			transform.LookAt(position + spline.GetDirection(progress));
		}
	}
}
