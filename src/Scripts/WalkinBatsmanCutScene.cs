using UnityEngine;

//the new batsman walks out to the pitch after a wicket (queued by Innings after WalkoutBatsmanCutScene), the camera beside him
public class WalkinBatsmanCutScene : CutScene
{
    public static WalkinBatsmanCutScene instance;
    public GameObject cam;
    public Transform startPos;
    public Transform endPos;
    public float walkSpeed = 2.3f;
    public float screenTime = 2.5f;
    Player player;
    float screenTimeCounter;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene()
    {
        cutSceneEnded = false;
        screenTimeCounter = 0;
        player = Match.mmd.currentInnings.battingTeam.justCameToPitch;
        player.animator.speed = 1f;
        player.resetModelTransformOnly();
        player.transform.position = startPos.position;
        player.transform.rotation = Quaternion.LookRotation((endPos.position - startPos.position).normalized, Vector3.up);
        player.animator.SetTrigger(AnHash.Play_FreeAnimations);
        player.animator.SetInteger(AnHash.WalkNumber, 3);
        CamManager.cm.activateCutSceneCam(cam);
    }

    public override void UpdateCutScene()
    {
        screenTimeCounter += Time.deltaTime;
        player.transform.position = Vector3.MoveTowards(player.transform.position, endPos.position, walkSpeed * Time.deltaTime);
        cam.transform.position = player.transform.position + new Vector3(-6.35f, 1.4f, 2.81f);
        cam.transform.LookAt(player.transform.position + new Vector3(0, 1.40f, 0.1f));
        if (Input.GetMouseButton(0) && screenTimeCounter > 0.2f)
            screenTimeCounter = screenTime;
        if (screenTimeCounter >= screenTime)
            cutSceneEnded = true;
    }

    public override void EndCutScene()
    {
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;
    }

    public override void resetCutscene()
    {
        Debug.Log("WalkinBatsmanCutScene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
}
