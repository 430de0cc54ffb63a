/*
 * Turns touch input into left and right swipe callbacks while parentObject is active. It stores
 * where a touch begins, and when the touch ends it compares the horizontal distance against
 * minSwipeDistX and picks a direction from the sign.
 */
using UnityEngine;
using UnityEngine.Events;

public class SwipeDetector : MonoBehaviour {

	public GameObject parentObject;

	public float minSwipeDistY;
	public float minSwipeDistX;

	/// <summary>
	/// One field serves all touches, so with several fingers the touch that began last supplies the
	/// start point for every ending touch.
	/// </summary>
	Vector2 startPos;

	public UnityAction onSwipeLeft;
	public UnityAction onSwipeRight;

	void Update () {

		if (parentObject.activeSelf) {
			if (Input.touchCount > 0) {
				foreach (Touch touch in Input.touches) {
					processTouch (touch);
				}
			}
		}
	}
	void processTouch(Touch touch){

		switch (touch.phase) {
		case TouchPhase.Began:
			startPos = touch.position;
			break;
		case TouchPhase.Ended:
			Vector3 horzDistTrav = new Vector3 (touch.position.x, 0, 0) - new Vector3 (startPos.x, 0, 0);
			// Only horizontal travel counts. A move exactly equal to minSwipeDistX is ignored.
			if (horzDistTrav.magnitude > minSwipeDistX) {

				float signX = Mathf.Sign (touch.position.x - startPos.x);
				if (signX > 0f) {
					rightSwipe ();
				} else if (signX < 0f) {
					leftSwipe ();
				}
			} 
			break;
		}
	}

	/// <summary>
	/// Replaces any callbacks set earlier rather than adding to them.
	/// </summary>
	public void addCallbackMethods(UnityAction onSwipeLeft,UnityAction onSwipeRight)
	{
		this.onSwipeLeft = onSwipeLeft;
		this.onSwipeRight = onSwipeRight;
	}
	void leftSwipe()
	{
		if(onSwipeLeft != null && onSwipeLeft.GetInvocationList().Length> 0)
		{
			onSwipeLeft ();
		}
	}
	void rightSwipe()
	{
		if (onSwipeRight != null && onSwipeRight.GetInvocationList().Length > 0) {
			onSwipeRight ();
		}
	}
}
