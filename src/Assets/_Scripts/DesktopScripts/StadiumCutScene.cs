using UnityEngine;

//the fly-over of the stadium at the start of the match: its camera circles the ground for a few seconds, or until a tap
public class StadiumCutScene : CutScene {

	public static StadiumCutScene instance;
	public GameObject cam;
	public float duration = 5f;
	public float radius = 90f, height = 30f, degreesPerSecond = 20f;
	float t;

	void Awake () {
		instance = this;
	}

	void Start () {
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene () {
		cutSceneEnded = false;
		t = 0;
		CamManager.cm.activateCutSceneCam (cam);
	}

	public override void UpdateCutScene () {
		t += Time.deltaTime;
		cam.transform.position = Quaternion.Euler (0, t * degreesPerSecond, 0) * new Vector3 (0, height, -radius);
		cam.transform.LookAt (Vector3.zero);
		if ((Input.GetMouseButtonDown (0) && t > 0.2f) || t > duration)
			cutSceneEnded = true;
	}

	public override void EndCutScene () {
		CamManager.cm.deactivateCutSceneCam (cam);
		hasShownCutScene = true;
	}

	public override void resetCutscene () {
		Debug.Log ("StadiumCutScene: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
	}
}
