/*
 * Outside replay, this moves the object each frame by the offset built up in from's local
 * position, then zeroes that offset.
 */
using UnityEngine;

public class ApplyRootMotion : MonoBehaviour {

	Vector3         zero = Vector3.zero;

	public Transform from;


	public ApplyRootMotion () {}
	void                    Update() {
		if(RecordManager.Instance && !RecordManager.Instance.isPlaying) {
			transform.position += from.localPosition;
			from.localPosition = zero;
		}
	}

}
