/*
 * Each frame, places this shadow where a ray from the ball along the light's forward direction
 * meets the horizontal plane y = projectAtY.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour {
	public Transform                        lightDirection;
	public float                            projectAtY = 0.02f;
	Vector3                                 pt = Vector3.zero;
	Vector3                                 a  = Vector3.zero;
	Vector3                                 b  = Vector3.zero;

	public BallShadow () {}

	
	void                                    Start() {
		lightDirection = LightDirectionForShadow.instance.transform;
	}
	
	void                                    Update() {
		//Calculate the projection of ball onto a plane parallel to ground.
		if(BallInformationHolder.ballInfo== null) return;
		lightDirection = LightDirectionForShadow.instance.transform;
		
		a = BallInformationHolder.ballInfo.transform.position;	
		b = lightDirection.forward.normalized;
		
		
		pt.y = projectAtY;	
		// These come from solving a.y + s*b.y = projectAtY for s and substituting. For example,
		// ball (0,1,0), b (0,-0.707,0.707) and height 0.02 give z = 0.98. b.y must be non-zero.
		pt.z = (a.z * b.y-a.y * b.z + projectAtY * b.z)/b.y;
		pt.x = (a.x * b.y-a.y * b.x + projectAtY * b.x)/b.y;
		
		transform.position = pt;
	}

}
