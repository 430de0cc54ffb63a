/*
 * Runs the player's side of each delivery: the player drags a bounce marker on the pitch, taps
 * once to stop a swinging ball icon that sets spin or swing, then taps again to stop a filling
 * speedometer that sets speed. beginBowlingUI resets the flags, panels and bowling side for a new
 * ball. Repeated calls to updateBowlingUI then step through the phases, keyed on spinSwingSelected
 * and speedoMeterSelected, which spinSwingSelectionBtn or a special shot set. When speed is fixed,
 * the controls hide and the innings moves to its bowler-running state. getNextBall then turns the
 * icon angle, bar fill and marker position into a BallChar.
 */
using UnityEngine;
using UnityEngine.UI;

public class BowlingUser : MonoBehaviour
{
    public Transform bounceAt;
    public BowlingAI bAI;

    private BallChar bc;
    /// <summary>
    /// Set in Awake, so other scripts reach the most recently awakened instance through this field.
    /// </summary>
    public static BowlingUser bUI;

    /// <summary>
    /// First tap or a special shot sets spinSwingSelected, and the second tap sets
    /// speedoMeterSelected; beginBowlingUI clears both for each ball.
    /// </summary>
    public bool spinSwingSelected = false;
    public bool speedoMeterSelected = false;
    /// <summary>
    /// Makes the post-selection setup in updateBowlingUI run on a single call, after which the
    /// speedometer takes over.
    /// </summary>
    private bool executedOnceAfterSelection = false;

    /// <summary>
    /// While true, updateBowlingUI copies sbp's values into the controls on every call, and
    /// getNextBall will not flag a no-ball.
    /// </summary>
    public bool hasPressedSpecialShot = false;
    public SpecialBallProperty sbp;

    public GameObject ballUI;

    /// <summary>
    /// Counts seconds spent in the AI-batting waiting state before the umpire is sent idle;
    /// updateSpeedometer resets it to 0.
    /// </summary>
    private float waitTime;
    public Image speedometerProgessBar;
    public Text fillSpeedTextBar;
    public Text spinSwingTextBar;
    public GameObject bowlingControlsGO;
    public Animator bowlingControlsAnimator;
    public HideByAlpha bowlingControlsHideByAlpha;
    public GameObject pitchBounceAtMarkings;

    private GameObject fieldRadar;

    /// <summary>
    /// Bar range: startFill maps to the slowest speed and noBallFill to the fastest; the bar keeps
    /// filling up to endFill, and anything at or past noBallFill bowls a no-ball.
    /// </summary>
    public float startFill = 0.200f;
    public float noBallFill = 0.833f;
    public float endFill = 0.99f;

    public GameObject leftSideSelector;
    public GameObject rightSideSelector;
    private GameObject leftControlPanel;

    /// <summary>
    /// beginBowlingUI already adds one through its side call, so a single manual switch brings this
    /// to 2 and sends the umpire idle.
    /// </summary>
    private int sideChangeCount = 0;
    public RectTransform ballRectTransform;

    public Sprite normalMatchBallSprite;
    public Sprite testMatchBallSprite;

    /// <summary>
    /// Sign of the icon's turning direction; updateSpinSwingSelect flips it at the bowler's limits.
    /// </summary>
    public float rotDir = 1f;
    /// <summary>
    /// rotLeft and rotRight bound the icon angle: z = 50 maps to -1 and z = 310 maps to +1 in the
    /// conversions below.
    /// </summary>
    private float rotLeft = 50f;
    private float rotRight = 310f;

    private Vector2? lastMousePosition;

    private Vector3 v;

    void Awake()
    {
        bUI = this;
        // Controls start fully transparent and the pitch markings hidden until beginBowlingUI
        // shows them.
        bowlingControlsHideByAlpha.optimizeCoroutine();
        bowlingControlsHideByAlpha.cg.alpha = 0f;
        pitchBounceAtMarkings.SetActive(false);
    }

    void Start()
    {
        // Reads other singletons, which must already exist when Start runs; the fill thresholds
        // are also reset here, replacing any Inspector values.
        bAI = BowlingAI.bAI;
        startFill = 0.200f;
        noBallFill = 0.833f;
        endFill = 0.99f;
        bounceAt = BounceAt.bt.transform;
        if (!TutorialManager.IsFTUEActive)
        {
            leftSideSelector.GetComponent<Animator>().enabled = false;
            rightSideSelector.GetComponent<Animator>().enabled = false;
        }
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            ballRectTransform.GetComponent<UnityEngine.UI.Image>().sprite = testMatchBallSprite;
        }
        else
        {
            ballRectTransform.GetComponent<UnityEngine.UI.Image>().sprite = normalMatchBallSprite;
        }
    }

    /// <summary>
    /// Maps an icon angle to -1..1: 50 gives r = -50 and then 0, so -1; 310 gives r = 50, so +1; 0
    /// gives 0. Angles past the limits clamp to ±1.
    /// </summary>
    public float convertAngleToN101(float r)
    {
        r = (r + 360f) % 360f;
        r = (r > 180f) ? 360f - r : -r;
        r = Mathf.InverseLerp(-(rotLeft), 360 - (rotRight), r) * 2 - 1;
        return r;
    }

    /// <summary>
    /// Inverse of convertAngleToN101, returning degrees in -50..50: -1 gives Lerp(-50, 50, 1) = 50,
    /// +1 gives -50 (the same as 310), and 0 gives 0.
    /// </summary>
    public float convertN101ToAngle(float i)
    {
        i = (i + 1) / 2;
        i = Mathf.Lerp(-(360 - rotRight), rotLeft, 1 - i);
        return i;
    }

    public BallChar getNextBall()
    {
        // The new ball is filled from the current UI state, so this must run after the selection
        // phases have ended.
        bc = Match.mmd.currentInnings.overManager.getNewBall();
        Stadium.instance.resetWalls();
        float n101 = convertAngleToN101(ballRectTransform.rotation.eulerAngles.z);
        float speed = convertFillToSpeed(speedometerProgessBar.fillAmount);
        setSpinSwingTextInUI(n101);
        bool isNoBall = false;
        // convertFillToSpeed clamps at fastestBallSpeed, so speed reaches it only when the fill is
        // at or past noBallFill; special shots are exempt.
        if (speed >= BowlingAI.bAI.fastestBallSpeed && !hasPressedSpecialShot)
        {
            SfxPlayer.sp.playSound(SfxClips.sp.commNoBallSignal);
            isNoBall = true;
            bc.isNoBall = true;
        }
        // The ball type is FAST only for bowlers flagged isFastBowler; every other bowler gets
        // SPIN.
        bc.setBallChar(BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide),
            bounceAt.position,
            Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isFastBowler ? BallType.FAST : BallType.SPIN,
            n101,
            isNoBall ? BowlingAI.bAI.fastestBallSpeed : speed);
        // Assigned again after setBallChar, so the stored flag matches this decision whatever
        // setBallChar writes.
        bc.isNoBall = isNoBall;
        return bc;
    }

    public void hideControls()
    {
        pitchBounceAtMarkings.SetActive(false);
        bowlingControlsHideByAlpha.hide(0.1f);
    }


    public void beginBowlingUI()
    {
        FieldView.instance.isFieldChangingLocked = false;
        spinSwingSelected = false;
        speedoMeterSelected = false;
        BounceAt.bt.showPointer();

        // Only a human bowler gets the ball placed in the hand and the pitch markings shown.
        if (!Match.mmd.currentInnings.isAIBowling)
        {
            BallInformationHolder.ballInfo.resetRigidBall();
            BallInformationHolder.ballInfo.transform.parent = Match.mmd.currentInnings.bowlingTeam.currentBowler.ballingHandPosition;
            BallInformationHolder.ballInfo.transform.position = Match.mmd.currentInnings.bowlingTeam.currentBowler.ballingHandPosition.position;
            pitchBounceAtMarkings.SetActive(true);

            Over currentOver = Match.mmd.currentInnings.overManager.currentOver;
            // First-over tutorial: ball 0 shows bounce-then-spin help, ball 1 shows side selection
            // and stops the controls taking taps until a side button restores them, and ball 2
            // shows the goodluck screen.
            if (currentOver.overNo == 1 && TutorialManager.IsFTUEActive)
            {
                if (currentOver.balls.Count == 0)
                {
                    TutorialManager.instance.showBouncePositionSelectionInfo(TutorialManager.instance.showSpinSwingSelectionInfo);
                }
                else if (currentOver.balls.Count == 1)
                {
                    TutorialManager.instance.showSideSelection();
                    BowlingUser.bUI.bowlingControlsHideByAlpha.cg.blocksRaycasts = false;
                }
                else if (currentOver.balls.Count == 2)
                {
                    TutorialManager.instance.showGoodluckScreen();
                }
            }

        }
        else
        {
            pitchBounceAtMarkings.SetActive(false);
        }
        bowlingControlsHideByAlpha.show(0.1f);
        FieldView.instance.showFieldRadar();
        hasPressedSpecialShot = false;
        // Re-applies the current side with viaButton false, so it runs even when the AI bowls, and
        // it adds one to sideChangeCount.
        if (BowlerManager.bm.bowlingSide > 0)
        {
            rightSideSelectedBtn(false);
        }
        else
        {
            leftSideSelectedBtn(false);
        }
        speedometerProgessBar.fillAmount = startFill;
        executedOnceAfterSelection = false;
        fillSpeedTextBar.text = string.Empty;
        spinSwingTextBar.text = string.Empty;

        if (!Match.mmd.currentInnings.isAIBowling)
        {
            // During the tutorial, the purchase panels are left untouched.
            if (TutorialManager.IsFTUEActive) { return; }

            PlayerAbility baa = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;
            // Picks the purchase panel for the bowler type; fast checks come first, and a bowler
            // matching none gets no bowling panel.
            if (baa.isFastBowler || baa.isSFastBowler)
            {
                InGameIAPElements.instance.showBowlingPanel_FastBowler = true;
            }
            else if (baa.islegSpinBowler)
            {
                InGameIAPElements.instance.showBowlingPanel_LegSpinner = true;
            }
            else if (baa.isSpinBowler)
            {
                InGameIAPElements.instance.showBowlingPanel_OffSpinner = true;
            }
            InGameIAPElements.instance.showBattingPanel = false;
        }
        else
        {
            hideVisibleIAPBowlingPanel();

            InventoryData.instance.getInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();
            InGameIAPElements.instance.showBattingPanel = true;
        }

    }

    public void hideVisibleIAPBowlingPanel()
    {
        InGameIAPElements.instance.showBowlingPanel_FastBowler = false;
        InGameIAPElements.instance.showBowlingPanel_LegSpinner = false;
        InGameIAPElements.instance.showBowlingPanel_OffSpinner = false;
    }

    public void updateBowlingUI()
    {
        Innings curInn = Match.mmd.currentInnings;
        // While the AI bats and the innings waits on the bowler, the umpire is sent idle after 3
        // seconds or after a manual side switch.
        if (curInn.isAIBatting && curInn.inningStates == "bowlerWaiting_1")
        {
            waitTime += Time.deltaTime;
            if (waitTime > 3f || sideChangeCount > 1)
            {
                Umpire.ump.animator.SetTrigger(AnHash.makeUmpireIdle);
                sideChangeCount = 0;
            }
        }
        if (hasPressedSpecialShot)
        {
            // A yorker uses its preset bounce point, and other special shots keep the marker where
            // the player left it.
            if (sbp == SpecialBallProperty.yorker)
            {
                setBowlingUITo(sbp.bounceAt, sbp.speed, sbp.isSpinSwingValue);
            }
            else
            {
                setBowlingUITo(BounceAt.bt.transform.position, sbp.speed, sbp.isSpinSwingValue);
            }

            // Setting both flags skips dragging and tapping, so the next calls run the one-time
            // setup and then updateSpeedometer, which ends the selection at once. setBowlingUITo
            // runs again on each call, so the fill reset below is overwritten on the following
            // call.
            spinSwingSelected = true;
            speedoMeterSelected = true;
            hideVisibleIAPBowlingPanel();
        }

        // First phase: the marker can still be dragged and the icon keeps swinging until the first
        // tap.
        if (!spinSwingSelected)
        {
            TutorialManager.instance.updateBouncePosition();
            updateDrag();
            updateSpinSwingSelect();
        }
        else
        {
            if (!executedOnceAfterSelection)
            {
                executedOnceAfterSelection = true;
                leftSideSelector.SetActive(false);
                rightSideSelector.SetActive(false);
                pitchBounceAtMarkings.SetActive(false);
                speedometerProgessBar.fillAmount = startFill;
                // Locks field changes once the delivery is committed; beginBowlingUI unlocks them
                // for the next ball.
                FieldView.instance.isFieldChangingLocked = true;
                Debug.Log("HIDE HERE");
                hideVisibleIAPBowlingPanel();

                float n101 = convertAngleToN101(ballRectTransform.eulerAngles.z);
                setSpinSwingTextInUI(n101);
            }
            else
            {
                updateSpeedometer();
            }
        }
    }

    /// <summary>
    /// Performs the same teardown as the post-selection step and also hides the controls, but does
    /// not change the innings state.
    /// </summary>
    public void resetBowlingUIForDeclare()
    {
        leftSideSelector.SetActive(false);
        rightSideSelector.SetActive(false);
        pitchBounceAtMarkings.SetActive(false);
        speedometerProgessBar.fillAmount = startFill;
        FieldView.instance.isFieldChangingLocked = true;
        hideVisibleIAPBowlingPanel();
        hideControls();
    }

    private void updateSpeedometer()
    {
        // Tutorial pause: once the speed help is fully visible and the fill passes 0.6, the bar is
        // pinned at 0.57 and time stops, so Time.deltaTime no longer advances it.
        if (TutorialManager.instance.isFTUEActive)
        {
            if (TutorialManager.instance.speedSelectionInfo.alpha == 1 && speedometerProgessBar.fillAmount > 0.6f)
            {
                speedometerProgessBar.fillAmount = 0.57f;
                Time.timeScale = 0.0f;
            }
        }
        // The bar fills at 0.3 per second, so going from 0.2 to 0.99 takes about 2.6 s. The 3.6
        // factor converts metres per second to km/h for the label.
        if (speedometerProgessBar.fillAmount < endFill && !speedoMeterSelected)
        {
            speedometerProgessBar.fillAmount += Time.deltaTime * 0.3f;
            fillSpeedTextBar.text = " " + ((int)(convertFillToSpeed(speedometerProgessBar.fillAmount) * 3.6f)).ToString() + "Kmph";
        }
        else
        {
            // Reached on the second tap or when the bar hits endFill, so the ball is released
            // automatically even without a tap.
            bowlingControlsHideByAlpha.hide(0.1f);

            Debug.Log("CHANGE STATE HERE");
            if (Match.mmd.currentInnings.isAIBatting)
            {
                Umpire.ump.animator.SetTrigger(AnHash.makeUmpireIdle);
            }
            waitTime = 0;
            Match.mmd.currentInnings.changeState_bowlerWaiting_bowlerRunning();
        }
    }

    /// <summary>
    /// The fill is clamped into startFill..noBallFill first: a midpoint fill of 0.5165 gives a
    /// speed halfway between slowest and fastest, and any fill at or past 0.833 gives exactly the
    /// fastest speed.
    /// </summary>
    private float convertFillToSpeed(float fill)
    {
        return Mathf.Lerp(BowlingAI.bAI.slowestBallSpeed,
                          BowlingAI.bAI.fastestBallSpeed,
                          Mathf.InverseLerp(startFill, noBallFill, fill));
    }

    /// <summary>
    /// Inverse mapping; the result never passes noBallFill, so preset speeds never show in the
    /// no-ball part of the bar.
    /// </summary>
    private float convertSpeedToFill(float speed)
    {
        return Mathf.Lerp((startFill),
                          (noBallFill),
                          Mathf.InverseLerp(BowlingAI.bAI.slowestBallSpeed,
                                            BowlingAI.bAI.fastestBallSpeed,
                                            speed));
    }

    public void leftSideSelectedBtn(bool viaButton)
    {
        if (viaButton && TutorialManager.IsFTUEActive)
        {
            TutorialManager.instance.hideSideSelection();
            BowlingUser.bUI.bowlingControlsHideByAlpha.cg.blocksRaycasts = true;
            FieldView.instance.radarRootCanvasG.blocksRaycasts = true;
        }
        // When the AI bowls, button taps are ignored; only calls with viaButton false, such as the
        // one from beginBowlingUI, change the side.
        if (!Match.mmd.currentInnings.isAIBowling || !viaButton)
        {
            // Left is -1; the bowler's characteristics are reloaded and the bowler is snapped to
            // the matching run-up spot.
            BowlerManager.bm.bowlingSide = -1;
            BowlerManager.bm.loadBowlerCharacteristics();
            BowlerManager.bm.currentBowler.resetPlayerMachine();
            BowlerManager.bm.moveBowlerToBowlingPositionInstantly();
            if (!Match.mmd.currentInnings.isAIBowling)
            {
                // Only the opposite selector stays visible, so the player can switch back.
                leftSideSelector.SetActive(false);
                rightSideSelector.SetActive(true);
            }
            // On the tutorial's first ball, both selectors stay hidden.
            if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.overManager.currentOver.overNo == 1 &&
                Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0 && !Match.mmd.currentInnings.isAIBowling)
            {
                leftSideSelector.SetActive(false);
                rightSideSelector.SetActive(false);
            }
            setPitchTextAlignment(TextAnchor.LowerLeft);
            // The batting team's runner is adjusted to the chosen side through its bat hand and
            // animator flag.
            Match.mmd.currentInnings.battingTeam.runner.changeBatToHand(true);
            Match.mmd.currentInnings.battingTeam.runner.animator.SetBool(AnHash.isLeftSide, false);
            sideChangeCount++;
        }
    }

    /// <summary>
    /// Mirror of leftSideSelectedBtn for side +1, with the selectors, text alignment and runner
    /// settings reversed.
    /// </summary>
    public void rightSideSelectedBtn(bool viaButton)
    {
        if (viaButton && TutorialManager.IsFTUEActive)
        {
            TutorialManager.instance.hideSideSelection();
            BowlingUser.bUI.bowlingControlsHideByAlpha.cg.blocksRaycasts = true;
            FieldView.instance.radarRootCanvasG.blocksRaycasts = true;
        }
        if (!Match.mmd.currentInnings.isAIBowling || !viaButton)
        {
            BowlerManager.bm.bowlingSide = 1;
            BowlerManager.bm.loadBowlerCharacteristics();
            BowlerManager.bm.currentBowler.resetPlayerMachine();
            BowlerManager.bm.moveBowlerToBowlingPositionInstantly();
            if (!Match.mmd.currentInnings.isAIBowling)
            {
                leftSideSelector.SetActive(true);
                rightSideSelector.SetActive(false);
            }
            if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.overManager.currentOver.overNo == 1 &&
                Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0 && !Match.mmd.currentInnings.isAIBowling)
            {
                leftSideSelector.SetActive(false);
                rightSideSelector.SetActive(false);
            }
            setPitchTextAlignment(TextAnchor.LowerRight);
            Match.mmd.currentInnings.battingTeam.runner.changeBatToHand(false);
            Match.mmd.currentInnings.battingTeam.runner.animator.SetBool(AnHash.isLeftSide, true);
            sideChangeCount++;
        }

    }

    public void setPitchTextAlignment(TextAnchor alignment)
    {
        // Aligns every Text under the pitch markings toward the bowling side.
        Text[] alignmentTexts = pitchBounceAtMarkings.GetComponentsInChildren<Text>();
        foreach (Text t in alignmentTexts)
        {
            t.alignment = alignment;
        }
    }

    private void updateSpinSwingSelect()
    {
        PlayerAbility ba = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;
        // The bowler's turn limits become angles. Example: minTurn -1 and maxTurn 1 give 50 and
        // -50, which after the 180 shift become mi = 230 and ma = 130.
        float min = convertN101ToAngle(ba.minTurn);
        float max = convertN101ToAngle(ba.maxTurn);
        Vector3 rotation = ballRectTransform.rotation.eulerAngles;

        // The 180 offset moves the allowed window away from the 0/360 wrap, so one comparison per
        // bound works. For example, z = 0 becomes 180, which lies inside 130..230.
        float offset = 180f;
        float mi = min + offset;
        float ma = max + offset;
        float rz = rotation.z + offset;
        mi = (mi + 360) % 360;
        ma = (ma + 360) % 360;
        rz = (rz + 360) % 360;
        // Past mi (for example z = 60, giving 240) the direction turns negative, and below ma (z =
        // 300, giving 120) it turns positive, so the icon swings back and forth between the
        // limits.
        if (rz > mi || rz < ma)
        {
            if (rz > mi)
            {
                rz = mi - 1;
                rotDir = -1;
            }
            else if (rz < ma)
            {
                rz = ma + 1;
                rotDir = 1;
            }
        }
        // Turns by 2 × deltaTime per call in rotDir's direction, so the speed follows frame time.
        ballRectTransform.RotateAround(Vector3.forward, Time.deltaTime * 2f * rotDir);

        spinSwingTextBar.text = string.Empty;
    }

    public void spinSwingSelectionBtn()
    {
        // One button serves two purposes: the first tap locks spin or swing, and later taps stop
        // the speedometer.
        if (!spinSwingSelected)
        {
            Debug.Log("spinSwingSelectionBtn On CLick");
            spinSwingSelected = true;
            TutorialManager.instance.hideSpinSwingSelectionInfo();
            // Speed help appears only on the first ball of over 1 when the AI is batting.
            if (Match.mmd.currentInnings.isAIBatting && Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
            {
                TutorialManager.instance.showSpeedSelectionInfo();
            }
        }
        else
        {
            Debug.Log("spinSwingSelectionBtn On CLick ELSE");
            speedoMeterSelected = true;
            TutorialManager.instance.hideSpeedSelectionInfo();
        }
    }

    private void updateDrag()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                // Only touches outside the left fifth and bottom fifth of the screen drag the
                // marker; each qualifying touch adds its own movement.
                if (touch.position.x > Screen.width / 5)
                {
                    if (touch.position.y > Screen.height / 5)
                    {
                        processDrag(touch);
                    }
                }
            }
        }
    }

    private void processDrag(Touch t)
    {
        if (t.phase == TouchPhase.Moved)
        {
            // processDrag additionally ignores the lower half of the left quarter.
            if (t.position.x < Screen.width / 4) { if (t.position.y < Screen.height / 2) { return; } }
            Vector2 touchDragDistance = FixTouchDelta(t);

            // The screen origin and the drag delta are each projected 20 units into the world
            // through the gameplay camera.
            Vector3 screenPointStart0 = CamManager.cm.gamePlayCam.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0f, 0f, 20f));
            Vector3 screenPointEnd0 = CamManager.cm.gamePlayCam.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(touchDragDistance.x, touchDragDistance.y, 20f));

            // Both points are carried along the line from the camera by the factor
            // InverseLerpUnclamped gives for height 0. The difference between them is used as the
            // drag distance on the pitch.
            Vector3 adjustedPointStart = MyMath.Vector3LerpUnClamped(CamManager.cm.gamePlayCam.position, screenPointStart0, MyMath.InverseLerpUnclamped(CamManager.cm.gamePlayCam.position.y, screenPointStart0.y, 0f));
            Vector3 adjustedPointEnd = MyMath.Vector3LerpUnClamped(CamManager.cm.gamePlayCam.position, screenPointEnd0, MyMath.InverseLerpUnclamped(CamManager.cm.gamePlayCam.position.y, screenPointEnd0.y, 0f));
            v = (adjustedPointEnd - adjustedPointStart) + BounceAt.bt.transform.position;
            // Keeps the bounce point within x -1.4..1.4 and z 1.5..8.3.
            v.x = Mathf.Clamp(v.x, -1.4f, 1.4f);
            v.z = Mathf.Clamp(v.z, 1.5f, 8.3f);
            BounceAt.bt.transform.position = v;
        }
    }

    public static Vector2 FixTouchDelta(Touch aT)
    {
        // Scales the touch delta to this frame's duration: a 0.033 s frame with a 0.016 s touch
        // delta roughly doubles the delta. A zero touch deltaTime yields NaN or infinity, and the
        // factor falls back to 1.
        float i = Time.deltaTime / aT.deltaTime;
        if (float.IsNaN(i) || float.IsInfinity(i))
        {
            i = 1;
        }
        return aT.deltaPosition * i;
    }

    public void setBowlingUITo(Vector3 bounceAt, float speed, float spinSwingValue)
    {
        BounceAt.bt.transform.position = bounceAt;

        speedometerProgessBar.fillAmount = convertSpeedToFill(speed);
        // Speed is cut to a whole number before the 3.6 factor, then rounded by F0: 38.9 gives 38
        // × 3.6 = 136.8, shown as 137.
        fillSpeedTextBar.text = " " + ((int)speed * 3.6f).ToString("F0") + "Kmph";

        float z = convertN101ToAngle(spinSwingValue);
        Vector3 rotation = ballRectTransform.rotation.eulerAngles;
        // Only z changes, so the icon shows the preset value while x and y stay as they were.
        ballRectTransform.rotation = Quaternion.Euler(rotation.x, rotation.y, z);
        setSpinSwingTextInUI(spinSwingValue);
    }

    public void setSpinSwingTextInUI(float a)
    {
        // Thresholds are ±0.2 and exclusive, so exactly 0.2 reads as straight or no spin. For fast
        // bowlers, positive means out swing for right-handers and in swing for left-handers.
        bool rHand = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.isRightHandedBowler;
        if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isFastBowler)
        {
            spinSwingTextBar.text = a > 0.2 ? rHand ? "OUT SWING" : "IN SWING" : (a < -0.2) ? rHand ? "IN SWING" : "OUT SWING" : "STRAIGHT";
        }
        else if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSpinBowler)
        {
            // For spinners, handedness is ignored: positive is off spin and negative is leg spin.
            spinSwingTextBar.text = a > 0.2 ? "OFF SPIN" :  (a < -0.2) ? "LEG SPIN" : "NO SPIN";
        }
        else
        {
            spinSwingTextBar.text = a > 0.2 ? rHand ? "OUT SWING" : "IN SWING" : (a < -0.2) ? rHand ? "IN SWING" : "OUT SWING" : "STRAIGHT";
        }
    }
}
