/*
 * Drives the in-match purchase interface: batting, bowling and running panels plus counters of
 * owned special shots and deliveries. Awake stores the single instance and caches each panel's
 * Animator and every child Animator, so no panel property may be set before Awake runs. Each panel
 * property records its new state and fires the Coming or Going trigger only when the state
 * changes. Start loads inventory once and writes the counters; refreshIAPInventoryText rewrites
 * them later from the already loaded data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InGameIAPElements : MonoBehaviour {
    
    
    /// <summary>
    /// Last instance to run Awake; other scripts reach the panels through it.
    /// </summary>
    public static InGameIAPElements instance;
    private bool _showBattingPanel;
    private bool _showBowlingPanel_FastBowler;
    private bool _showBowlingPanel_OffSpinner;
    private bool _showBowlingPanel_LegSpinner;
    private bool _showRunPanel;
    
    public Animator FTUEBreathRunBtnAnimator;
    public CanvasGroup BattingPanel;
    public CanvasGroup BowlingPanel_FastBowler;
    public CanvasGroup BowlingPanel_OffSpinner;
    public CanvasGroup BowlingPanel_LegSpinner;
    public GameObject RunningPanel;
    public Image helicopterShot;
    public Image reverseSweep;
    public Image scoop;
    public Image upperCut;

    #region privates
    private Animator battingPanelAnimator;
    private Animator fastBowlerPanelAnimator;
    private Animator offSpinnerPanelAnimator;
    private Animator legSpinnerPanelAnimator;
    private Animator runPanelAnimator;
    #endregion privates

    #region IAPInventoryText
    public Text HelicoptersNo;
    public Text ReversesNo;
    public Text ScoopsNo;
    public Text Upper_CutsNo;
    public Text YorkersNo;
    public Text Reverse_SwingsNo;
    public Text Carrom_BowlsNo;
    public Text DoosrasNo;
    public Text GooglysNo;
    public Text FlippersNo;
    public Text TwoX_Speed_BoostNo;
    #endregion IAPInventoryText

    /**********selected special shots panels****************/
    public Image helicopter_SelectedSpecialShot;
    public Image reverseSweep_SelectedSpecialShot;
    public Image scoop_SelectedSpecialShot;
    public Image upperCut_SelectedSpecialShot;

    public bool showBattingPanel {
        get { return _showBattingPanel; }
        set {
            // The incoming argument is replaced with false, so assigning true or false both give
            // alpha 0, no raycast blocking and non-clickable reverse sweep, scoop and upper cut
            // images.
            value = false;

            if ( value ) {
                BattingPanel.alpha = 1f;
                BattingPanel.blocksRaycasts = true;
            } else {
                BattingPanel.alpha = 0f;
                BattingPanel.blocksRaycasts = false;
            }

            // Compared before the field is updated, so the Going trigger fires only when the
            // stored state was true; repeated assignments fire nothing.
            if ( value != _showBattingPanel ) {
                battingPanelAnimator.SetTrigger( value ? AnHash.Coming : AnHash.Going );
            }
            _showBattingPanel = value;

            if(TutorialManager.IsFTUEActive && !value) {
            }

            // The helicopter image's clickability follows the current batsman's handedness, not
            // the assigned value, and needs a live innings with a current batsman.
            if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
                helicopterShot.raycastTarget = true;
            else
                helicopterShot.raycastTarget = false;
            reverseSweep.raycastTarget = value;
            scoop.raycastTarget = value;
            upperCut.raycastTarget = value;
        }
    }
    
    public bool showBowlingPanel_FastBowler {
        get { return _showBowlingPanel_FastBowler; }
        set {
            // Same override as the batting panel: the fast bowler panel ends up hidden whatever
            // value is assigned.
            value = false;
            if(value) {
                BowlingPanel_FastBowler.alpha = 1f;
                BowlingPanel_FastBowler.blocksRaycasts = true;
            } else {
                BowlingPanel_FastBowler.alpha = 0f;
                BowlingPanel_FastBowler.blocksRaycasts = false;
            }

            if( value != _showBowlingPanel_FastBowler ) {
                fastBowlerPanelAnimator.SetTrigger( value ? AnHash.Coming : AnHash.Going );
            }
            _showBowlingPanel_FastBowler = value;
        }
    }
    
    public bool showBowlingPanel_OffSpinner {
        get { return _showBowlingPanel_OffSpinner; }
        set {
            // Same override: the off spinner panel ends up hidden whatever value is assigned.
            value = false;
            if(value) {
                BowlingPanel_OffSpinner.alpha = 1f;
                BowlingPanel_OffSpinner.blocksRaycasts = true;
            } else {
                BowlingPanel_OffSpinner.alpha = 0f;
                BowlingPanel_OffSpinner.blocksRaycasts = false;
            }

            if( value != _showBowlingPanel_OffSpinner ) {
                offSpinnerPanelAnimator.SetTrigger( value ? AnHash.Coming : AnHash.Going );
            }
            _showBowlingPanel_OffSpinner = value;
        }
    }
    
    public bool showBowlingPanel_LegSpinner {
        get { return _showBowlingPanel_LegSpinner; }
        set {
            // Same override: the leg spinner panel ends up hidden whatever value is assigned.
            value = false;
            if(value) {
                BowlingPanel_LegSpinner.alpha = 1f;
                BowlingPanel_LegSpinner.blocksRaycasts = true;
            } else {
                BowlingPanel_LegSpinner.alpha = 0f;
                BowlingPanel_LegSpinner.blocksRaycasts = false;
            }

            if( value != _showBowlingPanel_LegSpinner ) {
                legSpinnerPanelAnimator.SetTrigger( value ? AnHash.Coming : AnHash.Going );
            }
            _showBowlingPanel_LegSpinner = value;
        }
    }
    
    public bool showRunPanel {
        set {
            // This branch runs only on a real change, so the reset below happens once per hide and
            // not on repeated false assignments.
            if(value != _showRunPanel) {
                if(value) {
                    if(TutorialManager.IsFTUEActive && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 2 &&
                    Match.mmd.currentInnings.overManager.currentOver.overNo == 1) {
                    }
                } else {
                    // Disabling the breathing animator leaves the button at whatever scale its
                    // last frame set, so the scale is forced back to 1.
                    FTUEBreathRunBtnAnimator.enabled = false;
                    FTUEBreathRunBtnAnimator.transform.localScale = new Vector3(1, 1, 1);
                    // anim holds every Animator under this object, inactive ones included, so each
                    // one returns to unit scale; it is null until Awake has run.
                    foreach(Animator animator in anim) {
                        animator.transform.localScale = new Vector3(1, 1, 1);
                    }

                    if(TutorialManager.IsFTUEActive) {
                        // The tutorial's take-run panel is closed only while the first-time
                        // tutorial is active.
                        TutorialManager.instance.takeRunPanel.SetActive(false);
                    }
                }
            }
            if ( value != _showRunPanel ) {
                runPanelAnimator.SetTrigger( value ? AnHash.Coming : AnHash.Going );
            }
            _showRunPanel = value;
        }
        get {
            return _showRunPanel;
        }
    }

    /// <summary>
    /// Passes 0 for each of the four selected special shot images through the shared GameManager
    /// helper; Start calls it so no shot begins selected.
    /// </summary>
    public void hideAllSelectedSpecialShot()
    {
        GameManager.gm.set_Transparency_Raycasttarget(helicopter_SelectedSpecialShot, 0);
        GameManager.gm.set_Transparency_Raycasttarget(reverseSweep_SelectedSpecialShot, 0);
        GameManager.gm.set_Transparency_Raycasttarget(scoop_SelectedSpecialShot, 0);
        GameManager.gm.set_Transparency_Raycasttarget(upperCut_SelectedSpecialShot, 0);
    }

    #region UnityMethods
    void Awake() {
        instance = this;

        battingPanelAnimator = BattingPanel.GetComponent< Animator >();
        legSpinnerPanelAnimator = BowlingPanel_LegSpinner.GetComponent< Animator >();
        runPanelAnimator = RunningPanel.GetComponent< Animator >();
        fastBowlerPanelAnimator = BowlingPanel_FastBowler.GetComponent<Animator>();
        offSpinnerPanelAnimator = BowlingPanel_OffSpinner.GetComponent<Animator>();
        // The true argument includes inactive children, so panels that start disabled are still
        // reset later by showRunPanel.
        anim = GetComponentsInChildren<Animator>(true);
    }

    /// <summary>
    /// Waits one second of scaled time, then freezes the game only if the run panel is still shown;
    /// if it was hidden meanwhile, time keeps running.
    /// </summary>
    IEnumerator PauseForRunTutorial() {
        yield return new WaitForSeconds(1f);
        if (_showRunPanel) {
            Time.timeScale = 0f;
        }
    }

    void Start() {
        // The inventory must be loaded before the counts below are read.
        InventoryData.instance.getInventory();
		// Concatenating with an empty string turns each count into its text, for example 3 becomes
		// "3".
		HelicoptersNo.text =  "" + InventoryData.instance.helicopters;
		ReversesNo.text = "" + InventoryData.instance.reverses; ScoopsNo.text = "" + InventoryData.instance.scoops;
		Upper_CutsNo.text = "" + InventoryData.instance.upper_Cuts; YorkersNo.text = "" + InventoryData.instance.yorkers;
		Reverse_SwingsNo.text = "" + InventoryData.instance.reverse_Swings; Carrom_BowlsNo.text = "" + InventoryData.instance.carrom_Bowls;
		DoosrasNo.text = "" + InventoryData.instance.doosras; GooglysNo.text = "" + InventoryData.instance.googlys;
		FlippersNo.text = "" + InventoryData.instance.flippers; TwoX_Speed_BoostNo.text = "" + InventoryData.instance.twoX_Speed_Boost;
        hideAllSelectedSpecialShot();
    }

    /// <summary>
    /// Rereads the counts without reloading inventory, so it should be called after InventoryData's
    /// fields change, for instance after a purchase or a use.
    /// </summary>
    public void refreshIAPInventoryText()
    {
        HelicoptersNo.text = "" + InventoryData.instance.helicopters;
        ReversesNo.text = "" + InventoryData.instance.reverses; ScoopsNo.text = "" + InventoryData.instance.scoops;
        Upper_CutsNo.text = "" + InventoryData.instance.upper_Cuts; YorkersNo.text = "" + InventoryData.instance.yorkers;
        Reverse_SwingsNo.text = "" + InventoryData.instance.reverse_Swings; Carrom_BowlsNo.text = "" + InventoryData.instance.carrom_Bowls;
        DoosrasNo.text = "" + InventoryData.instance.doosras; GooglysNo.text = "" + InventoryData.instance.googlys;
        FlippersNo.text = "" + InventoryData.instance.flippers; TwoX_Speed_BoostNo.text = "" + InventoryData.instance.twoX_Speed_Boost;
    }
    #endregion UnityMethods

    private Animator[] anim;
}
