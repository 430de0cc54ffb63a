using UnityEngine;

//a path of cubic Bezier curves (points in local space: the first point, then three for each curve)
public class BezierSpline : MonoBehaviour {

	public Vector3[] points;

	public bool loop;

	public bool Loop {
		get { return loop; }
	}

	//the curve that t (0-1 over the whole spline) falls on, as the index of its first point; t becomes the curve's own 0-1
	private int curveAt (ref float t) {
		int curveCount = (points.Length - 1) / 3;
		if (t >= 1f) {
			t = 1f;
			return (curveCount - 1) * 3;
		}
		t = Mathf.Clamp01 (t) * curveCount;
		int i = (int)t;
		t -= i;
		return i * 3;
	}

	public Vector3 GetPoint (float t) {
		int i = curveAt (ref t);
		float u = 1f - t;
		return transform.TransformPoint (u * u * u * points [i] + 3f * u * u * t * points [i + 1] + 3f * u * t * t * points [i + 2] + t * t * t * points [i + 3]);
	}

	public Vector3 GetDirection (float t) {
		int i = curveAt (ref t);
		float u = 1f - t;
		Vector3 velocity = 3f * u * u * (points [i + 1] - points [i]) + 6f * u * t * (points [i + 2] - points [i + 1]) + 3f * t * t * (points [i + 3] - points [i + 2]);
		return (transform.TransformPoint (velocity) - transform.position).normalized;
	}
}
