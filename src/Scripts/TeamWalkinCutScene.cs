using UnityEngine;

//at the start of an innings the fielding side and the two batsmen walk out from the pavilion; Innings then puts them in place
public class TeamWalkinCutScene : CutScene
{
    public static TeamWalkinCutScene instance;
    public GameObject cam;
    public Transform startPos;
    public Transform endPos;
    public float walkSpeed = 2.3f;
    public float screenTime = 4f;
    Player[] players;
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

    //the fielders and the two batsmen, side by side at the pavilion gate, facing the pitch and walking
    public void createPlayers()
    {
        Innings inning = Match.mmd.currentInnings;
        Player[] fielders = inning.bowlingTeam.rosterPlayers;
        players = new Player[fielders.Length + 2];
        fielders.CopyTo(players, 0);
        players[fielders.Length] = inning.battingTeam.currentBatsman;
        players[fielders.Length + 1] = inning.battingTeam.runner;
        Vector3 forward = (endPos.position - startPos.position).normalized;
        Vector3 side = Vector3.Cross(Vector3.up, forward);
        for (int i = 0; i < players.Length; i++)
        {
            Player p = players[i];
            p.animator.speed = 1f;
            p.resetModelTransformOnly();
            p.transform.position = startPos.position + side * (i - players.Length / 2) * 1.2f;
            p.transform.rotation = Quaternion.LookRotation(forward, Vector3.up);
            p.animator.SetTrigger(AnHash.Play_FreeAnimations);
            p.animator.SetInteger(AnHash.WalkNumber, 1);
        }
    }

    public override void StartCutScene()
    {
        cutSceneEnded = false;
        screenTimeCounter = 0;
        createPlayers();
        CamManager.cm.activateCutSceneCam(cam);
    }

    public override void UpdateCutScene()
    {
        screenTimeCounter += Time.deltaTime;
        foreach (Player p in players)
            p.transform.position += p.transform.forward * walkSpeed * Time.deltaTime;
        cam.transform.LookAt(players[players.Length / 2].transform.position + Vector3.up * 1.4f);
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
        Debug.Log("TeamWalkinCutScene: resetCutscene()");
        cutSceneEnded = true;
        hasShownCutScene = false;
    }
}
