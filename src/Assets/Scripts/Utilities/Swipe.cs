/*
 * Turns touch input into at most one swipe per finger per touch. Each frame, Update clears the
 * static isSwipeAvailable flag and, while the pause panel is hidden, passes every touch to
 * processTouch. A Began touch is stored by finger id. Moved and Ended touches are measured against
 * that stored touch. The first time the distance exceeds minSwipeLength, the offset is written
 * into the shared static swipeGesture and the flag is raised, unless a modal panel is showing.
 * Readers must poll the flag in the same frame, because the next Update resets it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwipeGesture
{
	public Vector3 direction;
	public static Vector3 DOWN=new Vector3(0,-1f,0);


	/// <summary>
	/// The threshold acts as a cosine because both vectors are normalized; for example, 0.7 accepts
	/// directions within about 45 degrees.
	/// </summary>
	public bool IsInDirection (Vector3 direction, float magnitudeThreshold)
	{
		return Vector3.Dot (direction.normalized, this.direction.normalized) > magnitudeThreshold;
	}
}

public class Swipe : MonoBehaviour
{ 
	Touch beganT;
	Dictionary<int,Touch> began=new Dictionary<int, Touch>();
	Dictionary<int,Touch> moved=new Dictionary<int, Touch>();
	Dictionary<int,bool> isProcessed=new Dictionary<int, bool>();
	public static bool isSwipeAvailable;
	public float minSwipeLength = 50f;
	public static SwipeGesture swipeGesture=new SwipeGesture();
	Touch[] allTouches;
	int touchCount;

	static Swipe swipe;

	void Awake ()
	{
		swipe = this;
	}

	void Update ()
	{
		isSwipeAvailable = false;

		if (!PauseMenu.pm.pausePanel.activeSelf && Input.touchCount > 0) {
				foreach (Touch touch in Input.touches) {
					processTouch (touch);
				}
		}
	}

	public void processTouch (Touch t)
	{
		if (t.phase == TouchPhase.Began) {
			began [t.fingerId] = t;
			isProcessed [t.fingerId] = false;
		} else if (t.phase == TouchPhase.Moved) {
			touchPhasMovedCode (t);
		} else if (t.phase == TouchPhase.Ended) {
			touchPhasMovedCode (t);
			began.Remove (t.fingerId);
			moved.Remove (t.fingerId);
			isProcessed.Remove (t.fingerId);
		} else if (t.phase == TouchPhase.Canceled) {
			began.Remove (t.fingerId);
			moved.Remove (t.fingerId);
			isProcessed.Remove (t.fingerId);
		}
	}

	public void touchPhasMovedCode (Touch t)
	{
		if (!moved.ContainsKey (t.fingerId)) {
			moved.Add (t.fingerId, t);
		}
		if (!began.TryGetValue (t.fingerId, out beganT))
			return;

		if (!isProcessed [t.fingerId])
			if (Vector3.Distance (t.position, beganT.position) > minSwipeLength) {
				isProcessed [t.fingerId] = true;
				swipeGesture.direction = t.position - beganT.position;
				isSwipeAvailable = true;

				Debug.Log ("_Swipe_Generated_" + swipeGesture.direction, this);
				if ((ModalPanel.Instance () != null) && ModalPanel.Instance ().modalPanelObject.activeSelf) {
					isSwipeAvailable = false;
				}
			}
	}

	public void Start ()
	{
		// This replaces the Inspector value with a quarter of the screen's dots per inch, so 160
		// dpi gives 40 pixels.
		minSwipeLength = (float)(Screen.dpi / 4.0);
	}

	public static void SetActive(bool state) {
		swipe.gameObject.SetActive (state);
	}
}
