/*
 * Places this object at its parent's world position each frame and mirrors x for left-handed
 * batsmen. A failure while reading handedness counts as right-handed.
 */
using UnityEngine;

public class ActualBattingAdjustmant : MonoBehaviour {
	public static ActualBattingAdjustmant aba;
	Vector3             t;
	bool                b;

	public ActualBattingAdjustmant () {}
	
	public void Awake(){
		aba = this;
	}
	
	public void Update(){

		try{
			b = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded;
		}catch{
			b=true;
		}
		if(b){
			transform.position = transform.parent.position;
		}else{
			t = transform.parent.position;
			// A parent at (1.5, 0, 3) gives (-1.5, 0, 3).
			t.x =-t.x;
			transform.position = t;
		}
	}
}
