/*
 * Receives the bowler's animation events and turns them into footstep and wicketkeeper sounds and
 * the Player's throw-completed flag. Awake takes the Player from the parent and the Animator and
 * AudioSource from this object, so the hierarchy must provide them before any event fires.
 * Footsteps play either through the shared SfxPlayer or as one-shots on the local AudioSource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;

public class AnimationEventReciever : MonoBehaviour {
	Player                                                                  p;
	public Animator                                                         a;
	AudioSource                                                             audioSource;

	public AnimationEventReciever () {}
	
	void                                                            Awake(){
		p = transform.parent.GetComponent<Player>();
		audioSource = GetComponent<AudioSource>();
		a = GetComponent<Animator>();
	}
	
	//bowler animations
	public void                                                            ThrowEvent(){
		// The flag is raised at once; completedThrow decides whether it is lowered again.
		p.hasCompletedThrowEvent = true;
		StartCoroutine(completedThrow ());
	}

	public IEnumerator                      completedThrow() {
		// The GameManager one-shot flag splits the cases: the first throw after that flag is
		// cleared only sets the flag and leaves hasCompletedThrowEvent true. Every later throw
		// clears hasCompletedThrowEvent 0.5 s after the event. Nothing here resets the one-shot
		// flag.
		if (!GameManager.gm.runOnlyOnce_completedThrow) {
			GameManager.gm.runOnlyOnce_completedThrow = true;
			yield return null;
		} else {
			yield return new WaitForSeconds(0.5f);
			p.hasCompletedThrowEvent = false;
		}
	}

	public IEnumerator<float>                                               _completedThrow(){
		if(!GameManager.gm.runOnlyOnce_completedThrow) {
			GameManager.gm.runOnlyOnce_completedThrow = true;
			yield return Timing.WaitForOneFrame;
		} else {
			yield return Timing.WaitForSeconds (0.5f);
			p.hasCompletedThrowEvent = false;
		}
	}

	public void                                                             step1(){
		SfxPlayer.sp.playSound(SfxClips.sp.step1);
	}
	
	public void                                                             step2(){
		SfxPlayer.sp.playSound(SfxClips.sp.step2);
	}
	
	public void                                                             step3(){
		SfxPlayer.sp.playSound(SfxClips.sp.step3);
	}

	public void                                                             stepL() {
		// These one-shots bypass SfxPlayer, so the sound preference is checked here, and volume
		// 0.2 keeps footsteps quiet.
		if(Prefences.p.IsSoundActive()) {
			audioSource.PlayOneShot(SfxClips.sp.stepL,0.2f);
		}
	}
	
	public void                                                             stepR() {
		if(Prefences.p.IsSoundActive()) {
			audioSource.PlayOneShot(SfxClips.sp.stepR,0.2f);
		}
	}
	
	public void                                                             wkCaught(){
		SfxPlayer.sp.playSound(SfxClips.sp.keeperCaught);
	}
	
	public void                                                             wkStumps(){
		SfxPlayer.sp.playSound(SfxClips.sp.keeperStumps);
	}

	public void                                                             step(float t) {
		if(Prefences.p.IsSoundActive()) {
			// Reuses the left-foot clip at a tenth of stepL's volume.
			audioSource.PlayOneShot(SfxClips.sp.stepL,0.02f);
		}
	}
	
	public void                                                             setSpeed(float s) {
		a.speed = 1;
	}
}
