/*
 * Drives the two vertical snapping team lists on the team-pick screen, one for your team and one
 * for the opponent. generateView fills both lists from LoadGameMenu.instance.teamDataArray and
 * hooks up the selection and highlight callbacks. It then scrolls each list down to the configured
 * default team. If a pick in one list matches the other list's pick, the other list scrolls one
 * step so the two picks differ. Highlighting sets the flag, the MenuAnimation player and the item
 * text colours. Update claims one finger per screen half by fingerId.
 */
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;


public class TeamSelectionScreen : MonoBehaviour
{

    public static TeamSelectionScreen instance;

    public SnappScrollingVertical ssvYourTeam;
    public SnappScrollingVertical ssvOpponentTeam;

    public GameObject[] yourTeamItems;
    public GameObject[] opponentTeamItems;

    public int yourTeamSelectedID;
    public int opponentTeamSelectedID;

    /// <summary>
    /// Default indices come from getTeamIndex; a value of -1 is replaced in setDeafultTeams by 0
    /// for yours and 1 for the opponent.
    /// </summary>
    private int defaultYourIndex, defaultOppoIndex;

    private int yourUIIndex;
    private int opponentUIIndex;

    public Image yourTeamFlag, opponentTeamFlag;
    public Image yourScrollTouch, opponentScrollTouch;


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Input.multiTouchEnabled = true;


    }

    public void generateView()
    {

        ssvYourTeam.ClearOldElement();
        // One scroll item is created per team, and the two callbacks receive the item index.
        ssvYourTeam.generateView(LoadGameMenu.instance.teamDataArray.Length, new UnityEngine.Events.UnityAction<int>(onItemSelectionYourTeam), new UnityEngine.Events.UnityAction<int>(onItemHighlightedYourTeam));
        setTeamsItemYour(ssvYourTeam.getScrollItems());
        ssvOpponentTeam.ClearOldElement();
        ssvOpponentTeam.generateView(LoadGameMenu.instance.teamDataArray.Length, new UnityEngine.Events.UnityAction<int>(onItemSelectionOpponentTeam), new UnityEngine.Events.UnityAction<int>(onItemHighlightedOpponentTeam));
        setTeamsItemOpponent(ssvOpponentTeam.getScrollItems());

        ssvYourTeam.tempAdjustments();
        ssvOpponentTeam.tempAdjustments();
         // Both lists start at their first items, so the picks start at 0 and 1 until the default
         // scrolling below moves them.
         yourTeamSelectedID = 0;
        opponentTeamSelectedID = 1;

        defaultYourIndex =  LoadGameMenu.instance.getTeamIndex(MlAppConfig.config.defaultYourTeam);
        defaultOppoIndex = LoadGameMenu.instance.getTeamIndex(MlAppConfig.config.defaultOpptTeam);
        // Runs last because it scrolls items that the calls above have just built.
        setDeafultTeams();
    }

    void setTeamsItemYour(GameObject[] generatedItems)
    {
        yourTeamItems = null;
        yourTeamItems = new GameObject[generatedItems.Length];
        yourTeamItems = generatedItems;
        // Item i is labelled with teamDataArray[i]'s full name in upper case, so item index and
        // team index match.
        for (int i = 0; i < generatedItems.Length; i++)
        {
            yourTeamItems[i].SetActive(true);
            yourTeamItems[i].GetComponentInChildren<Text>().text = LoadGameMenu.instance.teamDataArray[i].fullName.ToUpper();
        }
    }

    void setTeamsItemOpponent(GameObject[] generatedItems)
    {
        opponentTeamItems = null;
        opponentTeamItems = new GameObject[generatedItems.Length];
        opponentTeamItems = generatedItems;
        for (int i = 0; i < generatedItems.Length; i++)
        {
            opponentTeamItems[i].SetActive(true);
            opponentTeamItems[i].GetComponentInChildren<Text>().text = LoadGameMenu.instance.teamDataArray[i].fullName.ToUpper();
        }
    }


    private void onItemSelectionYourTeam(int index)
    {
       
        yourTeamSelectedID = index;
        if (Prefences.p.IsSoundActive())
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();

        // An index past the last team wraps to the first team.
        if (yourTeamSelectedID >= LoadGameMenu.instance.teamDataArray.Length)
            yourTeamSelectedID = 0;

        // On a clash with the opponent's pick, the opponent list scrolls down when your pick is
        // the first team and up in every other case.
        if (yourTeamSelectedID == opponentTeamSelectedID)
        {
            if (yourTeamSelectedID == 0)
                opponentTeamScrollDownBtn();
            else if (yourTeamSelectedID == LoadGameMenu.instance.teamDataArray.Length - 1)
                opponentTeamScrollUpBtn();
            else
                opponentTeamScrollUpBtn();

            if (yourTeamSelectedID >= LoadGameMenu.instance.teamDataArray.Length)
                yourTeamSelectedID = 0;

        }
        onItemHighlightedYourTeam(yourTeamSelectedID);
    }

    private void onItemSelectionOpponentTeam(int index)
    {
        

        opponentTeamSelectedID = index;
        if (Prefences.p.IsSoundActive())
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        // Resets to 0 only when both picks are out of range.
        if (opponentTeamSelectedID >= LoadGameMenu.instance.teamDataArray.Length && yourTeamSelectedID >= LoadGameMenu.instance.teamDataArray.Length)
            opponentTeamSelectedID = 0;
        if (opponentTeamSelectedID == yourTeamSelectedID)
        {
            if (opponentTeamSelectedID == 0)
                yourTeamScrollDownBtn();
            else if (opponentTeamSelectedID == LoadGameMenu.instance.teamDataArray.Length - 1)
                yourTeamScrollUpBtn();
            else
                yourTeamScrollUpBtn();

            if (opponentTeamSelectedID >= LoadGameMenu.instance.teamDataArray.Length)
                opponentTeamSelectedID = 0;
        }
        // Highlights using the raw index, not the opponentTeamSelectedID that may have been reset
        // above.
        onItemHighlightedOpponentTeam(index);


    }

    private void updateValues()
    {
        yourUIIndex = yourTeamSelectedID;
        opponentUIIndex = opponentTeamSelectedID;

    }

    private void onItemHighlightedYourTeam(int index)
    {
        

        yourUIIndex = index;
        // The index must be a valid team index, because the flag is read directly from
        // teamDataArray.
        yourTeamFlag.sprite = LoadGameMenu.instance.teamDataArray[index].flag;
        MenuAnimation.instance.showPlayer1(yourUIIndex);
        for (int i = 0; i < yourTeamItems.Length; i++)
        {
            // Greys every item (RGB 180) before the chosen one is whitened.
            yourTeamItems[i].transform.Find("TeamName").GetComponent<Text>().color = new Color32(180, 180, 180, 255);
        }
        if (yourTeamSelectedID < yourTeamItems.Length)
            yourTeamItems[index].transform.Find("TeamName").GetComponent<Text>().color = Color.white;
        else
            yourTeamItems[0].transform.Find("TeamName").GetComponent<Text>().color = Color.white;
    }
    private void onItemHighlightedOpponentTeam(int index)
    {
       

        opponentUIIndex = index;
        opponentTeamFlag.sprite = LoadGameMenu.instance.teamDataArray[index].flag;
        MenuAnimation.instance.showPlayer2(opponentUIIndex);
        for (int i = 0; i < opponentTeamItems.Length; i++)
        {
            opponentTeamItems[i].transform.Find("TeamName").GetComponent<Text>().color = new Color32(180, 180, 180, 255);
        }
        if (yourTeamSelectedID < opponentTeamItems.Length)
            opponentTeamItems[index].transform.Find("TeamName").GetComponent<Text>().color = Color.white;
        else
            opponentTeamItems[0].transform.Find("TeamName").GetComponent<Text>().color = Color.white;
    }

    private void setYourDefaultTeam(int index)
    {
        // Presses scroll-down once per step from the top; for example, index 3 gives three
        // presses, so the list must start at its first item.
        while (index > 0)
        {
            yourTeamScrollDownBtn();
            --index;
        }
    }

    private void setOpponentDefaultTeam(int index)
    {
        while (index > 0)
        {
            opponentTeamScrollDownBtn();
            --index;
        }
    }

    public void yourTeamScrollUpBtn()
    {
        ssvYourTeam.scrollUpBtn();
    }

    public void yourTeamScrollDownBtn()
    {
        ssvYourTeam.scrollDownBtn();
    }

    public void opponentTeamScrollUpBtn()
    {
        ssvOpponentTeam.scrollUpBtn();
    }

    public void opponentTeamScrollDownBtn()
    {
        ssvOpponentTeam.scrollDownBtn();
    }


    private void setDeafultTeams()
    {
        // When your default index is larger, your list moves first; otherwise the opponent list
        // moves first.
        if (defaultYourIndex > defaultOppoIndex)
        {
            setYourDefaultTeam(defaultYourIndex == -1 ? 0 : defaultYourIndex);
            setOpponentDefaultTeam(defaultOppoIndex == -1 ? 1 : defaultOppoIndex);

        }
        else
        {
            setOpponentDefaultTeam(defaultOppoIndex == -1 ? 1 : defaultOppoIndex);
            setYourDefaultTeam(defaultYourIndex == -1 ? 0 : defaultYourIndex);
        }
    }

    /// <summary>
    /// Finger IDs claimed on the left and right halves of the screen; -1 means the slot is free.
    /// </summary>
    int finId1 = -1;
    int finId2 = -1;
    void Update()
    {

        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                processTouch(touch);
            }
        }
    }

    void processTouch(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            // Screen.width / 2 is integer division, so a touch exactly on the midline counts as
            // the left half.
            if (touch.position.x <= Screen.width / 2)
            {
                if (finId1 == -1)
                {
                    finId1 = touch.fingerId;
                }
            }
        }
        // The first touch to begin on a half claims that half's slot; later touches on the same
        // half are ignored until the slot is freed.
        if (touch.phase == TouchPhase.Began)
        {
            if (touch.position.x > Screen.width / 2)
            {
                if (finId2 == -1)
                {
                    finId2 = touch.fingerId;
                }
            }
        }

        // Only the Ended phase frees a slot, and finId1 is checked before finId2.
        if (touch.phase == TouchPhase.Ended)
        {
            if (touch.fingerId == finId1)
            {
                finId1 = -1;
            }
            else if(touch.fingerId == finId2)
            {
                finId2 = -1;
            }
        }
    }
}
