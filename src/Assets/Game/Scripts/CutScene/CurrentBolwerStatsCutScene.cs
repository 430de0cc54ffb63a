/*
 * Shows the current bowler's profile panel while the bowler plays a short animation before a
 * delivery. StartCutScene parks the ball on the bowler's animation ball transform, fills the
 * panel, picks the next of four camera styles and starts a random TV animation. UpdateCutScene
 * drifts the camera and ends the scene after a timer or a click. EndCutScene releases the ball,
 * hides the panel and puts the bowler animator back in its normal state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentBolwerStatsCutScene : CutScene {

	public static CurrentBolwerStatsCutScene instance;

	public GameObject cam;
	public Camera camera;
	Player bowler;
	Team team;
	bool bowlerStatsScreen;
	float bowlerStatsScreenCounter;
	public int cameraStyle;

	public Text playerName;
	public Text type;
	public Text age;
	public Text wickets;
	public Text avg;
	public Text fiveWickets;
	public Image countryImage;
	public Image countryImageBg;

	public Animator bowlerStatAnimator;

	void Awake () {
		instance = this;
		camera = cam.GetComponent<Camera> ();
	}

	void Start(){
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		// The ball is reset and parented to this transform so that it follows it during the
		// animation; EndCutScene clears the parent.
		BallInformationHolder.ballInfo.resetRigidBall ();
		BallInformationHolder.ballInfo.transform.parent = Match.mmd.currentInnings.bowlingTeam.currentBowler.animationBallTransform;
		BallInformationHolder.ballInfo.transform.position = Match.mmd.currentInnings.bowlingTeam.currentBowler.animationBallTransform.position;
		team = Match.mmd.currentInnings.bowlingTeam;
		bowler = team.currentBowler;
		cutSceneEnded = false;
		bowlerStatsScreen = true;
		LoadBowlerStats ();

		// Runs through styles 0 to 3; the first run shows style 1.
		cameraStyle++;
		if (cameraStyle > 3)
			cameraStyle = 0;

		CamManager.cm.activateCutSceneCam (cam);

		switchCam (cameraStyle);
		Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger (AnHash.WalkNumber, Random.Range (0, 2));
		bowler.animator.SetInteger (AnHash.TvAnimation, BiasedRandom () );
		// Update(0.1f) advances the animator immediately, so the new TvAnimation value is applied
		// now instead of on the next animator tick.
		bowler.animator.Update (0.1f);
	}
	/// <summary>
	/// Random.Range(1, 4) gives 1, 2 or 3, and 2 is remapped to 4. The result is 1, 3 or 4 with
	/// equal chance, so TvAnimation 2 is never picked.
	/// </summary>
	public int BiasedRandom () {
		int rand = Random.Range (1, 4);
		if (rand == 2)
			return 4;

		return rand;
	}
	public override void UpdateCutScene () {
		updateCam (cameraStyle);
		if (bowlerStatsScreen) {
			bowlerStatsScreenCounter += Time.deltaTime;

			if (Input.GetMouseButtonUp (0)) {
				// The threshold here is 2 seconds, so a click that sets the counter to 3 ends the
				// scene in the same frame.
				bowlerStatsScreenCounter = 3;
			}
		}

		if (bowlerStatsScreenCounter > 2 && bowlerStatsScreen) {
			cutSceneEnded = true;
		}
	}

	public override void EndCutScene () {
		// The ball is detached first, so it stops following the bowler's transform.
		BallInformationHolder.ballInfo.transform.parent = null;
		bowlerStatGone ();
		bowlerStatsScreen = false;
		bowlerStatsScreenCounter = 0f;
		CamManager.cm.deactivateCutSceneCam (cam);
		hasShownCutScene = true;
	}

	public override void resetCutscene() {
		Debug.Log ("CurrentBolwerStatsCutScene: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
	}

	public void LoadBowlerStats () {
		// The panel slides in only for a bowler with no deliveries bowled, and never during the
		// tutorial; bowlerStatGone hides it under the same test.
		if (bowler.deliveriesBowled.Count == 0 && !TutorialManager.IsFTUEActive) {
			bowlerStatAnimator.gameObject.SetActive (true);
			bowlerStatAnimator.SetTrigger (AnHash.ComeFromRight);
		}

		if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.isRightHandedBowler) {
			type.text = "Right Arm Bowler";
		} else {
			type.text = "Left Arm Bowler";
		}

		countryImage.sprite = team.flag;
		if (Match.mmd.isMultiplayerMatch) {
			countryImageBg.enabled = true;
			if (Match.mmd.currentInnings.bowlingTeam == Match.mmd.yourTeam)
				countryImageBg.color = LoadGameScenes.instance.mpYourTeamBgColor;
			else
				countryImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
		} else {
			countryImageBg.color = Color.white;
			countryImageBg.enabled = false;
		}

		playerName.text = bowler.info.name;
		age.text = bowler.info.age.ToString ();
		avg.text = bowler.info.careerStats.bowlingAverage.ToString ();
		fiveWickets.text = bowler.info.careerStats.fiveWicketHall.ToString ();
	}

	public void bowlerStatGone () {
		cutSceneEnded = true;
		if (bowler.deliveriesBowled.Count == 0 && !TutorialManager.IsFTUEActive) {
			bowlerStatAnimator.SetTrigger (AnHash.HideToRight);
		}
		// TvAnimation 0 together with SkipTransition, forced through with Update(0.1f), takes the
		// bowler out of the TV animation at once.
		bowler.animator.SetInteger(AnHash.TvAnimation, 0);
		bowler.animator.SetTrigger(AnHash.SkipTransition);
		bowler.animator.Update (0.1f);
	}

	/// <summary>
	/// Offsets are relative to the bowler, and the x offset takes the sign of the bowler's x, so
	/// the camera stays on the bowler's side. Example: with the bowler at x = 1, style 0 places the
	/// camera at x = 10.432.
	/// </summary>
	public void switchCam (int cameraStyle) {
		switch (cameraStyle) {
		case 0:
			camera.fieldOfView = 4.8f;
			cam.transform.position = bowler.transform.position + new Vector3(bowler.transform.position.x > 0? (9.432f) : -9.432f, 1.3f, 13.41f);
			cam.transform.LookAt ( bowler.transform.position + Vector3.up * 1.4f);
			break;
		case 1:
			camera.fieldOfView = 4.8f;
			cam.transform.position = bowler.transform.position + new Vector3 (bowler.transform.position.x > 0? 1.432f : -1.432f, 2.34f, 23.41f);
			cam.transform.LookAt (bowler.transform.position + Vector3.up * 1.2f);
			break;
		case 2:
			camera.fieldOfView = 5f;
			cam.transform.position = bowler.transform.position + new Vector3(bowler.transform.position.x > 0? (18.837f) : -18.837f, 2.2f, 6.923f);
			cam.transform.LookAt (bowler.transform.position + Vector3.up * 1.333f);
			break;
		case 3:
			camera.fieldOfView = 10f;
			cam.transform.position = bowler.transform.position + new Vector3 (bowler.transform.position.x > 0? (1.181f) : -(1.181f), 2f, -13.5f);
			cam.transform.LookAt ( bowler.transform.position + Vector3.up * 1.28f);
			break;
		}
	}

	/// <summary>
	/// Per-frame drift in units per second: 1/7 along x for style 0, 1/8 along x for style 1, 1/8
	/// along z for style 2 and 1/7 along x for style 3. Each style re-aims at the same height it
	/// used in switchCam.
	/// </summary>
	public void updateCam (int cameraStyle) {
		switch (cameraStyle) {
		case 0:
			cam.transform.position = cam.transform.position + Vector3.right * (bowler.transform.position.x > 0? Time.deltaTime/7f : -Time.deltaTime/7f);
			cam.transform.LookAt ( bowler.transform.position + Vector3.up * 1.4f);
			break;
		case 1:
			cam.transform.position = cam.transform.position + Vector3.right * (bowler.transform.position.x > 0? Time.deltaTime/8f : -Time.deltaTime/8f);
			cam.transform.LookAt (bowler.transform.position + Vector3.up * 1.2f);
			break;
		case 2:
			cam.transform.position = cam.transform.position + Vector3.forward * (bowler.transform.position.x > 0? Time.deltaTime/8f : -Time.deltaTime/8f);
			cam.transform.LookAt ( bowler.transform.position + Vector3.up * 1.333f);
			break;
		case 3:
			cam.transform.position = cam.transform.position + Vector3.right * (bowler.transform.position.x > 0? Time.deltaTime/7f : -Time.deltaTime/7f);
			cam.transform.LookAt ( bowler.transform.position + Vector3.up * 1.28f);
			break;
		}
	}
}
