/*
 * Singleton that drives a pointer through its legacy Animation component. startAnimating and
 * stopAnimating play the rotating or stopped clip and record the choice in a State flag, and
 * showPointer and hidePointer toggle the animation's GameObject.
 */
using UnityEngine;

public class BounceAt : MonoBehaviour {

	public static BounceAt bt;
	bool beginAnimation = false;
	public Animator arrowTranslationAnimator;
	public Animation animation;
	public AnimationClip rotating;
	public AnimationClip stopped;
	State isAnimating;

	public GameObject FTUEpointer;
	/// <summary>
	/// Awake leaves the pointer stopped and hidden until showPointer is called.
	/// </summary>
	public void Awake () {
		bt = this;
		isAnimating = new State ();
		stopAnimating ();
		hidePointer ();
	}

	public void updateAnimation(float playTime) {
	}

	public void startAnimating () {
		animation.Play (rotating.name);
		isAnimating.b = true;
	}

	public void stopAnimating () {
		animation.Play (stopped.name);
		isAnimating.b = false;
	}


	public void showPointer () {
		animation.gameObject.SetActive (true);
	}

	public void hidePointer () {
		animation.gameObject.SetActive (false);
	}

}
