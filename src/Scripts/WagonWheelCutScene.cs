/*
 * Draws a wagon-wheel trace for each batted ball of the over stored at index overNo - 2, then
 * waits for a click to bring back the canvas and end. ShowWagonWheel makes one line object per
 * ball, and HawkEyeInitiation starts one HawkEye trace at a time. The shared WagonWheelRunning
 * flag keeps the traces in sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;


public class WagonWheelCutScene : CutScene
{
    public static WagonWheelCutScene instance;
    public GameObject cam;
    public GameObject Canvas;

    public GameObject WagonWheelHawkEye;

    public bool WagonWheelRunning = false;


    /// <summary>
    /// Holds one line-renderer object per ball; index 0 is the WagonWheelHawkEye template, and the
    /// rest are clones under the same parent.
    /// </summary>
    GameObject[] lr;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        cutSceneEnded = false;
        canFinishCutScene = false;
        ShowWagonWheel();

    }
    public override void StartCutScene()
    {
        Canvas.SetActive(false);
        cutSceneEnded = false;
        // set camera for hawk eye
        CamManager.cm.activateCutSceneCam(cam);
    }
    public override void UpdateCutScene()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Canvas.SetActive(true);
            cutSceneEnded = true;
        }

    }
    public override void EndCutScene()
    {
        CamManager.cm.deactivateCutSceneCam(cam);
        hasShownCutScene = true;

    }
    public override void resetCutscene()
    {
        Debug.Log("WagonWheelCutScene: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
    }

    void ShowWagonWheel()
    {
        //List of balls

        List<BallChar> bc = Match.mmd.currentInnings.overManager.overs[Match.mmd.currentInnings.overManager.currentOver.overNo - 1 - 1].balls;

        lr = new GameObject[bc.Count];
        lr[0] = WagonWheelHawkEye;
        for (int i = 1; i < lr.Length; i++)
        {
            lr[i] = Instantiate(lr[0], Vector3.zero, Quaternion.identity);
            lr[i].transform.SetParent(lr[0].transform.parent);

        }

        StartCoroutine(HawkEyeInitiation(bc, lr));


    }


    IEnumerator HawkEyeInitiation(List<BallChar> bc, GameObject[] lr)
    {
        int i = 0;
        // i advances only while no trace runs, so each trace finishes before the next starts;
        // balls not struck by the bat get no trace.
        while (i < bc.Count)
        {
            if (!WagonWheelRunning)
            {
                if (bc[i].isStruckByBat == true)
                    StartCoroutine(HawkEye(lr[i], bc[i]));
                i++;
            }
            yield return null;
        }
    }

    IEnumerator HawkEye(GameObject LineRendererforHawkEye, BallChar ball)
    {
        WagonWheelRunning = true;
        int i = 0;

        // Starting at z = -1000 makes the loop run at least once; it stops when the sample passes
        // the batting wicket's z.
        Vector3 ballZPosition = Vector3.forward * -1000;

        while (ballZPosition.z < StdPositions.s.battingWicket.position.z)
        {
            i++;
            LineRendererforHawkEye.GetComponent<LineRenderer>().SetVertexCount(i);
            // Samples every 0.01 s of flight, so vertex 6 is at 0.06 s.
            float timet = i * 0.01f;

            // this ball's path, then the deliverer's ball back: the Hawk-Eye, drawn meanwhile, reads it too
            BallChar shown = BallDeliverer.bd.ballChar;
            BallDeliverer.bd.MakeHawkEyeCalculations(ball);
            ballZPosition = BallDeliverer.bd.ballPositionAtTime(timet);
            BallDeliverer.bd.MakeHawkEyeCalculations(shown);

            LineRendererforHawkEye.GetComponent<LineRenderer>().SetPosition((i - 1), ballZPosition);
            LineRendererforHawkEye.GetComponent<LineRenderer>().GetComponentInChildren<MeshRenderer>().gameObject.transform.position = ballZPosition;

            // Draws six vertices per frame.
            if (i % 6 == 0)
                yield return null;
        }
        yield return null;
        // Clearing the flag lets HawkEyeInitiation move on to the next ball.
        WagonWheelRunning = false;
    }
}
