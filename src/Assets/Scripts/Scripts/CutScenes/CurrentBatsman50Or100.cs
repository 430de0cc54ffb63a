/*
 * Plays a milestone moment for the batter picked by playerRole. It triggers a celebration
 * animation, places a close-up camera according to where the batter stands, and fills a panel with
 * runs, balls, boundaries and strike rate. UpdateCutScene drifts the camera each frame and counts
 * time until 3.3 seconds pass or the mouse button is released. It then hides the panel and marks
 * the cutscene ended. EndCutScene clears the animation triggers and releases the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentBatsman50Or100 : CutScene {

    public static CurrentBatsman50Or100 instance;

    public GameObject cam;
    public Camera camera;

    public Player batsman;
    public Team team;

    // Batsman Info
    public GameObject batsmanInfo;

    public  Text playername;
    public  Text runsScored;
    public  Text strikeRate;

    public  Text fours;
    public  Text sixes;



    // Bat Celebration
    public  int cameraStyle;
    public  string playerRole;
    string strikerType;
    /// <summary>
    /// True while the stats panel counts down; cleared when the timeout fires so the closing step
    /// runs once per showing.
    /// </summary>
    bool strikerStatsScreen;
     /// <summary>
     /// Seconds the panel has been visible, reset to 0 on timeout so the next showing starts from
     /// zero.
     /// </summary>
     float strikerStatsScreenCounter;

    void Awake()
    {   
        instance = this;
        // Cached once so the field of view can change each frame without a lookup; cam must carry
        // a Camera component.
        camera = cam.GetComponent<Camera>();
    }

    void Start()
    {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene()
    {

        // Only the exact string "Batsman0" picks the striker; any other value, null included,
        // picks the runner.
        if (playerRole == "Batsman0")
        {   

            batsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
        }
        else
        {
            batsman = Match.mmd.currentInnings.battingTeam.runner;
        }
        team = Match.mmd.currentInnings.battingTeam;

        cutSceneEnded = false;

        // initial run of golf clap etc
        strikerStatsScreen = true;

        //setting up animation for batsman Celebrating on his special knock
        if (batsman.hasCelebrated100)
        {
            batsman.animator.SetTrigger(AnHash.Play_FreeAnimations);
            batsman.animator.SetTrigger(AnHash.BT_Celebration);
            batsman.animator.SetInteger(AnHash.CelebrationNumber, 1);
        }
        else
        {
            batsman.animator.SetTrigger(AnHash.Play_FreeAnimations);
            batsman.animator.SetInteger(AnHash.CelebrationNumber, 0);
            batsman.animator.SetTrigger(AnHash.BT_Celebration);
        }



        // choosing camera angle according to batsman position
        Vector3 batsmanPosition = batsman.transform.position;
        // A batter at z 0 or above is framed by style 2 from the negative-z end. Below 0, the
        // bowler is reset and placed 3 units behind the batter and 0.2 to the side, facing +z,
        // before style 3 frames from the positive-z end.
        if (batsmanPosition.z >= 0f)
        {
            cameraStyle = 2;
            switchCam(cameraStyle);
        }
        else
        if (batsmanPosition.z < 0f)
        {
            BowlerManager.bm.currentBowler.resetPlayerMachine();
            Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.position = new Vector3(batsman.transform.position.x + 0.2f, batsman.transform.position.y, batsman.transform.position.z - 3f);
            Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.rotation = Quaternion.Euler(0, 0, 0);
            cameraStyle = 3;
            switchCam(cameraStyle);
        }


        // The camera is placed by switchCam before it is activated, so the first rendered frame
        // already shows the final framing.
        CamManager.cm.activateCutSceneCam(cam);

        // loading striker stats and also enabling batsmanInfo panel
        loadStrikerstats(batsman);

    }

    public override void UpdateCutScene()
    {
        // method to slow move the camera
        updateCam(cameraStyle);

        // first run to show batsman statss section
        if (strikerStatsScreen)
        {
            strikerStatsScreenCounter += Time.deltaTime;


            // Releasing the mouse button jumps the counter to exactly 3.3. The check below needs
            // strictly more, so the panel closes on the next frame, once another deltaTime has
            // been added.
            if (Input.GetMouseButtonUp(0))
                strikerStatsScreenCounter = 3.3f;

        }

        if (strikerStatsScreenCounter > 3.3f && strikerStatsScreen)
        {
            // Clearing the flag and the counter makes this block run once per showing and lets a
            // later showing count again from zero.
            cutSceneEnded = true;
            strikersStatGone(); ;
            strikerStatsScreen = false;
            strikerStatsScreenCounter = 0;
        }
    }

    public override void EndCutScene()
    {
        // Triggers stay set until the animator consumes them, so clearing them here stops a
        // celebration that has not played yet from starting later.
        batsman.animator.ResetTrigger(AnHash.Play_FreeAnimations);
        batsman.animator.ResetTrigger(AnHash.BT_Celebration);
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;
    }
    

    public override void resetCutscene()
    {
        Debug.Log("CurrentBatsman50Or100: resetCutscene()");

        cutSceneEnded = true;
        hasShownCutScene = false;
    }

    public void loadStrikerstats(Player player)
    {

        // Arms the countdown as well, so calling this on its own still shows the panel and later
        // closes it through UpdateCutScene.
        strikerStatsScreen = true;
        batsmanInfo.SetActive(true);

      
        playername.text = player.info.name;
        runsScored.text = player.runsScored.ToString() + "(" + player.ballsFaced + ")";
        fours.text = "4s : " + player.foursHit.ToString();
        sixes.text = "6s : " + player.sixesHit.ToString();
        // Integer arithmetic truncates: 57 runs off 40 balls gives 5700 / 40 = 142, shown as "SR :
        // 142%".
        strikeRate.text = "SR : " + ((player.runsScored*100)/player.ballsFaced)+ "%";

           
    }

    public void strikersStatGone()
    {
        cutSceneEnded = true;
        batsmanInfo.SetActive(false);
    }

    //forces player to face the batsman from fixed angle
    public  void switchCam(int cameraStyle)
    {

        // Cases 0 and 2 to 10 are handled; 1 and any other value leave the camera untouched.
        // Styles 2 and 3 sit on the x side opposite the batter and aim 1.145 units above the
        // batter's origin. Styles 4 to 10 use fixed poses mirrored across x by handedness.
        switch (cameraStyle)
        {
            case 0:
                break;


            // when batsman is on popping crease
            case 2:
                camera.fieldOfView = 6f;
                // A batter at x 0.5 puts the camera at (-11.2, 4, -31.17), and the 6 degree field
                // of view turns that distance into a tight close-up.
                cam.transform.position = new Vector3(batsman.transform.position.x >= 0f ? -11.2f : 11.2f, 4f, -31.17f);
                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.145f);
                break;


            // when batsman has come back to pop crease again
            case 3: //CutScenes/Bat_Selection/Camera_BatSelection/Backside/BatsmanCamera
                camera.fieldOfView = 6f;
                cam.transform.position = new Vector3(batsman.transform.position.x >= 0f ? -11.2f : 11.2f, 4f, 31.17f);
                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.145f);
                break;

            // over the wicket keeper head on
            case 4:
                camera.fieldOfView = 10.6f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -16.9f : 16.9f, 1.44f, -6.19f);
                cam.transform.rotation = Quaternion.Euler(0.533f, batsman.info.isRightHanded ? -315.05f : 315.05f, 0);
                break;

            // behind over the bowler
            case 5:
                camera.fieldOfView = 10.6f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -14.19f : 14.19f, 1.91f, 28.07f);
                cam.transform.rotation = Quaternion.Euler(2.144f, batsman.info.isRightHanded ? -219.724f : 219.724f, 0);
                break;
            // middle wicket camera
            case 6:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? 2.18f : -2.18f, 1.26f, 18.69f);
                cam.transform.rotation = Quaternion.Euler(1.46f, batsman.info.isRightHanded ? -165.399f : 165.399f, 359.8f);
                break;


            // keeper Stumps camera
            case 7:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? 2.61f : -2.61f, 5.17f, 21.89f);
                cam.transform.rotation = Quaternion.Euler(15.423f, batsman.info.isRightHanded ? -170.25f : 170.25f, 1.1535f);
                break;

            // over keepers head
            case 8:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -4.3f : 4.3f, 5.17f, 22.5f);
                cam.transform.rotation = Quaternion.Euler(15.42f, batsman.info.isRightHanded ? -194.47f : 194.47f, 0f);
                break;

            // over fielders head
            case 9:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -15.04f : 15.04f, 8.77f, 21.3f);
                cam.transform.rotation = Quaternion.Euler(17.736f, batsman.info.isRightHanded ? -222.3555f : 222.3555f, 356.4517f);
                break;

            // behind lower order batsman
            case 10:
                camera.fieldOfView = 31.8f;
                cam.transform.position = new Vector3(batsman.info.isRightHanded ? -6.3f : 6.3f, 4.2f, 2.2f);
                cam.transform.rotation = Quaternion.Euler(17.736f, batsman.info.isRightHanded ? -318.85f : 318.85f, 356.4572f);
                break; ;
        }
    }

    //moves the camera slowly according to batsman there by removing nausea
    public  void updateCam(int cameraStyle)
    {
        // Styles 1 to 3 narrow the field of view by 2 degrees a second while it is above 5.2. They
        // slide along x at 1/18 unit a second, in a direction set by the sign of the batter's x,
        // and keep aiming at the batter. From 6 degrees, reaching 5.2 takes about 0.4 seconds, and
        // a full 3.3 second showing moves the camera about 0.18 units. Styles 4 to 9 only slide
        // without re-aiming, and style 10 does not move.
        switch (cameraStyle)
        {
            // when batsman is running
            case 0:
                break;

            // batsman just came back to the crease
            case 1:
            case 2:
                if (camera.fieldOfView > 5.2f)
                {
                    camera.fieldOfView -= Time.deltaTime * 2f;
                }
                cam.transform.position += Vector3.right * ((batsman.transform.position.x <= 0f) ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.145f);
                break;

            // batsman on pop crease other side
            case 3:
                if (camera.fieldOfView > 5.2f)
                {
                    camera.fieldOfView -= Time.deltaTime * 2f;
                }
                cam.transform.position += Vector3.right * ((batsman.transform.position.x <= 0f) ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                cam.transform.LookAt(batsman.transform.position + Vector3.up * 1.145f);
                break;

            // over the wicket keeper head on
            case 4:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;

            // behind over the bowler
            case 5:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;
            // middle wicket camera
            case 6:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;


            // keeper Stumps camera
            case 7:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;

            // over keepers head
            case 8:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;

            // over fielders head
            case 9:
                cam.transform.position += Vector3.right * (batsman.info.isRightHanded ? -Time.deltaTime / 18 : Time.deltaTime / 18);
                break;
        }
    }
}
