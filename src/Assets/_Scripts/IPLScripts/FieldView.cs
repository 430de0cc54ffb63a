/*
 * Draws a top-down radar of the ground in two UI copies, a small radar and a field selector, and
 * lets the user pick preset or manual field placings. Each copy has 16 child markers: 0 to 8 for
 * fielders, 9 bowler, 10 keeper, 13 batsman, 14 runner and 15 ball, with children 11 and 12 read
 * as size references. updatePlayerPos_ maps live world positions onto the markers while the radar
 * shows unzoomed. zoomOutRadar pauses play and opens the selector, the prev, next and manual
 * controls change the shown arrangement, and zoomInRadar applies it to the fielders and resumes
 * play.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldView : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts, and onClickPreset itself, reach the view through this field.
    /// </summary>
    public static FieldView instance;

    /// <summary>
    /// True while the selector is open after zoomOutRadar; updatePlayerPos_ does nothing in that
    /// state, so live positions do not overwrite the arrangement being shown.
    /// </summary>
    public bool isZoomed = false;

    /// <summary>
    /// Plain wrapper over _isFieldChangingLocked. When true, prev and next keep arrangementIndex
    /// and zoomOutRadar offers only a CLOSE button; Start sets it to true.
    /// </summary>
    public bool isFieldChangingLocked
    {
        get
        {
            return _isFieldChangingLocked;
        }
        set
        {
            _isFieldChangingLocked = value;
        }
    }

    /// <summary>
    /// Preset arrangement shown in the selector and applied by zoomInRadar in preset mode, as an
    /// index into FieldManager.fm.fieldArrangements, whose last entry is used for the manual field.
    /// </summary>
    public int arrangementIndex = 0;

    public GameObject radarOrigin;

    public GameObject allButtons;
    public GameObject boundaryRadar;
    public GameObject boundarySelector;

    public GameObject selector;
    public GameObject fldSelectorOrigin;

    public GameObject radarRoot;

    public CanvasGroup radarRootCanvasG;

    public GameObject dropShadow;

    public GameObject fldSelectorPanel;

    private bool _isFieldChangingLocked = false;

    public Image fieldRadarImage;

    Transform radarTransform;
    Transform fldSelectorTransform;

    public RectTransform[] childRectTransforms;
    public RectTransform[] fldSelectorChildRectTransforms;
    public Animator FTUEBreathAnimator;

    public float screenW = 0.0f;
    public float screenH = 0.0f;

    public Vector3[] batsManOnRadar;

    public Vector2 radarSize;
    public Vector2 fldRadarSize;

    /// <summary>
    /// Marker units per ground unit for the small radar, radarSize over groundSize; for example 150
    /// / 75 gives 2, so a player at world x 30 sits at local x 60.
    /// </summary>
    public float radarSizeByGroundSizeX;
    public float radarSizeByGroundSizeY;

    public float fldSelectorSizeByGroundSizeX;
    public float fldSelectorSizeByGroundSizeY;

    public Vector3 temp;

    public GameObject preField;
    public GameObject nxtField;
    public GameObject fieldName;
    public GameObject selectbtn;
    public GameObject presetbtn;
    public GameObject manualbtn;

    /// <summary>
    /// Ground extent in world units that radarSize and fldRadarSize are scaled against; Start sets
    /// both axes to 75.
    /// </summary>
    public Vector2 groundSize;

    public Image highlightPreset;
    public Image highlightManual;

    public Sprite selectorLefty;
    public Sprite selectorRighty;

    /// <summary>
    /// Analytics payload for Adscalls FieldingEvent; noOfTimeFieldChanges counts changes applied
    /// during this view's lifetime.
    /// </summary>
    private string evAction;
    private string selectedArrangementName;
    private int noOfTimeFieldChanges = 0;

    /// <summary>
    /// Caches the first 16 children of each radar origin in child order; every marker slot number
    /// used below depends on that order, and each origin needs at least 16 children or GetChild
    /// throws.
    /// </summary>
    void Awake()
    {
        instance = this;

        radarTransform = radarOrigin.transform;

        
        childRectTransforms = new RectTransform[16];

        for (int i = 0; i < 16; i++)
        {
            childRectTransforms[i] = radarTransform.GetChild(i).GetComponent<RectTransform>();
        }

        fldSelectorTransform = fldSelectorOrigin.transform;


        fldSelectorChildRectTransforms = new RectTransform[16];

        for (int i = 0; i < 16; i++)
        {
            fldSelectorChildRectTransforms[i] = fldSelectorTransform.GetChild(i).GetComponent<RectTransform>();
        }
    }

    void Start()
    {
        // In save mode arrangementIndex keeps its serialized value instead of FieldManager's
        // active index.
        if (!SaveMode.instance.isUserPlayingSaveMode)
        {
            arrangementIndex = FieldManager.fm.activeIndex;
        }

        screenH = Screen.height;
        screenW = Screen.width;

        isZoomed = false;

        isFieldChangingLocked = true;

        allButtons.SetActive(false);

        selectbtn.SetActive(false);
        fieldName.SetActive(false);

        groundSize = new Vector2(75, 75);

        // Clears the stored arrangement name that zoomInRadar compares against to tell whether a
        // preset was changed.
        PlayerPrefs.SetString("Pre_Field_Arr",string.Empty);
    }

    /// <summary>
    /// Makes the radar visible and clickable through its CanvasGroup, highlights the current
    /// fielding type, hides the boundary rings in TEST mode and picks the selector sprite for the
    /// batsman's handedness. It moves no markers; updatePlayerPos_ does that once alpha is above
    /// 0.9.
    /// </summary>
    public void showFieldRadar()
    {
        radarRootCanvasG.blocksRaycasts = true;
        radarRootCanvasG.alpha = 1.0f;

        TutorialManager.instance.showRadarZoomInfo();

        if (Match.mmd.selectedFieldingType == "manual")
        {
            highlightPreset.enabled = false;
            highlightManual.enabled = true;
        }
        else
        {
            highlightPreset.enabled = true;
            highlightManual.enabled = false;
        }

        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            boundaryRadar.SetActive(false);
            boundarySelector.SetActive(false);
        }
        else
        {
            boundaryRadar.SetActive(true);
            boundarySelector.SetActive(true);
        }

        if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
        {
            selector.GetComponent<Image>().sprite = selectorRighty;
        }
        else
        {
            selector.GetComponent<Image>().sprite = selectorLefty;
        }
    }

    public void hideFieldRadar()
    {
        // Closes an open selector first through zoomInRadar, which applies the arrangement and
        // restores the time scale.
        if (isZoomed)
        {
            zoomInRadar();
        }


        radarRootCanvasG.blocksRaycasts = false;
        radarRootCanvasG.alpha = 0.0f;

        TutorialManager.instance.hideRadarZoomInfo();
        // Turns off the selector's raycaster so its markers stop receiving pointer events while
        // hidden.
        fldSelectorOrigin.GetComponent<GraphicRaycaster>().enabled = false;
    }

    /// <summary>
    /// Refreshes live marker positions only when not zoomed and the radar alpha is above 0.9. The
    /// scale comes from the local x of child 11 and local y of child 12 divided by groundSize, and
    /// world x and z map to marker x and y.
    /// </summary>
    public void updatePlayerPos_()
    {
        if (!isZoomed && (radarRootCanvasG.alpha > 0.9f))
        {
            radarSize = new Vector2(radarTransform.GetChild(11).localPosition.x, radarTransform.GetChild(12).localPosition.y);
            radarSizeByGroundSizeX = radarSize.x / groundSize.x;
            radarSizeByGroundSizeY = radarSize.y / groundSize.y;

            Innings currentInnings = Match.mmd.currentInnings;
            int index = 0;
            // Only roster players whose role is fielder3 get a slot, filled from 0 upward in
            // roster order; slots 9 and 10 are set by setBowlerAndKeeper.
            for (int i = 0; i < currentInnings.bowlingTeam.rosterPlayers.Length; i++)
            {
                string role = currentInnings.bowlingTeam.rosterPlayers[i].playerRole;
                if (role == "fielder3")
                {
                    temp = currentInnings.bowlingTeam.rosterPlayers[i].transform.position;
                    childRectTransforms[index].localPosition = new Vector2(temp.x * radarSizeByGroundSizeX, temp.z * radarSizeByGroundSizeY);
                    index++;
                }
            }

            //batsMan

            temp = currentInnings.battingTeam.currentBatsman.transform.position;
            childRectTransforms[13].localPosition = new Vector2(temp.x * radarSizeByGroundSizeX, temp.z * radarSizeByGroundSizeY);

            //Runner

            temp = currentInnings.battingTeam.runner.transform.position;
            childRectTransforms[14].localPosition = new Vector2(temp.x * radarSizeByGroundSizeX, temp.z * radarSizeByGroundSizeY);

            //Ball

            temp = BallInformationHolder.ballInfo.transform.position;
            childRectTransforms[15].localPosition = new Vector2(temp.x * radarSizeByGroundSizeX, temp.z * radarSizeByGroundSizeY);

            // Same mapping repeated for the selector copy with its own reference size, so both
            // copies place players alike even if their sizes differ.
            fldRadarSize = new Vector2(fldSelectorTransform.GetChild(11).localPosition.x, fldSelectorTransform.GetChild(12).localPosition.y);
            fldSelectorSizeByGroundSizeX = fldRadarSize.x / groundSize.x;
            fldSelectorSizeByGroundSizeY = fldRadarSize.y / groundSize.y;

            index = 0;
            for (int i = 0; i < currentInnings.bowlingTeam.rosterPlayers.Length; i++)
            {
                string role = currentInnings.bowlingTeam.rosterPlayers[i].playerRole;
                if (role == "fielder3")
                {
                    temp = currentInnings.bowlingTeam.rosterPlayers[i].transform.position;
                    fldSelectorChildRectTransforms[index].localPosition = new Vector2(temp.x * fldSelectorSizeByGroundSizeX, temp.z * fldSelectorSizeByGroundSizeY);
                    index++;
                }
            }

            //batsMan

            temp = currentInnings.battingTeam.currentBatsman.transform.position;
            fldSelectorChildRectTransforms[13].localPosition = new Vector2(temp.x * fldSelectorSizeByGroundSizeX, temp.z * fldSelectorSizeByGroundSizeY);

            //Runner

            temp = currentInnings.battingTeam.runner.transform.position;
            fldSelectorChildRectTransforms[14].localPosition = new Vector2(temp.x * fldSelectorSizeByGroundSizeX, temp.z * fldSelectorSizeByGroundSizeY);

            //Ball

            temp = BallInformationHolder.ballInfo.transform.position;
            fldSelectorChildRectTransforms[15].localPosition = new Vector2(temp.x * fldSelectorSizeByGroundSizeX, temp.z * fldSelectorSizeByGroundSizeY);

            // Runs after both scale factors are refreshed, since it reuses them.
            setBowlerAndKeeper();
        }

    }

    /// <summary>
    /// Opens the selector: freezes time with timeScale 0, shows controls according to who bowls and
    /// the lock, draws FieldManager's active arrangement and makes the radar image opaque. The
    /// analytics event and the stored Pre_Field_Arr name are sent and written on every call, even
    /// when already zoomed.
    /// </summary>
    public void zoomOutRadar()
    {
        // During the tutorial, with the AI batting, the selector cannot open while over 1 has
        // exactly one ball bowled.
        if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.isAIBatting && Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 1)
            return;

        if (!isZoomed)
        {
            Time.timeScale = 0.0f;
            isZoomed = true;
            allButtons.SetActive(true);


            // Prev and next buttons appear only when a human bowls, changes are unlocked and
            // preset mode is selected.
            if (!Match.mmd.currentInnings.isAIBowling && !isFieldChangingLocked)
            {
                if (Match.mmd.selectedFieldingType == "preset")
                {
                    preField.SetActive(true);
                    nxtField.SetActive(true);
                }
                else
                {
                    preField.SetActive(false);
                    nxtField.SetActive(false);
                }
            }
            else
            {
                preField.SetActive(false);
                nxtField.SetActive(false);
                
            }

            fieldName.SetActive(true);
            selectbtn.SetActive(true);

            // Re-enters the current mode so its highlight, raycaster and markers are set;
            // onClickPreset can turn prev and next back on, so the lock branch below runs after it
            // and hides them again.
            if (Match.mmd.selectedFieldingType == "manual")
            {
                onClickManual();
            }
            else
            {
                onClickPreset();
            }

            if (Match.mmd.currentInnings.isAIBowling || isFieldChangingLocked)
            {
                selectbtn.GetComponentInChildren<Text>().text = "CLOSE";
                manualbtn.SetActive(false);
                presetbtn.SetActive(false);
                preField.SetActive(false);
                nxtField.SetActive(false);
                fldSelectorOrigin.GetComponent<GraphicRaycaster>().enabled = false;

            }
            else
            {
                manualbtn.SetActive(true);
                presetbtn.SetActive(true);
                selectbtn.GetComponentInChildren<Text>().text = "APPLY";
            }


            // Draws FieldManager's active arrangement, replacing what onClickManual or
            // onClickPreset just drew.
            setFielderPositions(FieldManager.fm.activeIndex);
            setBowlerAndKeeper();

            fieldName.GetComponent<Text>().text = string.Empty + FieldManager.fm.fieldArrangements[FieldManager.fm.activeIndex].arrangementName;

            Color tempImageColorAlpha = fieldRadarImage.color;
            tempImageColorAlpha.a = 1.0f;
            fieldRadarImage.color = tempImageColorAlpha;

            fldSelectorPanel.SetActive(true);

           
        }

        evAction = "FieldingScreenLoaded";
        selectedArrangementName = FieldManager.fm.fieldArrangements[FieldManager.fm.activeIndex].arrangementName;
        Adscalls.instance.FieldingEvent(selectedArrangementName, noOfTimeFieldChanges.ToString(), evAction);

        // Remembers the arrangement name at opening; zoomInRadar compares against it to decide
        // whether the preset changed.
        PlayerPrefs.SetString("Pre_Field_Arr", FieldManager.fm.fieldArrangements[FieldManager.fm.activeIndex].arrangementName);
    }

    /// <summary>
    /// Closes the selector and applies the chosen field. In manual mode it returns at once if
    /// ManualFielding reports the arrangement invalid, leaving the selector open. A human bowler
    /// gets the last arrangement in manual mode or arrangementIndex in preset mode, the AI bowler
    /// gets FieldManager's currentArrangement, and fielders then jump there instantly.
    /// </summary>
    public void zoomInRadar()
    {
        if(Match.mmd.selectedFieldingType == "manual" && !ManualFielding.instance.checkIfFieldArrangementIsCorrect())
        {
            return;
        }
        

        if (isZoomed)
        {
            // Resumes play at 0.9 rather than 1.
            Time.timeScale = 0.9f;
            isZoomed = false;
            if (!Match.mmd.currentInnings.isAIBowling)
            {
                if (Match.mmd.selectedFieldingType == "manual")
                {
                    FieldManager.fm.assignFielderPositions(Match.mmd.currentInnings.bowlingTeam.rosterPlayers, FieldManager.fm.fieldArrangements[FieldManager.fm.fieldArrangements.Length - 1]);
                }
                else
                {
                    FieldManager.fm.assignFielderPositions(Match.mmd.currentInnings.bowlingTeam.rosterPlayers, FieldManager.fm.fieldArrangements[arrangementIndex]);
                }
            }
            else
            {
                FieldManager.fm.assignFielderPositions(Match.mmd.currentInnings.bowlingTeam.rosterPlayers, FieldManager.fm.currentArrangement);
            }

            FieldManager.fm.moveToFieldingPositionsInstantly();
            fieldName.SetActive(false);
            selectbtn.SetActive(false);
            allButtons.SetActive(false);

            Color tempImageColorAlpha = fieldRadarImage.color;
            tempImageColorAlpha.a = 0.5f;
            fieldRadarImage.color = tempImageColorAlpha;

            fldSelectorPanel.SetActive(false);

        }

        // Analytics go out for a human bowler even when the selector was not open; manual mode
        // always counts as a change named CUSTOM, while a preset counts only if FieldManager's
        // active name differs from the one saved on opening.
        if (!Match.mmd.currentInnings.isAIBowling)
        {
            if (Match.mmd.selectedFieldingType == "manual")
            {
                noOfTimeFieldChanges = noOfTimeFieldChanges + 1;
                evAction = "FieldingChanged";
                selectedArrangementName = "CUSTOM";
            }
            else
            {
                if (PlayerPrefs.GetString("Pre_Field_Arr") != FieldManager.fm.fieldArrangements[FieldManager.fm.activeIndex].arrangementName)
                {
                    noOfTimeFieldChanges = noOfTimeFieldChanges + 1;
                    evAction = "FieldingChanged";
                }
                else
                {
                    evAction = "FieldingScreenLoaded";
                }

                selectedArrangementName = FieldManager.fm.fieldArrangements[FieldManager.fm.activeIndex].arrangementName;
            }
            Adscalls.instance.FieldingEvent(selectedArrangementName, noOfTimeFieldChanges.ToString(), evAction);
        }



    }

    /// <summary>
    /// Steps arrangementIndex back one preset and redraws; ignored when the AI bowls. TEST mode
    /// wraps within 17 to Length-2, other modes within 0 to Length-16: with 34 arrangements, back
    /// from 0 gives 18, and back from 17 in TEST gives 32. When locked, the index stays, but the
    /// current preset is redrawn and the mode still becomes preset.
    /// </summary>
    public void changeFieldPre_()
    {
        if (Match.mmd.currentInnings.isAIBowling)
            return;


        Match.mmd.selectedFieldingType = "preset";

        if (!isFieldChangingLocked)
        {
            if (Match.mmd.gameMode.mode == Mode.TEST)
            {
                arrangementIndex = arrangementIndex > 17 ? arrangementIndex - 1 : FieldManager.fm.fieldArrangements.Length - 2;
            }
            else
            {
                arrangementIndex = arrangementIndex > 0 ? arrangementIndex - 1 : FieldManager.fm.fieldArrangements.Length - 16;
            }
        }
        setFielderPositions(arrangementIndex);
        setBowlerAndKeeper();
    }



    /// <summary>
    /// Forward counterpart with the same ranges: with 34 arrangements, next from 18 wraps to 0
    /// outside TEST, and from 32 wraps to 17 in TEST.
    /// </summary>
    public void changeFieldNext_()
    {
        if (Match.mmd.currentInnings.isAIBowling)
            return;

        Match.mmd.selectedFieldingType = "preset";

        if (!isFieldChangingLocked)
        {
            if (Match.mmd.gameMode.mode == Mode.TEST)
            {
                arrangementIndex = arrangementIndex < FieldManager.fm.fieldArrangements.Length - 2 ? arrangementIndex + 1 : 17;
            }
            else
            {
                arrangementIndex = arrangementIndex < FieldManager.fm.fieldArrangements.Length - 16 ? arrangementIndex + 1 : 0;
            }
        }
        setFielderPositions(arrangementIndex);
        setBowlerAndKeeper();

    }

    /// <summary>
    /// Switches to manual mode: hides prev and next, enables the selector's raycaster so its
    /// markers get pointer events, and draws the last arrangement, which holds the manual field.
    /// </summary>
    public void onClickManual()
    {
        preField.SetActive(false);
        nxtField.SetActive(false);
        Match.mmd.selectedFieldingType = "manual";
        ManualFielding.instance.warningMessage.alpha = 0.0f;

        fldSelectorOrigin.GetComponent<GraphicRaycaster>().enabled = true;

        highlightPreset.enabled = false;
        highlightManual.enabled = true;

        int index = FieldManager.fm.fieldArrangements.Length - 1;

        setFielderPositions(index);
        setBowlerAndKeeper();
    }

    /// <summary>
    /// Switches to preset mode and redraws arrangementIndex; the prev and next buttons and the
    /// highlight change only when a human bowls.
    /// </summary>
    public void onClickPreset()
    {
        ManualFielding.instance.warningMessage.alpha = 0.0f;

        if (!Match.mmd.currentInnings.isAIBowling)
        {
            preField.SetActive(true);
            nxtField.SetActive(true);
            highlightPreset.enabled = true;
            highlightManual.enabled = false;
        }

        Match.mmd.selectedFieldingType = "preset";

        fldSelectorOrigin.GetComponent<GraphicRaycaster>().enabled = false;

        int index = arrangementIndex;

        setFielderPositions(index);
        setBowlerAndKeeper();

        // Resets the first nine selector markers, the fielder slots, to ManualFielding's normal
        // colour.
        for (int i = 0; i < 9; i++)
        {
            FieldView.instance.fldSelectorOrigin.transform.GetChild(i).GetComponent<Image>().color = ManualFielding.instance.normalMarkerColor;
        }
    }

    /// <summary>
    /// Places slots 9 and 10 from the live bowler and keeper positions using the scale factors last
    /// computed by updatePlayerPos_; until that has run, the factors are zero and both markers sit
    /// at the origin.
    /// </summary>
    void setBowlerAndKeeper()
    {
        Innings currentInnings = Match.mmd.currentInnings;
        temp = currentInnings.bowlingTeam.currentBowler.transform.position;
        childRectTransforms[9].localPosition = new Vector2(temp.x * radarSizeByGroundSizeX, temp.z * radarSizeByGroundSizeY);
        fldSelectorChildRectTransforms[9].localPosition = new Vector2(temp.x * fldSelectorSizeByGroundSizeX, temp.z * fldSelectorSizeByGroundSizeY);



        //wicketKeeper

        temp = currentInnings.bowlingTeam.wicketKeeper.transform.position;
        childRectTransforms[10].localPosition = new Vector2(temp.x * radarSizeByGroundSizeX, temp.z * radarSizeByGroundSizeY);
        fldSelectorChildRectTransforms[10].localPosition = new Vector2(temp.x * fldSelectorSizeByGroundSizeX, temp.z * fldSelectorSizeByGroundSizeY);
    }

    /// <summary>
    /// Draws an arrangement's stored field positions into slots 0 upward of both copies, scaled by
    /// radarSize or fldRadarSize over groundSize. x is negated for a left-handed batsman to mirror
    /// the field; a position at x 20 with radarSize.x 150 shows at 40 for a right-hander and at -40
    /// for a left-hander.
    /// </summary>
    void setFielderPositions(int argIndex)
    {
        for (int i = 0; i < FieldManager.fm.fieldArrangements[argIndex].fieldPositions.Length; i++)
        {
            temp = FieldManager.fm.fieldArrangements[argIndex].fieldPositions[i].position;
            float tempValueX = temp.x * radarSize.x / groundSize.x;
            float tempValueY = temp.z * radarSize.y / groundSize.y;

            childRectTransforms[i].localPosition = new Vector2(Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? tempValueX : -tempValueX, tempValueY);
            fieldName.GetComponent<Text>().text = string.Empty + FieldManager.fm.fieldArrangements[argIndex].arrangementName;
        }

        for (int i = 0; i < FieldManager.fm.fieldArrangements[argIndex].fieldPositions.Length; i++)
        {
            temp = FieldManager.fm.fieldArrangements[argIndex].fieldPositions[i].position;
            float tempValueX = temp.x * fldRadarSize.x / groundSize.x;
            float tempValueY = temp.z * fldRadarSize.y / groundSize.y;

            fldSelectorChildRectTransforms[i].localPosition = new Vector2(Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? tempValueX : -tempValueX, tempValueY);
            fieldName.GetComponent<Text>().text = string.Empty + FieldManager.fm.fieldArrangements[argIndex].arrangementName;
        }

    }
}
