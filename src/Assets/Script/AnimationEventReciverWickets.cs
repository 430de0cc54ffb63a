/*
 * Animation events switch this object's GlowingWicket on when a collision plays and off when a
 * reset plays.
 */
using UnityEngine;

public class AnimationEventReciverWickets: MonoBehaviour {
    GlowingWicket gw;

    // Use this for initialization
    public void Awake() {
        gw = GetComponent<GlowingWicket>();
    }

    public void ResetAnimationEvent() {
        gw.enabled = false;
    }

    public void CollisionAnimationEvent() {
		gw.enabled = true;
    }

}
