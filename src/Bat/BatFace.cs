/*
 * Exposes the bat's top and bottom edge transforms through the static bf, set in Awake, and stores
 * their starting world positions in Start as the previous positions.
 */
using UnityEngine;

public class BatFace : MonoBehaviour {
	public static BatFace       bf;
	public Transform            topEdge;
	public Transform            botEdge;
	public Vector3              topEdgeVelocity;
	public Vector3              botEdgeVelocity;
	Vector3                     topEdgePreviousPosition ;
	Vector3                     botEdgePreviousPosition ;
	
	public BatFace () {}
	void                        Awake(){
			bf = this;
	}
	
	void                        Start() {
		topEdgePreviousPosition = topEdge.position ;
		botEdgePreviousPosition = botEdge.position ;
		
	}
}
