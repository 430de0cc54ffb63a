/*
 * Turns umpire animation events into commentary sounds through SfxPlayer and keeps a separate
 * shadow object active only while this component is enabled.
 */
using UnityEngine;

public class AnimationEventsUmpire : MonoBehaviour {
	public    GameObject                    shadowGO;
	AudioSource                             audioSource;
	public AnimationEventsUmpire () {}
	void Awake(){
	}
	
	public void OnEnable(){
		// The shadow is on another GameObject, so its visibility follows this component's enable
		// state.
		shadowGO.SetActive(true);
	}
	
	public void OnDisable(){
		shadowGO.SetActive(false);
	}
	
	public void Six(){
		SfxPlayer.sp.playSound(SfxClips.sp.commSix);
	}
	
	public void Four(){
		SfxPlayer.sp.playSound(SfxClips.sp.commFour);
	}
	
	public void Wide(){
		SfxPlayer.sp.playSound(SfxClips.sp.commWide);
	}
	
	public void FreeHit(){
		
	}
	
	public void NoBall(){
		SfxPlayer.sp.playSound(SfxClips.sp.commNoBallSignal);
	}
	
	public void Out(){
		SfxPlayer.sp.playSound(SfxClips.sp.commOut);
	}
}
