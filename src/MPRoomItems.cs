/*
 * Renders one multiplayer room card from a Config and wires its join button. SetData copies the
 * config's name, pot and entry fee into string fields and compares the fee with the wallet amount
 * to set isUnLocked. It then calls updateData, which tints the card, toggles the locked overlay
 * and info button, and rebinds the join button. A locked card's button opens a low-coins prompt
 * that leads to the store. An unlocked card's button runs joinRoomBtnOnClick, which does nothing
 * while cached config is shown and refuses the join when five or more tournaments are active.
 */
using UnityEngine;
using UnityEngine.UI;

public class MPRoomItems : MonoBehaviour
{
    public Config config;
    public Image lockedImage;
    public Image coinImage;
    public Image backGround;
    public Button joinRoomBtn;
    public Button infoBtn;
    public bool isUnLocked;
    /// <summary>
    /// Needs at least four elements: setTexts writes name, prize, entry fee and button label into
    /// them by position, in that order.
    /// </summary>
    public Text[] texts;
    [Header("Required Values")]
    public string roomName;
    public string prize;
    public string entryFees;
    public string joinRoomBtnString;
    public int index;
    public long entryAmount;
    public Color32 clr;
    

    /// <summary>
    /// Only the two named challenges get a special tint; any other name leaves backGround.color at
    /// whatever value it already had.
    /// </summary>
    private void updateData()
    {
        // The comparison works against upper-case literals because SetData upper-cases config.name
        // before this runs.
        if(roomName == "ELITE CHALLENGE")
        {
            clr = new Color32(255,228,105,251);
            backGround.color = clr;
        }
        else if(roomName == "GRAND CHALLENGE")
        {
            clr = new Color32(236,116,155,255);
            backGround.color = clr;
        }
        
        // This block runs after the challenge tint, so the grey overrides any tint chosen above.
        if (isUnLocked == false)
        {
            lockedImage.gameObject.SetActive(true);
            infoBtn.gameObject.SetActive(true);
            // The button stays interactable so a tap reaches the low-coins prompt rather than
            // being swallowed.
            joinRoomBtn.interactable = true;
            joinRoomBtnString = "LOCKED";
            clr = new Color32(101, 101, 101, 240);
            backGround.color = clr;
            coinImage.color = clr;

            // SetData can run again on the same card when the scroll view reuses it, so listeners
            // are cleared first; otherwise each refresh would stack another handler and one tap
            // would fire several times.
            joinRoomBtn.onClick.RemoveAllListeners();
            joinRoomBtn.onClick.AddListener(() =>
            {
                infoBtnOnClick();
            });
        }

        else
        {
            lockedImage.gameObject.SetActive(false);
            infoBtn.gameObject.SetActive(false);
            coinImage.color = Color.white;
            joinRoomBtnString = "JOIN";

            joinRoomBtn.onClick.RemoveAllListeners();
            // The lambda captures this instance, so it reads roomName and entryAmount at click
            // time, not at bind time.
            joinRoomBtn.onClick.AddListener(() =>
            {
                joinRoomBtnOnClick(roomName, entryAmount);
            });
        }

        setTexts(roomName, prize, entryFees, joinRoomBtnString);
    }

    /// <summary>
    /// YES opens the store prefab and marks the dashboard's current screen as STORE; NO does
    /// nothing.
    /// </summary>
    public void infoBtnOnClick()
    {
        ModalPanel.Instance().Choice("Sorry, you don't have sufficient coins to join room \nVisit store to add more coins", string.Empty, () =>
        {
            InstantiateMpStore.instance.InstantiatePrefab();
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.STORE;
        }, () =>
        {
            //do nothing
        }, "YES", "NO");
    }

   public void joinRoomBtnOnClick(string roomName, long entryAmount)
   {
        // While the cards still show the PlayerPrefs copy, taps are ignored, so a join only
        // proceeds once the server list has replaced the cached one.
        if(MPRoomScrollView.instance.isCachedConfig == true)
        {
            return;
        }

        //check if user has already joined 5 rooms
        if (MPUserTournamentStatus.instance != null && MPUserTournamentStatus.instance.activeTournaments.Count >= 5)
        {
            ModalPanel.Instance().Alert("You have already joined maximum allowed rooms.\nWait for a challenge to end.", () =>
            {
                SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            }, "OKAY");
            return;
        }

        Debug.Log("GO TO >>>>>Serach opponent screen");

        // The join screen is shown with this card's config, then the wallet text is refreshed, the
        // room list is hidden and the FTUE is told a join happened.
        InstantiateMPJoinTournamentScreen.instance.InstantiatePrefab().show(config);
        LoadMPDashBoardScreen.instance.setWalletText();
        MPJoinRoomScreen.instance.hide();
        MpMainMenuFTUE.instance.joinTournamentClicked();

        // The flag defaults to 1 when absent, so the event fires on the first join only; setting
        // it to 0 prevents repeats.
        if (PlayerPrefs.GetInt("First_Multiplayer_Join_Room", 1) == 1)
        {
            Adscalls.instance.TDFirst_Multiplayer_Join_Room(config);
            PlayerPrefs.SetInt("First_Multiplayer_Join_Room", 0);
        }
    }

    public void SetData(Config config)
   {
        this.config = config;
        entryAmount = config.entry_fee;
        roomName = config.name.ToUpper();
        prize = config.total_pot.ToString();
        entryFees = config.entry_fee.ToString();

        // The test is strictly greater: a fee of 500 with a wallet of 500 unlocks, while a wallet
        // of 499 locks.
        if (entryAmount > MPWallet.instance._fetchMPWallet.walletAmount)
        {
            isUnLocked = false;
        }
        else
        {
            isUnLocked = true;
        }

        updateData();
   }

    /// <summary>
    /// The parameter array shadows the texts field; this.texts is the UI array, and it must be at
    /// least as long as the arguments or indexing throws.
    /// </summary>
    private void setTexts(params string[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            this.texts[i].text = texts[i];
        }
    }
}
