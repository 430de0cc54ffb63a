/*
 * Shows a batting timing marker and moves its pointer along z to follow the ball. Update hides the
 * panel while the AI bats. In "balldelivered_3" it shows the pointer and sets its z to either the
 * swipe position or the ball's current z. In "ballHitTravelling_5" it hides the panel after a
 * short countdown. Callers reset the marker through beginState, bowlerRunningState and
 * UmpireState.
 */
using UnityEngine;

public class TimingMarker : MonoBehaviour
{

    public Transform timingMarkerPointer;
    public UnityEngine.UI.Image MarkerPointer;
    public CanvasGroup timingMarkerPanel;
    public static TimingMarker tm;
    Color tempMarkerClr;
    Vector3 startPosition;




    public float countDown;
    void Awake()
    {
        tm = this;
        // The pointer and the panel start invisible, and the pointer's start position is saved so
        // bowlerRunningState can put it back.
        tempMarkerClr = MarkerPointer.color;
        tempMarkerClr.a = 0;
        MarkerPointer.color = tempMarkerClr;
        timingMarkerPanel.alpha = 0;
        startPosition = timingMarkerPointer.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Match.mmd.currentInnings.isAIBatting)
        {
            timingMarkerPanel.alpha = 0;
            return;
        }




        // The state names are compared as exact strings.
        if (Match.mmd.currentInnings.inningStates == "balldelivered_3")
        {
            timingMarkerPanel.alpha = 1;

            tempMarkerClr.a = 255;
            MarkerPointer.color = tempMarkerClr;
            // After a scoring swipe the pointer takes the z of the ball at swipe time; otherwise
            // it follows the ball's current z.
            if (ShotSelector.ss.maxShotScore > 0)
            {
                // The pointer's z is only updated while it is at most 7.3.
                if (timingMarkerPointer.position.z <= 7.3f)
                {
                    timingMarkerPointer.position = MyMath.setZ(timingMarkerPointer.position, BallInformationHolder.ballInfo.ballPositionWhenSwiped.z);
                }
                else
                {
                    MyMath.setZ(timingMarkerPointer.position, 7.1f);
                }

            }
            else
            {
                if (timingMarkerPointer.position.z <= 7.3f)
                {
                    timingMarkerPointer.position = MyMath.setZ(timingMarkerPointer.position, BallInformationHolder.ballInfo.transform.position.z);
                }
                else
                {
                    MyMath.setZ(timingMarkerPointer.position, 7.1f);
                }
            }


        }
        else if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5")
        {
            // beginState sets countDown to 1, so the panel hides about one second into this state.
            countDown -= Time.deltaTime;
            if(countDown < 0)
                timingMarkerPanel.alpha = 0;
        }





    }

    public void beginState()
    {
        timingMarkerPanel.alpha = 0;
        countDown = 1;
    }

    public void bowlerRunningState()
    {
        timingMarkerPanel.alpha = 1;
        tempMarkerClr.a = 0;
        MarkerPointer.color = tempMarkerClr;
        timingMarkerPointer.position = startPosition;
    }

    public void UmpireState()
    {
        timingMarkerPanel.alpha = 0;
    }
}
