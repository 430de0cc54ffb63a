/*
 * Queues cut scenes and plays them one at a time. Each call to CutSceneManagerUpdate advances the
 * active scene, ends it once it flags cutSceneEnded, and starts the next queued scene in the same
 * call. It begins holding EmptyCutScene, which is already ended, so the first update with queued
 * scenes ends that placeholder first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CutSceneManager : MonoBehaviour {
	public static CutSceneManager csm;
	public CutScene activeCutScene;
	public bool scenesAvailableToShow;
	private bool finishedPresentingCutScenes;
	public List<CutScene> cutScenes = new List<CutScene>(10);
	void Awake () {
		csm = this;
	}

	void Start () {
		// Relies on EmptyCutScene.Awake having set instance, which Unity runs before any Start of
		// objects present at load.
		activeCutScene = EmptyCutScene.instance;
		activeCutScene.canFinishCutScene = true;
	}

	public void addCutScene (CutScene cs) {
		Debug.Log ("CutSceneManager :: addCutScene" + cs.name, this);
		// Duplicates are not checked here; containsInQueue tells whether a scene is already active
		// or waiting.
		cutScenes.Add (cs);
		scenesAvailableToShow = true;
	}

	/// <summary>
	/// This is not a Unity message, so it does nothing unless called. The recursive call after
	/// ending a scene lets the next queued one start in the same frame, and each level removes one
	/// queued scene, so the depth is bounded by the queue length.
	/// </summary>
	public void CutSceneManagerUpdate () {
		if (scenesAvailableToShow) {
			if (activeCutScene == null) {
				//switch to a new cut scene
				if (cutScenes.Count > 0) {
					activeCutScene = cutScenes [0];
					cutScenes.RemoveAt (0);
					activeCutScene.StartCutScene ();
				} else {
					// Reached with nothing active and an empty queue; clearing the flag stops
					// further work until addCutScene runs again.
					finishedPresentingCutScenes = true;
					scenesAvailableToShow = false;
				}
			} 

			if (activeCutScene != null) {
				if (activeCutScene.cutSceneEnded) {
					//perform cleanup on the active cut scene
					activeCutScene.EndCutScene ();
					activeCutScene = null;
					CutSceneManagerUpdate ();
				} else {
					activeCutScene.UpdateCutScene ();
				}
			}
		}
	}

	public void resetCutScenesAndManager(bool forcefullyEndActiveCutScene) {
		// The queue is cleared but scenesAvailableToShow is left as it was; with the argument
		// false, the active scene keeps running.
		cutScenes.Clear ();
		if (forcefullyEndActiveCutScene && activeCutScene != null) {
			activeCutScene.cutSceneEnded = true;
			activeCutScene.EndCutScene ();
			activeCutScene = null;
		}
	}

	public bool containsInQueue (CutScene cs) {
		return activeCutScene == cs || cutScenes.Contains (cs);
	}

}
