/*
 * Sways this object along a sine path by setting its local x and y directly each frame, with a z
 * that stays as it was.
 */
using UnityEngine;

public class BGAnimation1 : MonoBehaviour
{
	float startHeight;
	
	float maxUpandDown=1;
	float speed=50f;
	
	
	private float angle1=-90f;
	private float angle2=-90f;
	private float angle3=-90f;	
	private  float toRadians= Mathf.Deg2Rad;
	// Use this for initialization
	void Start ()
	{
		startHeight = this.transform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The angle advances 50 degrees per second and starts at -90.
		angle1 += speed * Time.deltaTime;
		// Past 300 degrees the angle drops by 360, which leaves the sine unchanged.
		if (angle1 > (360-60)) {
			angle1 -= 360;
			
		}
		
		// The position is absolute and not offset from the start: x spans ±0.2 and y ±0.111 around
		// the parent origin, so at angle 90 the result is (0.2, 0.111, current z).
		this.gameObject.transform.localPosition = new Vector3 (maxUpandDown/5 * Mathf.Sin (angle1 * toRadians), 
                                                                            maxUpandDown/9 * Mathf.Sin (angle1 * toRadians), this.transform.localPosition.z);
	}
}
