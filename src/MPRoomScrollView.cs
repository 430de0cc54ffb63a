/*
 * Holds the horizontal list of room cards and reuses them across refreshes.
 * InitAndPopulateMPRoomItems first adjusts spacing for one or two rooms and records whether the
 * configs are cached, a flag that MPRoomItems checks before allowing joins. It then instantiates
 * cards only where the list is short and calls SetData on each card in config order.
 * InitializeFtueItem separately builds a single tutorial card under ftueParent from the first
 * stored config.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MPRoomScrollView : MonoBehaviour
{
    public static MPRoomScrollView instance;
    public GameObject mpRoomItem;
    public HorizontalLayoutGroup horizontalLayout;
    public RectTransform scrollContent;
    public ScrollRect scrollRect;
    /// <summary>
    /// True while the cards show the PlayerPrefs copy; MPRoomItems.joinRoomBtnOnClick returns early
    /// while it is set.
    /// </summary>
    public bool isCachedConfig;

    [Header("FTUE Elements")]
    public GameObject ftueBG;
    public Transform ftueParent;
    public int noOfItems = 10;
    /// <summary>
    /// Cards at indexes beyond the current config count are neither removed nor updated by
    /// InitAndPopulateMPRoomItems.
    /// </summary>
    public List<MPRoomItems> items = new List<MPRoomItems>();
    

    private void Awake()
    {
        instance = this;
    }

    public void InitAndPopulateMPRoomItems(List<Config> roomConfigs, bool isCached)
    {
        handleScrollView(roomConfigs.Count);

       this.isCachedConfig = isCached;
       for(int i=0; i < roomConfigs.Count; i++)
       {
            // A card is missing when index i is at or past items.Count. Example: with 3 existing
            // cards and 5 configs, new cards are instantiated for i = 3 and i = 4.
            if (i + 1 > items.Count)
            {
                Debug.Log("Instantiate " + i);
                GameObject go = Instantiate(mpRoomItem, horizontalLayout.transform);
                MPRoomItems mProomItem = go.GetComponent<MPRoomItems>();
                items.Add(mProomItem);
            }
            Debug.Log("SetData " + i);
            items[i].SetData(roomConfigs[i]);
        }
    }

    public void InitializeFtueItem()
    {
        // Existing tutorial cards are destroyed first, so repeated calls do not pile up copies
        // under ftueParent.
        MPRoomItems[] previousTutorialItems = ftueParent.GetComponentsInChildren<MPRoomItems>();

        if (previousTutorialItems.Length > 0)
        {
            for (int i = 0; i < previousTutorialItems.Length; i++)
            {
                Destroy(previousTutorialItems[i].gameObject);
            }
        }

        previousTutorialItems = null;
        GameObject go = Instantiate(mpRoomItem, ftueParent);
        MPRoomItems mProomItem = go.GetComponent<MPRoomItems>();
        // Requires allConfigs to be set and non-empty, either by the server callback or by the
        // cached copy in MPTournamentRoomConfig.
        mProomItem.SetData(MPTournamentRoomConfig.instance.allConfigs[0]);
    }

    /// <summary>
    /// With 0 or 3+ rooms nothing changes. One room is centred with spacing 0 and left padding 330;
    /// two rooms get spacing 300 and padding 180. These values stay in place for later calls.
    /// </summary>
    private void handleScrollView(int count)
    {
        if(count > 2)
        {
            return;
        }

        if(count == 1)
        {
            horizontalLayout.spacing = 0;
            horizontalLayout.padding.left = 330;
        }

        else if(count == 2)
        {
            horizontalLayout.spacing = 300;
            horizontalLayout.padding.left = 180;
        }
    }
}
