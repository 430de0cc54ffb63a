/*
 * Wraps an Animator so that parameter changes can be observed. Each Set call updates the
 * underlying Animator first, then reports the operation, parameter id and value to eventHandler if
 * one is assigned. Recording, playback and the time and speed properties pass straight through
 * without any notification.
 */
using UnityEngine;
using System;

public class AnimatorExtended : MonoBehaviour {
	public Action<AnimatorOperationType,int,object> eventHandler;
	public Animator                         baseAnimator;
	public AnimatorExtended () {}
	public void SetBool (int id, bool value){
		baseAnimator.SetBool(id,value);
		eventOccured(AnimatorOperationType.SETBOOL, id, value);
	}
	
	public void SetFloat (int id, float value){
		baseAnimator.SetFloat(id,value);
		eventOccured(AnimatorOperationType.SETFLOAT, id, value);
	}
	
	public void SetInteger (int id, int value){
		baseAnimator.SetInteger(id,value);
		eventOccured(AnimatorOperationType.SETINTEGER, id, value);
	}
	
	public void SetTrigger (int id){
		baseAnimator.SetTrigger(id);
		// Triggers carry no value, so 0 is reported in its place.
		eventOccured(AnimatorOperationType.SETTRIGGER, id, 0);
	}
	
	public void eventOccured(AnimatorOperationType animatorOperationType, int id, System.Object value){
		// With no subscriber the change still reaches the Animator; only the notification is
		// skipped.
		if (eventHandler != null) {
			eventHandler(animatorOperationType,id,value);
		}
	}
	
	public void StartRecording (int frameCount){
		baseAnimator.StartRecording(frameCount);
	}
	
	public void StopRecording (){
		baseAnimator.StopRecording();
	}
	
	public void StartPlayback (){
		baseAnimator.StartPlayback();
	}
	
	public void StopPlayback (){
		baseAnimator.StopPlayback();
	}
	
	/// <summary>
	/// The forwarded properties read and write the Animator directly, so changes made through them
	/// raise no event.
	/// </summary>
	public float playbackTime {
		get {
			return baseAnimator.playbackTime;
		}
		set {
			baseAnimator.playbackTime = value;
		}
	}
	
	public float recorderStartTime{
		
		get {
			return baseAnimator.recorderStartTime;
		}
		
		set {
			baseAnimator.recorderStartTime = value;
		}
	}
	
	public float recorderStopTime {
		
		get {
			return baseAnimator.recorderStopTime;
		}
		
		set {
			baseAnimator.recorderStopTime = value;
		}
	}
	
	public float speed {
		get {
			return baseAnimator.speed;
		}
		set {
			baseAnimator.speed = value;
		}
	}
}
