/*
 * Owns the current main camera and swaps between the gameplay, replay and cut-scene cameras by
 * toggling GameObjects. Each frame, Update picks gamePlayCam during replay playback, while exiting
 * to the menu, or in certain innings states. switchToCamera hands the outgoing camera to the
 * incoming CamMover before the swap, so the mover can start from the old view.
 */
using UnityEngine;

public class CamManager: MonoBehaviour {
	public Transform leftCam;
	public Transform rightCam;
	public Transform forwardCam;
	public Transform forwardLeftCam;	
	public Transform forwardRightCam;
	public Transform backwardCam;
	public Transform backRightCam;
	public Transform backLeftCam;
	public Transform fielderCamera;
	public Transform gamePlayCam;
	public Transform umpireCam;
	public Transform replayCam;

	public static CamManager cm;

	/// <summary>
	/// Each swap deactivates the camera recorded here, so this field has to match the view actually
	/// showing.
	/// </summary>
	public Camera currentMainCamera;

	
	public GameObject tempObject;
	public GameObject cutSceneCam;
	void Awake () {
		cm = this;
	}

	/// <summary>
	/// Ends with gamePlayCam active and recorded as the current camera.
	/// </summary>
	void Start () {
		currentMainCamera = gamePlayCam.GetComponent<Camera> ();
		currentMainCamera.gameObject.SetActive (false);
		gamePlayCam.gameObject.SetActive (true);
		currentMainCamera = gamePlayCam.GetComponent<Camera>();
	
	}

	public void activateCutSceneCam(GameObject cutSceneCam) {
		currentMainCamera.gameObject.SetActive (false);
		cutSceneCam.SetActive (true);
		// Stored so that deactivateCutSceneCam turns off this object rather than its own argument.
		this.cutSceneCam = cutSceneCam;
	}

	public void deactivateCutSceneCam(GameObject c) {
		currentMainCamera.gameObject.SetActive (true);
		cutSceneCam.SetActive (false);
	}

	public void activateReplayCam (GameObject replayCam) {
		replayCam.SetActive (true);
		currentMainCamera.gameObject.SetActive (false);
	}

	public void deactivateReplayCam (GameObject replayCam) {
		replayCam.SetActive (false);
		currentMainCamera.gameObject.SetActive (true);
	}

	public void Update () {
		// During replay or exit, the gameplay camera copies the replay camera's pose each frame
		// with a fixed 45-degree field of view before becoming current.
		if (RecordManager.Instance.isPlaying || PauseMenu.pm.gameIsExitingToMenu) {
			gamePlayCam.position = replayCam.position;
			gamePlayCam.rotation = replayCam.rotation;
			currentMainCamera.fieldOfView = 45;
			switchToCamera (gamePlayCam);
		} else if(GameManager.gm.currentState == "MatchRunning1") {
			if (Match.mmd.currentInnings.inningStates == "beginState_0") {
				switchToCamera (gamePlayCam);
			}

			if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5") {				
				switchToCamera (gamePlayCam);
			} else if(Match.mmd.currentInnings.inningStates == "ballReturningBack_6") {
				switchToCamera (gamePlayCam);
			} 
		}


	}

	/// <summary>
	/// Compares Camera components, so switching to the current camera does nothing. The incoming
	/// CamMover reads the old camera before currentMainCamera is replaced.
	/// </summary>
	void switchToCamera (Transform cam) {
		if (currentMainCamera != cam.GetComponent<Camera> ()) {
			currentMainCamera.gameObject.SetActive (false);
			cam.gameObject.SetActive (true);
			CamMover camMover = cam.GetComponent<CamMover> ();
			if (camMover != null) {
				camMover.setBeginingCamParameters (currentMainCamera);
			}
			currentMainCamera = cam.GetComponent<Camera> ();
		}
	}
}
