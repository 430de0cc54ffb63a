/*
 * Spawns copies of the item prefabs evenly along a Bezier spline when the object awakes, parents
 * them here, and can turn each one to face along the curve.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {
	
	public BezierSpline spline;
	
	public int frequency;
	
	public bool lookForward;
	
	public Transform[] items;

	private void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		// An open spline divides by count minus one so the last item lands at t=1. A loop divides
		// by count because t=1 meets t=0. For example, frequency 2 with 3 items gives 6 copies
		// with a step of 0.2 when open.
		float stepSize = frequency * items.Length;
		if (spline.Loop || stepSize == 1) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1);
		}
		for (int p = 0, f = 0; f < frequency; f++) {
			for (int i = 0; i < items.Length; i++, p++) {
				Transform item = Instantiate(items[i]);
				Vector3 position = spline.GetPoint(p * stepSize);
				item.transform.localPosition = position;
				if (lookForward) {
					item.transform.LookAt(position + spline.GetDirection(p * stepSize));
				}
				item.transform.parent = transform;
			}
		}
	}
}
