/*
 * Abstract cut-scene contract: CutSceneManager starts, updates and ends each scene, and polls
 * cutSceneEnded to learn when to end it.
 */
using UnityEngine;

public abstract class CutScene : MonoBehaviour {
	public bool canFinishCutScene;
	public bool cutSceneEnded;
	public bool hasShownCutScene;
	public abstract void UpdateCutScene ();
	public abstract void StartCutScene ();
	public abstract void EndCutScene ();
	public abstract void resetCutscene ();
}
