/*
 * Plays the walk-off scene for a dismissed batsman and fills a scorecard panel with that batsman's
 * figures. StartCutScene may show an interstitial ad, switches to the scene camera, places the
 * dismissed player at the first start marker facing the first end marker, and writes runs, balls,
 * boundaries, strike rate, fall of wicket and dismissal text. UpdateCutScene then walks the player
 * toward the end marker each frame while the camera follows. After 2.5 seconds, or a tap, it snaps
 * the player to the end marker and sets cutSceneEnded. EndCutScene releases the camera and hides
 * the panel, and resetCutscene marks the scene as ended and not shown.
 */
using UnityEngine;
using UnityEngine.UI;


public class WalkoutBatsmanCutScene : CutScene
{
    /// <summary>
    /// Set in Awake so other code can reach the scene through this static field; a second instance
    /// would replace it.
    /// </summary>
    public static WalkoutBatsmanCutScene instance;
    public Player PlayerOut;
    public GameObject cam;
    public GameObject[] startPos;
    public GameObject[] endPos;
    /// <summary>
    /// Only element 0 is read, and createPlayers overwrites the array with 1.8 before every walk.
    /// </summary>
    public float[] speed = new float[] { 1.3f };
    public GameObject outbatsmanStat;
    public Text batsmanName;
    public Text batsmanRuns;
    public Text batsmanBalls;
    public Text batsman4s;
    public Text batsman6s;
    public Text batsmanSR;
    public Text batsmanFOW;
    public Text batsmnaType;
    public Text outField;
    public Image flag;
    public Image countryImageBg;
    /// <summary>
    /// Seconds since StartCutScene; UpdateCutScene ends the scene once this passes 2.5.
    /// </summary>
    public float screenTimeCounter = 0;
    public int camStyle;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        outbatsmanStat.SetActive(false);
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    /// <summary>
    /// Takes the batting side's dismissedPlayer, resets its model transform, sets the
    /// device-specific model parts, puts it on startPos[0] facing endPos[0], starts walk animation
    /// 3 and rebuilds the model from its model definition. It must run before UpdateCutScene, which
    /// moves PlayerOut every frame.
    /// </summary>
    public void createPlayers()
    {
        speed = new float[] { 1.8f };
        PlayerInfo[] bp = Match.mmd.yourTeam.rosterPlayerInfos;

        PlayerOut = Match.mmd.currentInnings.battingTeam.dismissedPlayer;

        PlayerOut.animator.speed = 1f;
        PlayerOut.resetModelTransformOnly();
        if (CustomBuildSettings.isForHighEndDevices)
        {
            PlayerOut.playerRenderer.helmet.gameObject.SetActive(true);
        }
        else
        {
            PlayerOut.playerRenderer.LowEndDevices_Bowler.SetActive(false);
            PlayerOut.playerRenderer.LowEndDevices_Keeper.SetActive(false);
            PlayerOut.playerRenderer.LowEndDevices_Batsman.SetActive(true);
        }
        PlayerOut.transform.position = startPos[0].transform.position;
        // Facing is the unit direction from the start marker to the end marker with world up, the
        // same direction UpdateCutScene moves along, so the player walks forward.
        PlayerOut.transform.rotation = Quaternion.LookRotation((endPos[0].transform.position - startPos[0].transform.position).normalized, Vector3.up);
        PlayerOut.animator.SetTrigger(AnHash.Play_FreeAnimations);
        PlayerOut.animator.SetInteger(AnHash.WalkNumber, 3);

        PlayerOut.playerRenderer.refreshModel();
        PlayerOut.createPlayer(AllModelDefinations.amd.getModelDefination(PlayerOut.info.modelDefinationPrefabName)) ;
        
        // Re-applied after createPlayer so that on low-end devices the batsman variant is the one
        // left active once the model has been rebuilt.
        if (!CustomBuildSettings.isForHighEndDevices)
        {
            PlayerOut.playerRenderer.LowEndDevices_Bowler.SetActive(false);
            PlayerOut.playerRenderer.LowEndDevices_Keeper.SetActive(false);
            PlayerOut.playerRenderer.LowEndDevices_Batsman.SetActive(true);
        }
       
    }

    void endTween()
    {
        gameObject.SetActive(false);
    }

    public override void StartCutScene()
    {
        #region ads

        // Ad block runs only outside the tutorial, with a network connection, when the remote
        // numbers loaded successfully, and when the AI is batting.
        if (!TutorialManager.IsFTUEActive && Application.internetReachability !=
                     NetworkReachability.NotReachable)
        {
            if (NSDK.instance.getNumbers.isSuccess)
            {
                if (Match.mmd.currentInnings.isAIBatting)
                {
                    // isNewOver is true when the current over has no balls yet and the previous
                    // over number is a multiple of ad_after_over; with ad_after_over 5, the start
                    // of the over after over 5 counts.
                    bool isNewOver = Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0 && Match.mmd.currentInnings.overManager.currentOver.previousOver.overNo % NSDK.instance.getNumbers.ad_after_over == 0;

                    // Shows the ad when wickets fallen is a multiple of ad_after_wicket, for
                    // example 4 wickets with ad_after_wicket 2, unless isNewOver is true.
                    if (Match.mmd.currentInnings.wicketsFallen % NSDK.instance.getNumbers.ad_after_wicket == 0 && !isNewOver)
                    {
                        BeltarixSDKML.instance.interstitialAdSpotLocation = "BatsmanOut";
                        BeltarixSDKML.instance.showInterstitial();
                    }
                }
            }
        }



        #endregion
      




        cutSceneEnded = false;

        gameObject.SetActive(true);
        CamManager.cm.activateCutSceneCam(cam);
        createPlayers();
        outbatsmanStat.SetActive(true);

        flag.sprite = Match.mmd.currentInnings.battingTeam.flag;

        if (Match.mmd.isMultiplayerMatch)
        {
            countryImageBg.enabled = true;

            if (Match.mmd.currentInnings.battingTeam == Match.mmd.yourTeam)
                countryImageBg.color = LoadGameScenes.instance.mpYourTeamBgColor;
            else
                countryImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
        }
        else
        {
            countryImageBg.color = Color.white;
            countryImageBg.enabled = false;
        }

        batsmanName.text = string.Empty + Match.mmd.currentInnings.battingTeam.dismissedPlayer.info.name;
        batsmanRuns.text = string.Empty + Match.mmd.currentInnings.battingTeam.dismissedPlayer.runsScored;
        batsmanBalls.text = string.Empty + Match.mmd.currentInnings.battingTeam.dismissedPlayer.ballsFaced;


        // Fours and sixes are counted from the dismissed batsman's deliveriesPlayed list rather
        // than taken from stored totals.
        int sixes = 0;
        int fours = 0;
        foreach (BallChar ball in Match.mmd.currentInnings.battingTeam.dismissedPlayer.deliveriesPlayed)
        {
            if (ball.isFour)
                fours++;
            if (ball.isSix)
                sixes++;
        }

        batsman4s.text = fours.ToString();
        batsman6s.text = sixes.ToString();
        // Strike rate is runs per ball times 100, unrounded: 27 runs off 18 balls gives 150.
        batsmanSR.text = (((float)Match.mmd.currentInnings.battingTeam.dismissedPlayer.runsScored / (float)Match.mmd.currentInnings.battingTeam.dismissedPlayer.ballsFaced) * 100.0f).ToString();

        // Reads as the score at the last delivery over the number of wickets recorded, for example
        // 87/3.
        batsmanFOW.text = Match.mmd.currentInnings.overManager.lastBall.scoreTillThisDelivery + "/" + Match.mmd.currentInnings.overManager.fowDeliveries.Count;
        batsmnaType.text = Match.mmd.currentInnings.battingTeam.dismissedPlayer.info.isRightHanded ? "Right Hand Batsman" : "Left Hand Batsman";

        string field = string.Empty;
        // The catcher is appended only when the last ball is a wicket of type CATCH, giving text
        // like " b  BOWLER   c  FIELDER"; any other dismissal shows just the bowler.
        if (Match.mmd.currentInnings.overManager.lastBall.isWicket && Match.mmd.currentInnings.overManager.lastBall.outType == OUT_TYPE.CATCH)
        {
            field = " c  " + Match.mmd.currentInnings.overManager.lastBall.fieldedBy.info.name.ToUpper();
        }

        outField.text = " b  " + Match.mmd.currentInnings.bowlingTeam.currentBowler.info.name.ToUpper() + "  " + field;

        screenTimeCounter = 0;

        // The random pick is replaced by 0 on the next line, so the camera style here is always 0.
        camStyle = Random.Range(0, 2);
        camStyle = 0;
        camSwitch(camStyle);
    }

    public override void UpdateCutScene()
    {
        screenTimeCounter += Time.deltaTime;
        // Moves along the unit start-to-end direction at 2 × speed[0] units per second; with speed
        // 1.8 that is 3.6 units per second, about 9 units before the 2.5-second cut.
        PlayerOut.transform.position += (endPos[0].transform.position - startPos[0].transform.position).normalized * Time.deltaTime * 2.0f * speed[0];


        camUpdate(camStyle);

        // A held mouse button or touch after 0.2 seconds sets the counter to 6, past the 2.5
        // limit, so the end branch below runs in the same frame.
        if (Input.GetMouseButton(0) && screenTimeCounter>0.2f)
        {
            screenTimeCounter = 6;
        }

        if (screenTimeCounter > 2.5)
        {
            // Snaps to the end marker whether or not the walk reached it, so the final position
            // does not depend on frame timing.
            PlayerOut.transform.position = endPos[0].transform.position;
            cutSceneEnded = true;
        }
        // Applied every frame on low-end devices so only the batsman variant of the model stays
        // active during the walk.
        if (!CustomBuildSettings.isForHighEndDevices)
        {
            PlayerOut.playerRenderer.LowEndDevices_Bowler.SetActive(false);
            PlayerOut.playerRenderer.LowEndDevices_Keeper.SetActive(false);
            PlayerOut.playerRenderer.LowEndDevices_Batsman.SetActive(true);
        }
     }

    public override void EndCutScene()
    {
        CamManager.cm.deactivateCutSceneCam(cam);

        outbatsmanStat.SetActive(false);

        // hasShownCutScene stays true until resetCutscene clears it.
        hasShownCutScene = true;
    }

    public override void resetCutscene()
    {
        Debug.Log("WalkoutBatsmanCutScene: resetCutscene()");
        // Also sets cutSceneEnded, so a reset scene reads as finished rather than running.
        cutSceneEnded = true;
        hasShownCutScene = false;
    }

    /// <summary>
    /// Places the camera at offset (-6.35, 1.4, -2.81) from the player and aims it 1.4 units above
    /// the player's position; both styles use the same placement.
    /// </summary>
    void camSwitch(int camStyle)
    {
        switch (camStyle)
        {
            case 0:
                cam.transform.position = PlayerOut.transform.position + new Vector3(-6.35f, 1.4f, -2.81f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0, 1.40f, -0.1f));
                break;
            case 1:
                cam.transform.position = PlayerOut.transform.position + new Vector3(-6.35f, 1.4f, -2.81f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0, 1.40f, -0.1f));
                break;
        }
    }

    /// <summary>
    /// Same placement as camSwitch, repeated each frame so the camera tracks the walking player.
    /// </summary>
    void camUpdate(int camStyle)
    {
        switch (camStyle)
        {
            case 0:
                cam.transform.position =  PlayerOut.transform.position + new Vector3(-6.35f, 1.4f, -2.81f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0, 1.40f, -0.1f));
                break;
            case 1:
                cam.transform.position = PlayerOut.transform.position + new Vector3(-6.35f, 1.4f, -2.81f);
                cam.transform.LookAt(PlayerOut.transform.position + new Vector3(0, 1.40f, -0.1f));
                break;
        }
    }
}
