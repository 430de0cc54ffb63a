/*
 * Shows the current batsman's profile panel over a slowly drifting camera shot before play.
 * StartCutScene reads the batsman and batting team from the current innings, moves on to the next
 * camera style and places the cutscene camera with switchCam, then fills the panel with
 * loadStrikerstats. UpdateCutScene nudges the camera each frame through updateCam and counts time
 * until the scene may end. EndCutScene hides the panel and releases the camera. batsman and team
 * must be set by StartCutScene before switchCam, updateCam or loadStrikerstats run, because all of
 * them read those fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentBatsmanStatsCutScene : CutScene {

	/// <summary>
	/// Assigned in Awake, so if several objects carry this script, the one that wakes last is the
	/// one other code reaches.
	/// </summary>
	public static CurrentBatsmanStatsCutScene instance;

	public GameObject cam;
	public Camera camera;
	public Player batsman;
	public Team team;
	/// <summary>
	/// Runs through styles 0 to 10. It starts at 0 and StartCutScene increments it before use, so
	/// the first shot is style 1; after style 10 the next run wraps back to 0.
	/// </summary>
	public int cameraStyle;
	string strikerType;

	public Text strikerName;
	public Text strikerTypeText;
	public Text age;
	public Text hunderds;
	public Text fifties;
	public Text strikeRate;
	public Image countryImage;
	public Image countryImageBg;

	public Animator batsmanStatAnimator;

	/// <summary>
	/// True while the panel is up; it gates the timer and the end test in UpdateCutScene.
	/// </summary>
	bool strikerStatsScreen;
	/// <summary>
	/// Seconds the panel has been up, or 3 after a click; only EndCutScene sets it back to 0.
	/// </summary>
	float strikerStatsScreenCounter;

	void Awake () {
		instance = this;
		// Taken from cam so that switchCam sets the field of view on the same object it moves.
		camera = cam.GetComponent<Camera> ();
	}

	void Start(){
		// Start clears these flags once; StartCutScene clears cutSceneEnded again on every run.
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		batsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
		team = Match.mmd.currentInnings.battingTeam;
		cutSceneEnded = false;
		strikerStatsScreen = true;
		// Random.Range with int bounds excludes the upper bound, so WalkNumber is 0 or 1.
		batsman.animator.SetInteger (AnHash.WalkNumber, Random.Range (0, 2));

		// Example: a run that follows style 10 gets 11, which wraps to 0.
		cameraStyle++;
		if (cameraStyle > 10)
			cameraStyle = 0;

		// switchCam reads batsman, so it must come after batsman is assigned above.
		switchCam (cameraStyle);

		CamManager.cm.activateCutSceneCam (cam);
		loadStrikerstats (batsman);
	}

	public override void UpdateCutScene () {
		updateCam (cameraStyle);

		if (strikerStatsScreen) {
			strikerStatsScreenCounter += Time.deltaTime;

			// A click sets the counter to exactly 3. The end test below is strictly greater than
			// 3, so the scene ends on the next frame, once deltaTime has been added. Without a
			// click it ends after just over 3 seconds.
			if (Input.GetMouseButtonUp (0)) {
				strikerStatsScreenCounter = 3;
			}
		}
		if (strikerStatsScreenCounter > 3 && strikerStatsScreen) {
			cutSceneEnded = true;
        }
	}

	public override void EndCutScene () {
		// strikersStatGone runs while batsman is still set and before the counter is cleared; it
		// also sets cutSceneEnded.
		strikersStatGone ();
		strikerStatsScreen = false;
		strikerStatsScreenCounter = 0f;
		CamManager.cm.deactivateCutSceneCam (cam);
		hasShownCutScene = true;
	}

	public override void resetCutscene() {
		Debug.Log ("CurrentBatsmanStatsCutScene: resetCutscene()");
		// Marks the scene finished and not yet shown, so it can be played again.
		cutSceneEnded = true;
		hasShownCutScene = false;
	}

	/// <summary>
	/// The panel slides in only for a batsman who has faced no deliveries; during the tutorial it
	/// also waits until the current over has at least one ball. The text fields are filled in every
	/// case. This method reads team, so StartCutScene must assign team first.
	/// </summary>
	public void loadStrikerstats (Player player) {
		if (player.deliveriesPlayed.Count < 1) {
            if (!TutorialManager.IsFTUEActive)
            {
                batsmanStatAnimator.gameObject.SetActive(true);
                batsmanStatAnimator.SetTrigger(AnHash.ComeFromRight);
            } else
            {
                if (Match.mmd.currentInnings.overManager.currentOver.balls.Count > 0)
                {
                    batsmanStatAnimator.gameObject.SetActive(true);
                    batsmanStatAnimator.SetTrigger(AnHash.ComeFromRight);
                }
			}
		}

		strikerStatsScreen = true;

        if (player.info.isRightHanded)
        {
            strikerTypeText.text = "Right Hand Batsman";
        }
        else
        {
            strikerTypeText.text = "Left Hand Batsman";
		}

		countryImage.sprite = team.flag;
		// In multiplayer the flag background is tinted by whether the batting side is your team;
		// otherwise it is reset to white and hidden.
		if (Match.mmd.isMultiplayerMatch) {
			countryImageBg.enabled = true;
			if (Match.mmd.currentInnings.battingTeam == Match.mmd.yourTeam)
				countryImageBg.color = LoadGameScenes.instance.mpYourTeamBgColor;
			else
				countryImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
		} else {
			countryImageBg.color = Color.white;
			countryImageBg.enabled = false;
		}

		strikerName.text = player.info.name;
		age.text = player.info.age.ToString ();
		hunderds.text = player.info.careerStats.centuries.ToString ();
		fifties.text = player.info.careerStats.fifties.ToString ();
		strikeRate.text = player.info.careerStats.battingAverage.ToString ();
	}

	/// <summary>
	/// Uses the same test as loadStrikerstats, so HideToRight is sent only when ComeFromRight would
	/// have been sent for that batsman.
	/// </summary>
	public void strikersStatGone() {
		cutSceneEnded = true;
		if (batsman.deliveriesPlayed.Count < 1) {
			if (!TutorialManager.IsFTUEActive)
			{
				batsmanStatAnimator.SetTrigger(AnHash.HideToRight);
			}
            else
            {
				if (Match.mmd.currentInnings.overManager.currentOver.balls.Count > 0)
				{
					batsmanStatAnimator.SetTrigger(AnHash.HideToRight);
				}
			}

		}
	}

	/// <summary>
	/// Each style sets a field of view and a fixed position, mirrored in x for a left-handed
	/// batsman, or in style 0 by bowlingSide, where -1 picks the negative side. Styles 0 to 3 aim
	/// with LookAt, and style 3 aims 1.251 above the batsman and 0.293 to the side. Styles 4 to 10
	/// set a fixed Euler rotation whose yaw is negated when the shot is mirrored.
	/// </summary>
	public void switchCam (int cameraStyle) {
		switch (cameraStyle) {
		case 0:
			camera.fieldOfView = 6.9f;
			cam.transform.position = new Vector3((int)BowlerManager.bm.bowlingSide  == -1 ? -5.11f : 5.11f, 2.9f, -44f);
			cam.transform.LookAt (new Vector3((int)BowlerManager.bm.bowlingSide  == -1 ? 2.08f : -2.08f, 0, 12.29f));
			break;
		case 1:
			camera.fieldOfView = 6.9f;
			cam.transform.position = new Vector3 (batsman.info.isRightHanded ? 2.37f : -2.37f, 1.85f, 31.17f);
			cam.transform.LookAt (new Vector3 (batsman.info.isRightHanded ? 0.376f : -0.376f, 0.759f, 9.92f));
			break;
		case 2:
			camera.fieldOfView = 9.9f;
			cam.transform.position = new Vector3 (batsman.info.isRightHanded ? -17.6f : 17.6f, 0.8f, 10.81f);
			cam.transform.LookAt (new Vector3 (0, 1.145f, 10.183f));
			break;
		case 3:
			camera.fieldOfView = 15.8f;
			cam.transform.position = new Vector3 ( batsman.info.isRightHanded ? 0.64f : -0.64f, 0.53f, -2.4f);
			cam.transform.LookAt (batsman.transform.position + Vector3.up * 1.251f + ( batsman.info.isRightHanded  ? Vector3.right * -0.293f : Vector3.right * 0.293f));
			break;
		case 4:
			camera.fieldOfView = 10.6f;
			cam.transform.position = new Vector3 ( batsman.info.isRightHanded  ? -16.9f : 16.9f, 1.44f, -6.19f);
			cam.transform.rotation = Quaternion.Euler(0.533f, batsman.info.isRightHanded ? -315.05f : 315.05f , 0f);
			break;
		case 5:
			camera.fieldOfView = 10.6f;
			cam.transform.position = new Vector3 ( batsman.info.isRightHanded  ? -14.19f : 14.19f, 1.91f, 28.07f);
			cam.transform.rotation = Quaternion.Euler(2.144f, batsman.info.isRightHanded ? -219.724f : 219.724f , 0f);
			break;
		case 6:
			camera.fieldOfView = 31.8f;
			cam.transform.position = new Vector3 ( batsman.info.isRightHanded  ? 2.18f : -2.18f, 1.26f, 18.69f);
			cam.transform.rotation = Quaternion.Euler(1.46f, batsman.info.isRightHanded ? -165.399f : 165.399f , 359.8f);
			break;
		case 7:
			camera.fieldOfView = 31.8f;
			cam.transform.position = new Vector3 ( batsman.info.isRightHanded  ? 2.61f : -2.61f, 5.17f, 21.89f);
			cam.transform.rotation = Quaternion.Euler(15.423f, batsman.info.isRightHanded ? -170.25f : 170.25f , 1.1535f);
			break;
		case 8:
			camera.fieldOfView = 31.8f;
			cam.transform.position = new Vector3 ( batsman.info.isRightHanded  ? -4.3f : 4.3f, 5.17f, 22.5f);
			cam.transform.rotation = Quaternion.Euler(15.42f, batsman.info.isRightHanded ? -194.47f : 194.47f , 0f);
			break;
		case 9:
			camera.fieldOfView = 31.8f;
			cam.transform.position = new Vector3 ( batsman.info.isRightHanded  ? -15.04f : 15.04f, 8.77f, 21.3f);
			cam.transform.rotation = Quaternion.Euler(17.736f, batsman.info.isRightHanded ? -222.3555f : 222.3555f , 356.4517f);
			break;
		case 10:
			camera.fieldOfView = 31.8f;
			cam.transform.position = new Vector3 ( batsman.info.isRightHanded  ? -6.3f : 6.3f, 4.2f, 2.2f);
			cam.transform.rotation = Quaternion.Euler(17.736f, batsman.info.isRightHanded ? -318.85f : 318.85f , 356.4572f);
			break;

		}
	}

	/// <summary>
	/// Called every frame, so each speed is in units per second. Style 0 drifts away from x = 0 at
	/// 1/5, style 1 at 1/12 along x, style 2 at 1/8 along z, and styles 3 to 9 at 1/18 along x.
	/// Styles 0 to 3 re-aim after moving, while 4 to 9 keep the rotation set by switchCam. Style 10
	/// has no branch, so that camera stays still.
	/// </summary>
	public void updateCam (int cameraStyle) {
		switch (cameraStyle) {
		case 0:
			// The direction follows the sign of the current x, so the camera keeps moving outward:
			// starting at x = 5.11, it reaches about 5.31 after one second.
			cam.transform.position = cam.transform.position + Vector3.right * (cam.transform.position.x > 0 ?  Time.deltaTime/5f: -Time.deltaTime/5f);
			cam.transform.LookAt (new Vector3((int)BowlerManager.bm.bowlingSide  == -1 ? 2.08f : -2.08f, 0, 12.29f));
			break;
		case 1:
			cam.transform.position = cam.transform.position + Vector3.right * (batsman.info.isRightHanded ?  Time.deltaTime/12f: -Time.deltaTime/12f);
			cam.transform.LookAt (new Vector3 (batsman.info.isRightHanded ? 0.376f : -0.376f, 0.759f, 9.92f));
			break;
		case 2:
			cam.transform.position = cam.transform.position + Vector3.forward * (batsman.info.isRightHanded ?  Time.deltaTime/8f: -Time.deltaTime/8f);
			cam.transform.LookAt (new Vector3 (0, 1.145f, 10.183f));
			break;
		case 3:
			cam.transform.position = cam.transform.position + Vector3.right * (batsman.info.isRightHanded ?  -Time.deltaTime/18f: Time.deltaTime/18f);
			cam.transform.LookAt (batsman.transform.position + Vector3.up * 1.251f + ( batsman.info.isRightHanded  ? Vector3.right * -0.293f : Vector3.right * 0.293f));
			break;
		case 4:
			cam.transform.position = cam.transform.position + Vector3.right * (batsman.info.isRightHanded ?  -Time.deltaTime/18f: Time.deltaTime/18f);
			break;
		case 5:
			cam.transform.position = cam.transform.position + Vector3.right * (batsman.info.isRightHanded ?  -Time.deltaTime/18f: Time.deltaTime/18f);
			break;
		case 6:
			cam.transform.position = cam.transform.position + Vector3.right * (batsman.info.isRightHanded ?  -Time.deltaTime/18f: Time.deltaTime/18f);
			break;
		case 7:
			cam.transform.position = cam.transform.position + Vector3.right * (batsman.info.isRightHanded ?  -Time.deltaTime/18f: Time.deltaTime/18f);
			break;
		case 8:
			cam.transform.position = cam.transform.position + Vector3.right * (batsman.info.isRightHanded ?  -Time.deltaTime/18f: Time.deltaTime/18f);
			break;
		case 9:
			cam.transform.position = cam.transform.position + Vector3.right * (batsman.info.isRightHanded ?  -Time.deltaTime/18f: Time.deltaTime/18f);
			break;
		}
	}
}
