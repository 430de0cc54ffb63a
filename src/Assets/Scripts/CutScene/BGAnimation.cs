/*
 * Moves this object in a small loop around its starting local position by driving both x and y
 * from one angle that advances 50 degrees per second.
 */
using UnityEngine;

public class BGAnimation : MonoBehaviour
{

	/// <summary>
	/// Local position read in Start; every frame's position is this value plus an offset, so the
	/// drift never builds up.
	/// </summary>
	private Vector3 initialPosition;
	private float startHeight;
	private float maxUpandDown=1;
	private float speed=50f;

	
	private float angle1=-90f;
	private float angle2=-90f;
	private float angle3=-90f;	
	private  float toRadians= Mathf.Deg2Rad;
	// Use this for initialization
	void Start ()
	{
		startHeight = this.transform.localPosition.y;
		initialPosition = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// At speed 50 one full cycle takes 360 / 50 = 7.2 seconds.
		angle1 += speed * Time.deltaTime;
		// Once the angle passes 300 it is pulled back by 360, which keeps the float small without
		// changing its sine.
		if (angle1 > (360-60)) {
			angle1 -= 360;			
		}
		
		// The offset is at most 0.5 / 30 ≈ 0.0167 on x and 0.2 / 30 ≈ 0.0067 on y, so at angle 90
		// the object sits at initialPosition + (0.0167, 0.0067, 0).
		this.gameObject.transform.localPosition = initialPosition + new Vector3 ((maxUpandDown/2) * Mathf.Sin (angle1 * toRadians)/30,( maxUpandDown/5) * Mathf.Sin (angle1 * toRadians)/30, 0);
	}
}
