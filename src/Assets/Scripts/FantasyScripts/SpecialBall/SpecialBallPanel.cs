/*
 * Handles the in-match buttons that pick a special delivery for the bowling side. Each handler
 * tries three outcomes in order. First, it spends one stocked ball from InventoryData, marks the
 * press on BowlingUser.bUI with the matching SpecialBallProperty, saves the inventory and
 * refreshes the IAP counters. With no stock but a network connection and an available video, it
 * offers a rewarded video through ModalPanel. Otherwise it shows an alert. While the tutorial's
 * special-ball prompt is visible, every non-yorker button redirects to yorkerBtn, which selects a
 * yorker without spending stock. Popups set Time.timeScale to 0, and their dismiss callbacks set
 * it to 0.9.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Holds no per-press state; every handler reads and writes shared singletons such as
/// TutorialManager, InventoryData, BowlingUser.bUI, ModalPanel and BeltarixSDKML.
/// </summary>
public class SpecialBallPanel : MonoBehaviour {
    #region MonoBehaviour Methods

    /// <summary>
    /// Assigned in Awake; if several panels run Awake, the last one to do so is the one stored.
    /// </summary>
    public static SpecialBallPanel instance;
    public Animator[] FTUEspecialBall;

    /// <summary>
    /// Stores this component in the static field, which stays null until this Awake has run.
    /// </summary>
    public void Awake() {
        instance = this;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// The three outcomes come in priority order: spend a stocked googly, offer a rewarded video,
    /// or show an alert. Example: googlys = 2 selects the googly and leaves 1, while googlys = 0,
    /// online, with a video ready opens the YES/NO prompt.
    /// </summary>
    public void googlyBtn() {
        // The tutorial branch differs from the else branch only in the redirect check below; the
        // remaining steps are identical in both.
        if (TutorialManager.IsFTUEActive == true) {
            // While the tutorial's special-ball prompt is visible, tapping googly counts as a
            // yorker press, so the tutorial step is completed through yorkerBtn and no googly is
            // spent.
            if (TutorialManager.instance.showSpecialBallGO.activeSelf == true) {
                yorkerBtn();
            }
            else {
                // A count of zero or less skips selection and falls through to the rewarded-video
                // path, so the decrement below never runs on an empty stock.
                if (InventoryData.instance.googlys > 0) {
                    // The selection is recorded only as these two fields on BowlingUser.bUI;
                    // nothing in this method bowls the ball.
                    BowlingUser.bUI.hasPressedSpecialShot = true;
                    BowlingUser.bUI.sbp = SpecialBallProperty.googly;
                    // The count is decremented first so that setInventory and the refreshed
                    // inventory text both see the reduced value.
                    InventoryData.instance.googlys--;
                    InventoryData.instance.setInventory();
                    InGameIAPElements.instance.refreshIAPInventoryText();
                }
                else if (Application.internetReachability != NetworkReachability.NotReachable) {

                    // Reached only when the device reports some network reachability. With no
                    // network, the connection alert appears even if mediation would report a
                    // video.
                    if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                        // If the modal is already open, the press is ignored entirely: no second
                        // prompt appears and Time.timeScale is not touched.
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            // Freezes the game while the prompt is up; only the NO callback below
                            // changes the time scale again.
                            Time.timeScale = 0.0f;
                            // The first callback requests the ad and the second declines. Neither
                            // callback adds a googly to the inventory or selects one.
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Googly Ball. ", () => {
                                // All three fields are assigned before ShowRewardedVideoAds is
                                // called, so the ad request runs with the googly values already in
                                // place.
                                BeltarixSDKML.instance.vidoePlace = "googlyBall";
                                BeltarixSDKML.instance.adLocation = "googlyBall";
                                BeltarixSDKML.instance.adType = "rewardedVideo";

                                BeltarixSDKML.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () => {
                                // Declining sets the time scale to 0.9, not to 1, before closing
                                // the panel.
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }

                    }
                    else {
                        // Online but no video ready: a one-button alert, which also pauses the
                        // game until it is dismissed.
                        RewardVideoAdIsNotAvailable();
                    }

                }
                else {
                    // No network at all: the connection alert is shown instead of the video
                    // prompt.
                    InternetConnectionPopUp();
                }
            }
        }
        else {
            // Outside the tutorial the flow is the same as above, just without the redirect to
            // yorkerBtn.
            if (InventoryData.instance.googlys > 0) {
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.googly;
                InventoryData.instance.googlys--;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();
            }
            else if (Application.internetReachability != NetworkReachability.NotReachable) {

                if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                    if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                        ModalPanel.Instance().modalPanelObject.SetActive(true);
                        Time.timeScale = 0.0f;
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Googly Ball. ", () => {
                            BeltarixSDKML.instance.vidoePlace = "googlyBall";
                            BeltarixSDKML.instance.adLocation = "googlyBall";
                            BeltarixSDKML.instance.adType = "rewardedVideo";

                            BeltarixSDKML.instance.ShowRewardedVideoAds();
                            ModalPanel.Instance().ClosePanel();
                        }, () => {
                            Time.timeScale = 0.9f;
                            ModalPanel.Instance().ClosePanel();
                        }, "YES", "NO");
                    }

                }
                else {
                    RewardVideoAdIsNotAvailable();
                }

            }
            else {
                InternetConnectionPopUp();
            }
        }
    }
    /// <summary>
    /// Same three-step flow as googlyBtn, keyed on InventoryData.flippers and
    /// SpecialBallProperty.flipper; the video request sets only vidoePlace, to "flipperBall".
    /// </summary>
    public void flipperBtn() {
        if (TutorialManager.IsFTUEActive == true) {
            // Tutorial redirect as in googlyBtn: a yorker is selected and no flipper is spent.
            if (TutorialManager.instance.showSpecialBallGO.activeSelf == true) {
                yorkerBtn();
            }
            else {
                if (InventoryData.instance.flippers > 0) {
                    BowlingUser.bUI.hasPressedSpecialShot = true;
                    BowlingUser.bUI.sbp = SpecialBallProperty.flipper;
                    InventoryData.instance.flippers--;
                    InventoryData.instance.setInventory();
                    InGameIAPElements.instance.refreshIAPInventoryText();
                }
                else if (Application.internetReachability != NetworkReachability.NotReachable) {

                    if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            Time.timeScale = 0.0f;
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Flipper Ball. ", () => {
                                BeltarixSDKML.instance.vidoePlace = "flipperBall";
                                BeltarixSDKML.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () => {
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }

                    }
                    else {
                        RewardVideoAdIsNotAvailable();
                    }
                }
                else {
                    InternetConnectionPopUp();
                }
            }
        }
        else {
            // Non-tutorial path: identical steps without the redirect.
            if (InventoryData.instance.flippers > 0) {
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.flipper;
                InventoryData.instance.flippers--;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();
            }
            else if (Application.internetReachability != NetworkReachability.NotReachable) {

                if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                    if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                        ModalPanel.Instance().modalPanelObject.SetActive(true);
                        Time.timeScale = 0.0f;
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Flipper Ball. ", () => {
                            BeltarixSDKML.instance.vidoePlace = "flipperBall";
                            BeltarixSDKML.instance.ShowRewardedVideoAds();
                            ModalPanel.Instance().ClosePanel();
                        }, () => {
                            Time.timeScale = 0.9f;
                            ModalPanel.Instance().ClosePanel();
                        }, "YES", "NO");
                    }

                }
                else {
                    RewardVideoAdIsNotAvailable();
                }
            }
            else {
                InternetConnectionPopUp();
            }
        }
    }
    /// <summary>
    /// Same three-step flow as googlyBtn, keyed on InventoryData.carrom_Bowls and
    /// SpecialBallProperty.carrom; the video request sets only vidoePlace, to "carromBall".
    /// </summary>
    public void carromBtn() {
        if (TutorialManager.IsFTUEActive == true) {
            // Tutorial redirect: a yorker is selected and carrom_Bowls is left unchanged.
            if (TutorialManager.instance.showSpecialBallGO.activeSelf == true) {
                yorkerBtn();
            }
            else {
                if (InventoryData.instance.carrom_Bowls > 0) {
                    BowlingUser.bUI.hasPressedSpecialShot = true;
                    BowlingUser.bUI.sbp = SpecialBallProperty.carrom;
                    InventoryData.instance.carrom_Bowls--;
                    InventoryData.instance.setInventory();
                    InGameIAPElements.instance.refreshIAPInventoryText();
                }
                else if (Application.internetReachability != NetworkReachability.NotReachable) {
                    if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            Time.timeScale = 0.0f;
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Carrom Ball. ", () => {
                                BeltarixSDKML.instance.vidoePlace = "carromBall";
                                BeltarixSDKML.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () => {
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }

                    }
                    else {
                        RewardVideoAdIsNotAvailable();
                    }

                }
                else {
                    InternetConnectionPopUp();
                }
            }
        }
        else {
            if (InventoryData.instance.carrom_Bowls > 0) {
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.carrom;
                InventoryData.instance.carrom_Bowls--;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();
            }
            else if (Application.internetReachability != NetworkReachability.NotReachable) {
                if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                    if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                        ModalPanel.Instance().modalPanelObject.SetActive(true);
                        Time.timeScale = 0.0f;
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Carrom Ball. ", () => {
                            BeltarixSDKML.instance.vidoePlace = "carromBall";
                            BeltarixSDKML.instance.ShowRewardedVideoAds();
                            ModalPanel.Instance().ClosePanel();
                        }, () => {
                            Time.timeScale = 0.9f;
                            ModalPanel.Instance().ClosePanel();
                        }, "YES", "NO");
                    }

                }
                else {
                    RewardVideoAdIsNotAvailable();
                }

            }
            else {
                InternetConnectionPopUp();
            }
        }
    }
    /// <summary>
    /// Same three-step flow as googlyBtn, keyed on InventoryData.doosras and
    /// SpecialBallProperty.doosra; the video request sets only vidoePlace, to "doosraBall".
    /// </summary>
    public void doosraBtn() {
        if (TutorialManager.IsFTUEActive == true) {
            // Tutorial redirect: a yorker is selected and doosras is left unchanged.
            if (TutorialManager.instance.showSpecialBallGO.activeSelf == true) {
                yorkerBtn();
            }
            else {
                if (InventoryData.instance.doosras > 0) {
                    BowlingUser.bUI.hasPressedSpecialShot = true;
                    BowlingUser.bUI.sbp = SpecialBallProperty.doosra;
                    InventoryData.instance.doosras--;
                    InventoryData.instance.setInventory();
                    InGameIAPElements.instance.refreshIAPInventoryText();
                }
                else if (Application.internetReachability != NetworkReachability.NotReachable) {

                    if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            Time.timeScale = 0.0f;
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Doosra Ball. ", () => {
                                BeltarixSDKML.instance.vidoePlace = "doosraBall";
                                BeltarixSDKML.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () => {
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }

                    }
                    else {
                        RewardVideoAdIsNotAvailable();
                    }
                }
                else {
                    InternetConnectionPopUp();
                }
            }
        }
        else {
            if (InventoryData.instance.doosras > 0) {
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.doosra;
                InventoryData.instance.doosras--;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();
            }
            else if (Application.internetReachability != NetworkReachability.NotReachable) {

                if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                    if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                        ModalPanel.Instance().modalPanelObject.SetActive(true);
                        Time.timeScale = 0.0f;
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Doosra Ball. ", () => {
                            BeltarixSDKML.instance.vidoePlace = "doosraBall";
                            BeltarixSDKML.instance.ShowRewardedVideoAds();
                            ModalPanel.Instance().ClosePanel();
                        }, () => {
                            Time.timeScale = 0.9f;
                            ModalPanel.Instance().ClosePanel();
                        }, "YES", "NO");
                    }

                }
                else {
                    RewardVideoAdIsNotAvailable();
                }
            }
            else {
                InternetConnectionPopUp();
            }
        }
    }
    /// <summary>
    /// This is the only handler without a separate tutorial branch. The tutorial prompt is folded
    /// into the selection test, so it succeeds with zero yorkers while the prompt is visible. The
    /// other five handlers call it for exactly that case.
    /// </summary>
    public void yorkerBtn() {
        // Example: yorkers = 0 with the tutorial prompt showing still selects the yorker; yorkers
        // = 0 without the prompt goes on to the video offer.
        if (InventoryData.instance.yorkers > 0 || (TutorialManager.IsFTUEActive == true && TutorialManager.instance.showSpecialBallGO.activeSelf == true)) {
            BowlingUser.bUI.hasPressedSpecialShot = true;
            BowlingUser.bUI.sbp = SpecialBallProperty.yorker;
            // The same tutorial test decides between closing the tutorial prompt and spending
            // stock, never both, so the tutorial yorker costs nothing.
            if (TutorialManager.IsFTUEActive == true && TutorialManager.instance.showSpecialBallGO.activeSelf == true) {
                TutorialManager.instance.hideSpecialBall();
            }
            else {
                // Reached only when yorkers is above zero, because the tutorial case took the
                // other branch.
                InventoryData.instance.yorkers--;
                InventoryData.instance.setInventory();
            }
            // The counters are refreshed on both paths, including the free tutorial one.
            InGameIAPElements.instance.refreshIAPInventoryText();
        }
        else if (Application.internetReachability != NetworkReachability.NotReachable) {

            // Offline and no-video cases are handled exactly as in the other handlers.
            if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);
                    Time.timeScale = 0.0f;
                    ModalPanel.Instance().Choice("Watch Video To Get 1 Yorker Ball. ", () => {
                        BeltarixSDKML.instance.vidoePlace = "yorkerBall";
                        BeltarixSDKML.instance.ShowRewardedVideoAds();
                        ModalPanel.Instance().ClosePanel();
                    }, () => {
                        Time.timeScale = 0.9f;
                        ModalPanel.Instance().ClosePanel();
                    }, "YES", "NO");
                }
            }
            else {
                RewardVideoAdIsNotAvailable();
            }
        }
        else {
            InternetConnectionPopUp();
        }
    }
    /// <summary>
    /// Same three-step flow as googlyBtn, keyed on InventoryData.reverse_Swings and
    /// SpecialBallProperty.reverseSwing; the video request sets only vidoePlace, to
    /// "reverse_SwingsBall".
    /// </summary>
    public void reverseSwingBtn() {
        if (TutorialManager.IsFTUEActive == true) {
            // Tutorial redirect: a yorker is selected and reverse_Swings is left unchanged.
            if (TutorialManager.instance.showSpecialBallGO.activeSelf == true) {
                yorkerBtn();
            }
            else {
                if (InventoryData.instance.reverse_Swings > 0) {
                    BowlingUser.bUI.hasPressedSpecialShot = true;
                    BowlingUser.bUI.sbp = SpecialBallProperty.reverseSwing;
                    InventoryData.instance.reverse_Swings--;
                    InventoryData.instance.setInventory();
                    InGameIAPElements.instance.refreshIAPInventoryText();
                }
                else if (Application.internetReachability != NetworkReachability.NotReachable) {

                    if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            Time.timeScale = 0.0f;
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Reverse Swing Ball. ", () => {
                                BeltarixSDKML.instance.vidoePlace = "reverse_SwingsBall";
                                BeltarixSDKML.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () => {
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }
                    }
                    else {
                        RewardVideoAdIsNotAvailable();
                    }

                }
                else {
                    InternetConnectionPopUp();
                }
            }
        }
        else {
            if (InventoryData.instance.reverse_Swings > 0) {
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.reverseSwing;
                InventoryData.instance.reverse_Swings--;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();
            }
            else if (Application.internetReachability != NetworkReachability.NotReachable) {

                if (SydaTec.NAZARASDK.Mediation.isVideoAvailable()) {
                    if (!ModalPanel.Instance().modalPanelObject.activeSelf) {
                        ModalPanel.Instance().modalPanelObject.SetActive(true);
                        Time.timeScale = 0.0f;
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Reverse Swing Ball. ", () => {
                            BeltarixSDKML.instance.vidoePlace = "reverse_SwingsBall";
                            BeltarixSDKML.instance.ShowRewardedVideoAds();
                            ModalPanel.Instance().ClosePanel();
                        }, () => {
                            Time.timeScale = 0.9f;
                            ModalPanel.Instance().ClosePanel();
                        }, "YES", "NO");
                    }
                }
                else {
                    RewardVideoAdIsNotAvailable();
                }

            }
            else {
                InternetConnectionPopUp();
            }
        }
    }

    /// <summary>
    /// Shared by all six handlers. It pauses the game, and when OKAY is pressed it sets the time
    /// scale to 0.9 and plays the button sound.
    /// </summary>
    private void InternetConnectionPopUp() {
        // Pauses before the alert opens, so play stays frozen until the OKAY callback runs.
        Time.timeScale = 0f;

        ModalPanel.Instance().Alert("You don't have internet connection.", () => {
            Time.timeScale = 0.9f;
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);

        }, "OKAY");
    }

    /// <summary>
    /// Same pattern as InternetConnectionPopUp with a different message; it is used when the device
    /// is online but Mediation.isVideoAvailable returns false.
    /// </summary>
    private void RewardVideoAdIsNotAvailable() {
        Time.timeScale = 0f;
        ModalPanel.Instance().Alert("No Reward Videos Available to show.", () => {
            Time.timeScale = 0.9f;
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);

        }, "OKAY");
    }

    #endregion
}
