/*
 * Cut scene that replays up to ten deliveries from an earlier over as traced ball paths.
 * StartCutScene clears the players, the umpire and the live ball from view, switches to its own
 * camera and fills the panel. Each update starts the next delivery once the previous trace reaches
 * the batting wicket, extends the current trace and slowly zooms the camera. A click after 0.5
 * seconds, or 9 seconds in total, ends it, and EndCutScene restores the camera, players and ball.
 */
using System.Collections.Generic;
using UnityEngine;

public class HawkEyeCutScene : CutScene {

	public static HawkEyeCutScene instance;

	public GameObject cameraGO;
	Transform cameraTransform;
	Camera camera;
	public Material ballMaterial;
	public Transform camLocalPosition;
	public HawkeyePanel hawkeyePanel;
	public LineRenderer lineRenderer;
	/// <summary>
	/// Last sampled ball position; the far negative z lets the first wicket check for a new
	/// delivery pass.
	/// </summary>
	Vector3 ballZPosition = Vector3.forward * -100000;
	List<BallChar> bcList;
	public bool isRunning;
	float timer;
	Vector3 cameraResetPositionLocal;
	Quaternion cameraResetRotationLocal;
	/// <summary>
	/// True while a delivery's trace is still being drawn; StartNextBall waits for it to clear.
	/// </summary>
	public bool HawkEyeRunning = false;

	public Material[] m;
	LineRenderer[] lineRenderers;
	int ballIndex;
	void Awake () {
		instance = this;
		camera = cameraGO.GetComponent<Camera>();
		cameraTransform = cameraGO.transform;
		lineRenderer.gameObject.SetActive (false);
	}

	void Start () {
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		Match.mmd.currentInnings.battingTeam.currentBatsman.resetPlayerMachine ();
		Match.mmd.currentInnings.battingTeam.runner.resetPlayerMachine ();

		Match.mmd.currentInnings.battingTeam.currentBatsman.movePlayerOutOfStadium ();
		Match.mmd.currentInnings.battingTeam.runner.movePlayerOutOfStadium ();
		for (int i = 0; i < Match.mmd.currentInnings.bowlingTeam.rosterPlayers.Length; i++) {
			Match.mmd.currentInnings.bowlingTeam.rosterPlayers [i].movePlayerOutOfStadium ();
		}
		Umpire.ump.moveUmpireOutOfStadium ();

		BallInformationHolder.ballInfo.gameObject.SetActive (false);
		BounceAt.bt.hidePointer ();

		// The local pose is cached here so ResetCameraSettings can undo the zoom and snap done by
		// SwitchCam1.
		cameraResetPositionLocal = cameraTransform.localPosition;
		cameraResetRotationLocal = cameraTransform.localRotation;

		HawkEyeRunning = false;
		timer = 0;


		if(WicketCollider.wcl.glw.enabled) {
			WicketCollider.wcl.glw.enabled = false;
		} 
		lineRenderer.gameObject.SetActive (true);
		GameHUD.instance.hideGameHUD ();
		WicketCollider.wcl.resetWickets ();
		hawkeyePanel.showPanel (true);
		cutSceneEnded = false;
		CamManager.cm.activateCutSceneCam (cameraGO);
		// Reads the over list at index overNo - 2, so with overNo 3 the balls come from index 1.
		// The list is cut to ten to match the ten line renderers.
		bcList = Match.mmd.currentInnings.overManager.overs [Match.mmd.currentInnings.overManager.currentOver.overNo-1-1].balls;
		if(bcList.Count > 10) {
			bcList = bcList.GetRange (0, 10);
		}

		// Built once and reused on later runs: the scene's renderer plus nine copies under the
		// same parent, each taking m[i], so m needs at least ten materials.
		if (lineRenderers == null) {
			lineRenderers = new LineRenderer[10];
			lineRenderers [0] = lineRenderer;
			lineRenderers [0].material = m [0];
			lineRenderers [0].GetComponentInChildren<MeshRenderer> ().material = ballMaterial;
			for (int i = 1; i < lineRenderers.Length; i++) {
				lineRenderers [i] = UnityEngine.Object.Instantiate (lineRenderers [0], Vector3.zero, Quaternion.identity, lineRenderers [0].transform.parent);
				lineRenderers [i].material = m [i];
				lineRenderers [i].GetComponentInChildren<MeshRenderer> ().material = ballMaterial;
			}
		}
		hawkeyePanel.populate (bcList, Match.mmd.currentInnings.bowlingTeam.currentBowler.info.name, m);

		// Zero means no delivery has started yet; StartNextBall advances it on the first update.
		ballIndex = 0;
	}

	public override void UpdateCutScene () {
		timer += Time.deltaTime;
		// Runs before the trace step so that ballIndex - 1 names the delivery just started or
		// still drawing.
		StartNextBall (bcList);

		updateHawkEyeBall (lineRenderers[ballIndex-1]);
		if (timer > 0.5f) {
			// The 0.5-second guard keeps an early click from ending the scene at once.
			if (Input.GetMouseButtonDown (0) || timer > 9f) {
				GameHUD.instance.showGameHUD();
				hawkeyePanel.showPanel(false);
				lineRenderers [0].SetVertexCount (0);
				for (int i = 0; i < lineRenderers.Length; i++) {
					lineRenderers [i].gameObject.SetActive (false);
				}
				lineRenderer.gameObject.SetActive (false);
				cutSceneEnded = true;
			}
		}
		SwitchCam1 ();
	}

	void SwitchCam1 () {
		// The field of view shrinks by 2.8 degrees per second while above 46, which takes 5
		// seconds from 60. The camera then snaps to camLocalPosition at 25 degrees and stays there
		// on later frames.
		if (camera.fieldOfView > 46) {
			camera.fieldOfView -= 56f * Time.deltaTime * 0.05f;
		} else {
			cameraTransform.position = camLocalPosition.position;
			cameraTransform.rotation = camLocalPosition.rotation; 
			camera.fieldOfView = 25;
		}
	}

	public override void EndCutScene () {
		// The camera is reset before CamManager turns the main camera back on.
		ResetCameraSettings ();
		CamManager.cm.deactivateCutSceneCam (cameraGO);

		Match.mmd.currentInnings.battingTeam.currentBatsman.returnPlayerToStadium ();
		Match.mmd.currentInnings.battingTeam.runner.returnPlayerToStadium ();

		for (int i = 0; i < Match.mmd.currentInnings.bowlingTeam.rosterPlayers.Length; i++) {
			Match.mmd.currentInnings.bowlingTeam.rosterPlayers [i].returnPlayerToStadium ();
		}
		Umpire.ump.returnUmpireToStadium ();

		BallInformationHolder.ballInfo.gameObject.SetActive (true);
		hasShownCutScene = true;
	}

	public override void resetCutscene () {
		Debug.Log ("HawkEyeCutScene: resetCutscene()");
		this.cutSceneEnded = true;
		this.hasShownCutScene = false;
	}

	private void ResetCameraSettings () {
		cameraTransform.localPosition = cameraResetPositionLocal;
		cameraTransform.localRotation = cameraResetRotationLocal;
		camera.fieldOfView = 60f;
	}

	void StartNextBall (List<BallChar> bc) {
		// Starts a delivery only when the previous trace is done and ballIndex is within the list.
		// It asks BallDeliverer for that delivery's trajectory and clears its renderer.
		if (ballIndex < bc.Count && !HawkEyeRunning) {
			BallDeliverer.bd.MakeHawkEyeCalculations (bc [ballIndex]);
			lineRenderers [ballIndex].gameObject.SetActive (true);
			lineRenderers [ballIndex].positionCount = 0;
			HawkEyeRunning = true;
			frameNumber = 0;
			timeElapsed = 0;
			ballZPosition = Vector3.forward * -100000;
			hawkeyePanel.showSpeed (ballIndex);
			ballIndex++;
		}
	}

	int frameNumber;
	float timeElapsed;
	void updateHawkEyeBall (LineRenderer lr) {
		if (lr != null) {
			// Adds six 0.01-second samples per frame, so each frame shows 0.06 seconds of flight,
			// until the sampled z reaches the batting wicket. The trace then stops and the next
			// delivery may start.
			if (ballZPosition.z < StdPositions.s.battingWicket.position.z) {
				do {
					frameNumber++;
					lr.positionCount = frameNumber;
					timeElapsed = frameNumber * 0.01f;
					ballZPosition = BallDeliverer.bd.ballPositionAtTime (timeElapsed);
					lr.SetPosition (frameNumber-1, ballZPosition);
					lr.GetComponentInChildren<MeshRenderer>().transform.position = ballZPosition;
				} while(frameNumber % 6 != 0);
			} else {
				HawkEyeRunning = false;
			}
		}
	}
}
