/*
 * Builds and runs the live-event screen. It places one item per live series, fills a scroll list
 * of match rows for a chosen series, and handles play, resume, delete and back actions from those
 * rows. Series and match data live in LiveSeriesData; refreshUI reorders that series' Matches
 * array so row order on screen follows array order. refreshUI stores the row transforms that
 * updateEndsInTimeForActiveSeries then uses for countdowns and buttons. Click handlers find their
 * match from the clicked row's sibling index, and saved games are tracked in RSManager and in
 * PlayerPrefs keys built from each match's unique key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class LiveEventsUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so other scripts reach this screen through it.
    /// </summary>
    public static LiveEventsUI instance;
    public ScrollRect matchesScroll;
    public GameObject matchPrefab;
    public GameObject eventPrefab;
    public Transform seriesScrollRect;
    public Transform MatchesScrollRect;
    /// <summary>
    /// Index into LiveSeriesData.allLiveEventInfo. OnClickPlay, onClickdeleteMatch and the
    /// countdown refresh read it to pick their series.
    /// </summary>
    public int currentActiveSeries;    //current selected series
    public Text eventName;
    public LiveEventsTransform eventItemTransform;
    public GameObject eventSeriesPanel;
    public GameObject matchesPanel;
    /// <summary>
    /// Series items created by generateEvents, in the same order as allLiveEventInfo; single-player
    /// mode clicks entry 0 directly.
    /// </summary>
    private List<GameObject> modeItemList = new List<GameObject>();
    /// <summary>
    /// Once true, generateEvents skips creating series items again. It is set only after the last
    /// series is placed.
    /// </summary>
    public bool isEventsGenerated;
    /// <summary>
    /// Row roots of the match list built by refreshUI, indexed like the sorted Matches array.
    /// updateEndsInTimeForActiveSeries reads these by match index, so it must follow a refreshUI
    /// that built rows for the same series.
    /// </summary>
    private Transform[] allMatchesOfActiveSeries = new Transform[1];
    private string eventCountry;
    /// <summary>
    /// Fields rather than locals, so they keep whatever slot index an earlier call found.
    /// </summary>
    private int tempIndex1, tempIndex2;

    public Match_local selectedMatch;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    /// <summary>
    /// Creates one series item per live event and places each one with setTransform. In
    /// single-player mode it then opens the first series straight away and hides the series panel.
    /// </summary>
    public void generateEvents()
    {
        if (!isEventsGenerated)                                                   //To enable EventsUI to only Generate Event List once when EventsUI is activated
        {
            for (int i = 0; i < LiveSeriesData.instance.allLiveEventInfo.Length; i++)                 //adds all series to scroll View
            {
                GameObject venueItem = Instantiate(eventPrefab);
                // The parent must be chosen before scale and position are reset, so the reset
                // values apply in the new parent's local space.
                setTransform(venueItem, i);                                            //To Set the tranform of event on some condition like if home country matches team or venue is same as event country
                venueItem.transform.localScale = Vector3.one;
                venueItem.transform.localPosition = Vector3.zero;
                venueItem.SetActive(true);
                venueItem.GetComponent<LiveModeEventItem>().setData(i);
                modeItemList.Add(venueItem);

                // Only the last series sets the flag, using the length of its formatted duration.
                // An example duration such as "1st Mar - 5th Apr" is far longer than 5 characters.
                if (i == LiveSeriesData.instance.allLiveEventInfo.Length - 1)                                    //Once all event items are generated Set isEventsGenerated  value accordingly
                {
                    if (getSeriesDuration(LiveSeriesData.instance.allLiveEventInfo[i].StartDate, LiveSeriesData.instance.allLiveEventInfo[i].EndDate).Length > 5)  //For Lat  year Next year events
                    {
                        isEventsGenerated = true;
                    }
                    else
                    {
                        isEventsGenerated = false;
                    }
                }
            }
        }
        // This runs whether or not items were generated in this call, so modeItemList must already
        // hold at least one item.
        if (Match.mmd.isSinglePlayerMode)
        {
            modeItemList[0].GetComponent<LiveModeEventItem>().onClickSeries();
            eventSeriesPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Picks a slot for a series item from eventItemTransform.allTransform, keyed by the teams of
    /// the series' first match. Slot names are upper-cased before they are compared with the team
    /// strings, so a slot named "Abc" matches team "ABC". It tries Team1's slot, then Team2's, and
    /// falls back to the slot at index plus the number of events. A slot counts as free only while
    /// it has no children.
    /// </summary>
    private void setTransform(GameObject series, int index)
    {

        for (int i = 0; i < eventItemTransform.allTransform.Length; i++)
        {
            if (eventItemTransform.allTransform[i].gameObject.name.ToUpper() == LiveSeriesData.instance.allLiveEventInfo[index].Matches[0].Team1)
            {
                tempIndex1 = i;
                break;
            }
        }
        for (int j = 0; j < eventItemTransform.allTransform.Length; j++)
        {
            if (eventItemTransform.allTransform[j].gameObject.name.ToUpper() == LiveSeriesData.instance.allLiveEventInfo[index].Matches[0].Team2)
            {
                tempIndex2 = j;
                break;
            }
        }

        // The lookups above leave tempIndex1 unchanged when no slot name matches, so this string
        // is compared again below before Team1's slot is used.
        eventCountry = LiveSeriesData.instance.allLiveEventInfo[index].Matches[0].Team1;

        // Team1's slot is used only if it is still empty; otherwise Team2's slot is tried under
        // the same name check.
        if (eventItemTransform.allTransform[tempIndex1].gameObject.name.ToUpper() == eventCountry.ToUpper())
        {
            if (eventItemTransform.allTransform[tempIndex1].childCount <= 0)
            {
                series.transform.SetParent(eventItemTransform.allTransform[tempIndex1], false);
            }
            else
            {
                eventCountry = LiveSeriesData.instance.allLiveEventInfo[index].Matches[0].Team2;
                if (eventItemTransform.allTransform[tempIndex2].gameObject.name.ToUpper() == eventCountry.ToUpper())
                {
                    if (eventItemTransform.allTransform[tempIndex2].childCount <= 0)
                    {
                        series.transform.SetParent(eventItemTransform.allTransform[tempIndex2], false);
                    }
                    else if (eventItemTransform.allTransform[index + LiveSeriesData.instance.allLiveEventInfo.Length] != null)
                    {
                        series.transform.SetParent(eventItemTransform.allTransform[index + LiveSeriesData.instance.allLiveEventInfo.Length], false);
                    }
                }

            }

        }


        else
        {
            if (eventItemTransform.allTransform[index].childCount <= 0)
            {
                series.transform.SetParent(eventItemTransform.allTransform[index], false);
            }
            else
            {
                series.transform.SetParent(eventItemTransform.allTransform[index + LiveSeriesData.instance.allLiveEventInfo.Length], false);
            }

        }
    }

    /// <summary>
    /// This function will generate match scroll view
    /// Also Sort Matches in order of unlocked, locked, expired
    /// </summary>
    public void refreshUI(int selectedseries)
    {
        // Without events data nothing is rebuilt, and the old rows and title stay as they were.
        if (LiveSeriesData.instance.isEventsDataAvailable)
        {

            eventName.text = LiveSeriesData.instance.allLiveEventInfo[selectedseries].name1 + " " + LiveSeriesData.instance.allLiveEventInfo[selectedseries].name2
                            + " " + LiveSeriesData.instance.allLiveEventInfo[selectedseries].name3;

            // Destroy takes effect at the end of the frame, so the old rows are still children
            // while the new ones are added below them.
            foreach (Transform T in MatchesScrollRect)
            {
                Destroy(T.gameObject);
            }


            allMatchesOfActiveSeries = new Transform[LiveSeriesData.instance.allLiveEventInfo[selectedseries].Matches.Length];
            // The list is created with capacity equal to the match count and then filled with
            // placeholders up to that capacity. Capacity therefore equals the match count in the
            // loops below, and writing by index j works.
            List<Match_local> sortedMatches = new List<Match_local>(LiveSeriesData.instance.allLiveEventInfo[selectedseries].Matches.Length);
            for (int i = 0; i < sortedMatches.Capacity; i++)
            {
                sortedMatches.Add(new Match_local());
            }


            int j = 0;                  //To organize sorted matches list
            // Three passes place matches in order: available first, then locked (neither available
            // nor expired), then expired. For example, [A expired, B available, C locked] becomes
            // [B, C, A]. Each pass keeps the original relative order.
            for (int i = 0; i < 3; i++)
            {
                for (int ind = 0; ind < sortedMatches.Capacity; ind++)
                {
                    Match_local match = LiveSeriesData.instance.allLiveEventInfo[selectedseries].Matches[ind];
                    if (i == 0)
                    {
                        if (match.isAvailable)
                        {
                            sortedMatches[j] = match;
                            j++;
                        }
                    }
                    else if (i == 1)
                    {
                        if (!match.isAvailable && !match.isExpired)
                        {
                            sortedMatches[j] = match;
                            j++;
                        }
                    }
                    else if (i == 2)
                    {
                        if (match.isExpired)
                        {
                            sortedMatches[j] = match;
                            j++;
                        }
                    }
                }
            }

            // The sorted order is written back into the shared data. OnClickPlay and
            // onClickdeleteMatch look matches up by the row's sibling index, which only works
            // because rows are created in this order.
            for (int ind = 0; ind < sortedMatches.Capacity; ind++)      //Updating event match list after sorting
            {
                LiveSeriesData.instance.allLiveEventInfo[selectedseries].Matches[ind] = sortedMatches[ind];
            }


            for (int i = 0; i < LiveSeriesData.instance.allLiveEventInfo[selectedseries].Matches.Length; i++)    //Generating Match ScrollView
            {
                GameObject venueItem = Instantiate(matchPrefab);
                venueItem.transform.SetParent(MatchesScrollRect, false);
                venueItem.transform.localScale = Vector3.one;
                venueItem.transform.localPosition = Vector3.zero;
                venueItem.SetActive(true);

                allMatchesOfActiveSeries[i] = venueItem.transform;
                // Child 0 of a row holds the display parts: flags at 0 and 1, match name at 2,
                // team full names at 3 and 4, date at 5, and result text at 7.
                Transform matchItem = venueItem.transform.GetChild(0);

                Match_local match = LiveSeriesData.instance.allLiveEventInfo[selectedseries].Matches[i];
                // Team strings are turned into indices into AllTeamData.atd.allTeams via
                // LiveSeriesData.getIndex.
                int team1Index = LiveSeriesData.instance.getIndex(LiveSeriesData.instance.allLiveEventInfo[selectedseries].Matches[i].Team1);
                int team2Index = LiveSeriesData.instance.getIndex(LiveSeriesData.instance.allLiveEventInfo[selectedseries].Matches[i].Team2);
                matchItem.GetChild(0).GetComponent<Image>().sprite = AllTeamData.atd.allTeams[team1Index].flag;
                matchItem.GetChild(1).GetComponent<Image>().sprite = AllTeamData.atd.allTeams[team2Index].flag;
                matchItem.GetChild(2).GetComponent<Text>().text = match.Name;
                matchItem.GetChild(3).GetComponent<Text>().text = AllTeamData.atd.allTeams[team1Index].fullName;
                matchItem.GetChild(4).GetComponent<Text>().text = AllTeamData.atd.allTeams[team2Index].fullName;
                // The day becomes an ordinal, followed by the short month name and the year. For
                // example, day 3 of March shows as "3rd Mar" followed by the year.
                matchItem.GetChild(5).GetComponent<Text>().text = numberToOrdinal(int.Parse(match.Date.ToString("dd"))) + " " + match.Date.ToString("MMM") + " " + match.Date.ToString("yyyy");

                string seriesName = LiveSeriesData.instance.allLiveEventInfo[selectedseries].name;
                string result = LiveSeriesData.instance.getLiveGameResult(seriesName, match.Name);
                string resultKey = match.matchUniqueKey;

                // A result is shown only when PlayerPrefs holds the match's unique key.
                if (PlayerPrefs.HasKey(resultKey))
                {
                    matchItem.GetChild(7).gameObject.SetActive(true);
                    matchItem.GetChild(7).GetComponent<Text>().text = result;
                }
                else
                {
                    matchItem.GetChild(7).gameObject.SetActive(false);
                }

            }





            // Availability, countdowns and buttons are refreshed for currentActiveSeries using the
            // row transforms just stored.
            updateEndsInTimeForActiveSeries(LiveSeriesData.instance.allLiveEventInfo[currentActiveSeries]);
        }
    }

    //Event function attached to Canvas>LiveEventUI>MatchesScrollView
    public void OnClickPlay()
    {
        // Starts the selected match, resumes its saved game, or offers to discard a save from
        // another app version. The clicked button's grandparent is the row, and its sibling index
        // in the list is the index into the sorted Matches array.
        LoadGameMenu.instance.isLiveMatchPlayBtnClick = true;

        int selectedMatchsSibling = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.parent.parent.transform.GetSiblingIndex();

        LiveSeriesData.instance.isUserPlayingLiveEventMode = true;
        selectedMatch = LiveSeriesData.instance.allLiveEventInfo[currentActiveSeries].Matches[selectedMatchsSibling];
        
        Debug.Log("onclick play" + selectedMatch.GameMode);
        // The key is stored before any branch, so the discard callback below can use
        // SaveMode.currentMatchKey.
        SaveMode.currentMatchKey = selectedMatch.matchUniqueKey;
        
        var SelectedSeriesName = LiveSeriesData.instance.allLiveEventInfo[currentActiveSeries].name;
        LiveSeriesData.instance.selectedSeriesName = SelectedSeriesName;
        LiveSeriesData.instance.selectedMatchName = LiveSeriesData.instance.allLiveEventInfo[currentActiveSeries].Matches[selectedMatchsSibling].Name;
        
        // The clicked button's direct parent is the row's data part, where play is child 5, resume
        // child 7 and delete child 8.
        Transform matchsParent = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.parent.transform;
        Transform playBtn = matchsParent.GetChild(5);
        Transform resumeBtn = matchsParent.GetChild(7);
        Transform deleteBtn = matchsParent.GetChild(8);

        // A game counts as resumable only when RSManager has the key and a version was saved under
        // "<key>_versionnumber".
        if (RSManager.ContainsKey(selectedMatch.matchUniqueKey) && PlayerPrefs.HasKey(selectedMatch.matchUniqueKey + "_versionnumber"))
        {
            //Game Resume condition
            string versionKey = selectedMatch.matchUniqueKey + "_versionnumber";

            // The saved version is read with a default of "0". A resume from a different app
            // version is refused unless CustomBuildSettings.isSaveModeCompatible is set.
            if (PlayerPrefs.GetString(versionKey, "0") != Application.version && !CustomBuildSettings.isSaveModeCompatible)
            {
                // The alert opens only if the modal is not already showing, so repeated taps do
                // not stack alerts.
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);
                    ModalPanel.Instance().Alert("Sorry, your unfinished game can't be resumed due to game condition changes in this update", delegate
                    {
                        Debug.Log("Deleting saved live  match because its not compatible with this version ");
                        playBtn.gameObject.SetActive(true);
                        resumeBtn.gameObject.SetActive(false);
                        deleteBtn.gameObject.SetActive(false);

                        // Discarding removes all three pieces of saved state: the version key, the
                        // RSManager entry and the "<key>_info" PlayerPrefs entry. The row then
                        // goes back to showing only Play.
                        PlayerPrefs.DeleteKey(versionKey);
                        RSManager.Remove(SaveMode.currentMatchKey);
                        string variablesFilePath = SaveMode.currentMatchKey + "_info";
                        PlayerPrefs.DeleteKey(variablesFilePath);

                    }, delegate
                    {
                        ModalPanel.Instance().ClosePanel();
                    });

                }


            }
            else
            {
                SaveMode.instance.isUserPlayingSaveMode = true;
                SaveMode.currentMatchKey = selectedMatch.matchUniqueKey;

                // Maps the match's mode string to the game mode enum. Any value other than "T20",
                // "ODI" or "TEST" falls back to quick.
                if (selectedMatch.GameMode == "T20")
                    Match.mmd.gameMode = GameMode.t20;
                else if (selectedMatch.GameMode == "ODI")
                    Match.mmd.gameMode = GameMode.oneDay;
                else if (selectedMatch.GameMode == "TEST")
                    Match.mmd.gameMode = GameMode.testMatch;
                else
                    Match.mmd.gameMode = GameMode.quick;

                ScreenManager.sm.LoadGameScene("GameSceneG");
            }
        }
        else
        {
            //When game cannot be resumed
            LoadGameMenu.instance.loadLiveEventMode(
                AllTeamData.atd.allTeams[LiveSeriesData.instance.getIndex(selectedMatch.Team1)],
                AllTeamData.atd.allTeams[LiveSeriesData.instance.getIndex(selectedMatch.Team2)],
                selectedMatch.GameMode);
        }
    }

    //Event function attached to Canvas>LiveEventUI>MatchesScrollView
    public void onClickdeleteMatch()
    {
        // Deletes the saved game of the clicked row. The button's grandparent is the row, so the
        // data part is reached as its child 1.
        int selectedMatchsSibling = EventSystem.current.currentSelectedGameObject.transform.parent.parent.transform.GetSiblingIndex();

        Match_local selectedMatch = LiveSeriesData.instance.allLiveEventInfo[currentActiveSeries].Matches[selectedMatchsSibling];

        Transform matchsParent = EventSystem.current.currentSelectedGameObject.transform.parent.parent.transform;
        Transform playBtn = matchsParent.GetChild(1).GetChild(5);
        Transform resumeBtn = matchsParent.GetChild(1).GetChild(7);
        Transform deleteBtn = matchsParent.GetChild(1).GetChild(8);

        // With no saved game under this key nothing changes, including the buttons.
        if (RSManager.ContainsKey(selectedMatch.matchUniqueKey))
        {
            playBtn.gameObject.SetActive(true);
            resumeBtn.gameObject.SetActive(false);
            deleteBtn.gameObject.SetActive(false);

            RSManager.Remove(selectedMatch.matchUniqueKey);
            //Also Remove version file
            PlayerPrefs.DeleteKey(selectedMatch.matchUniqueKey + "_versionnumber");

            string variablesFilePath = selectedMatch.matchUniqueKey + "_info";  //Remove Info also
            PlayerPrefs.DeleteKey(variablesFilePath);
            // Besides the keys OnClickPlay removes, this also resets the match's timer entry in
            // LoadGameMenu and clears the save-mode flag.
            LoadGameMenu.instance.resetTimerFromList(selectedMatch.matchUniqueKey);

            SaveMode.instance.isUserPlayingSaveMode = false;
        }

    }

    //Event fuction attached to Canvas>LiveEventUI>MatchesPanel>MatchesTitle for back button
    public void backFromMatchesPanel()
    {
        // Single-player mode hides the series panel, so this also returns to the menu in that
        // mode.
        matchesPanel.SetActive(false);
        eventSeriesPanel.SetActive(true);
        if (Match.mmd.isSinglePlayerMode)
        {
            LoadGameMenu.instance.getMenuBack();
        }
        LoadGameMenu.instance.setMailBoxCount();
    }


    /// <summary>
    /// Retries fetching events data and server time. Nothing happens while the previous request is
    /// still pending.
    /// </summary>
    public void OnClickNoDataFound()
    {
        if (LiveSeriesData.instance.isLastServerRequestDone)
        {
            StartCoroutine(LiveSeriesData.instance.getEventsData());
            StartCoroutine(MLTimer.instance.getServerTime());

        }
    }

    /// <summary>
    /// Formats a date range such as "1st Mar - 5th Apr". The time of day and year are dropped.
    /// </summary>
    private string getSeriesDuration(DateTime startDate, DateTime endDate)
    {
        return (numberToOrdinal(int.Parse(startDate.Date.ToString("dd"))) + " " + startDate.Date.ToString("MMM") + " - " + numberToOrdinal(int.Parse(endDate.Date.ToString("dd"))) + " " + endDate.Date.ToString("MMM"));
    }

    /// <summary>
    /// Returns the number with its English ordinal suffix. For example, 1 gives "1st", 22 gives
    /// "22nd", 12 gives "12th" and 111 gives "111th".
    /// </summary>
    private string numberToOrdinal(int number)
    {
        // Negative numbers have no ordinal representation
        if (number < 0)
        {
            return number.ToString();
        }

        // Only the last two digits decide the 11-13 exception.
        long remainder = number % 100;

        // Numbers 11-13 would incorrectly evaluate "st" "nd" and "rd"
        if (remainder >= 11 && remainder <= 13)
        {
            return number + "th";
        }

        // Check remainder after division by 10 to see if suffix is "st", "nd", "rd", or "th"
        switch (number % 10)
        {
            case 1:
                return number + "st";
            case 2:
                return number + "nd";
            case 3:
                return number + "rd";
            default:
                return number + "th";
        }
    }
    
    /// <summary>
    /// it will update match availability accordding to updated last server request time
    /// </summary>
    public void updateEndsInTimeForActiveSeries(LiveEventInfo liveSeries)
    {
        // Recomputes each match's isAvailable and isExpired from the time since the last server
        // request, then updates its row. The row layout is: label at data child 6, day, hour and
        // minute digit groups at children 0 to 2, lock at 3, expired at 4, play at 5, resume at 7
        // and delete at 8.
        if (LiveSeriesData.instance.isEventsDataAvailable)
        {
            for (int i = 0; i < liveSeries.Matches.Length; i++)
            {
                // These flags are written back into the match data, so the sort in the next
                // refreshUI uses the updated state.
                liveSeries.Matches[i].isAvailable = LiveSeriesData.instance.isMatchAvailable(LiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[i].StartDate, liveSeries.Matches[i].EndDate);
                liveSeries.Matches[i].isExpired = LiveSeriesData.instance.isMatchExpired(LiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[i].EndDate);

                //To update ends In text
                if (liveSeries.Matches[i].isAvailable || liveSeries.Matches[i].isExpired)
                {
                    allMatchesOfActiveSeries[i].GetChild(1).GetChild(6).GetComponent<Text>().text = "ENDS IN :";   //Set Text to END IN
                }
                else
                {
                    allMatchesOfActiveSeries[i].GetChild(1).GetChild(6).GetComponent<Text>().text = "UNLOCKS IN :";//Set Text to UNLOCKS IN
                }

                Transform matchsParent = allMatchesOfActiveSeries[i].GetChild(0);
                Transform matchData = allMatchesOfActiveSeries[i].GetChild(1);
                Transform datatxts = matchData.GetChild(0);
                Transform hrytxts = matchData.GetChild(1);
                Transform mintxts = matchData.GetChild(2);
                if (!liveSeries.Matches[i].isExpired)
                {
                    // Each value is formatted with at least two digits, and the first two
                    // characters fill the two digit slots. For example, 3 days gives "03", shown
                    // as "0" and "3".
                    int hours = LiveSeriesData.instance.getEndsInTimeMatch(LiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[i]).Hours;
                    int minutes = LiveSeriesData.instance.getEndsInTimeMatch(LiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[i]).Minutes;
                    int days = LiveSeriesData.instance.getEndsInTimeMatch(LiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[i]).Days;

                    string dy = days.ToString("D2");
                    string min = minutes.ToString("D2");
                    string h = hours.ToString("D2");

                    datatxts.GetChild(2).GetComponent<Text>().text = dy[0].ToString();
                    datatxts.GetChild(3).GetComponent<Text>().text = dy[1].ToString();
                    hrytxts.GetChild(2).GetComponent<Text>().text = h[0].ToString();
                    hrytxts.GetChild(3).GetComponent<Text>().text = h[1].ToString();
                    mintxts.GetChild(2).GetComponent<Text>().text = min[0].ToString();
                    mintxts.GetChild(3).GetComponent<Text>().text = min[1].ToString();

                }
                else
                {
                    // Expired matches show all zeros instead of a countdown.
                    var zero = 0.ToString();
                    datatxts.GetChild(2).GetComponent<Text>().text = zero;
                    datatxts.GetChild(3).GetComponent<Text>().text = zero;
                    hrytxts.GetChild(2).GetComponent<Text>().text = zero;
                    hrytxts.GetChild(3).GetComponent<Text>().text = zero;
                    mintxts.GetChild(2).GetComponent<Text>().text = zero;
                    mintxts.GetChild(3).GetComponent<Text>().text = zero;
                }
                Transform lockButton = matchData.GetChild(3);
                Transform expiredBtn = matchData.GetChild(4);
                Transform playBtn = matchData.GetChild(5);
                Transform resumeBtn = matchData.GetChild(7);
                Transform deleteBtn = matchData.GetChild(8);

                // A playable match shows Resume and Delete if RSManager holds a save for it, and
                // Play otherwise.
                if (liveSeries.Matches[i].isAvailable && !liveSeries.Matches[i].isExpired)
                {
                    lockButton.gameObject.SetActive(false);
                    if (RSManager.ContainsKey(liveSeries.Matches[i].matchUniqueKey))
                    {

                        playBtn.gameObject.SetActive(false);
                        resumeBtn.gameObject.SetActive(true);
                        deleteBtn.gameObject.SetActive(true);
                    }
                    else
                    {
                        resumeBtn.gameObject.SetActive(false);
                        deleteBtn.gameObject.SetActive(false);
                        playBtn.gameObject.SetActive(true);
                    }


                    expiredBtn.gameObject.SetActive(false);

                    matchsParent.GetComponent<CanvasGroup>().alpha = 1;
                    matchData.GetComponent<CanvasGroup>().alpha = 1;

                }
                else if (!liveSeries.Matches[i].isAvailable && !liveSeries.Matches[i].isExpired)
                {
                    lockButton.gameObject.SetActive(true);
                    expiredBtn.gameObject.SetActive(false);
                    playBtn.gameObject.SetActive(false);
                    resumeBtn.gameObject.SetActive(false);

                    matchsParent.GetComponent<CanvasGroup>().alpha = 1;
                    matchData.GetComponent<CanvasGroup>().alpha = 1;
                }
                else
                {

                    lockButton.gameObject.SetActive(false);
                    playBtn.gameObject.SetActive(false);
                    resumeBtn.gameObject.SetActive(false);
                    expiredBtn.gameObject.SetActive(true);

                    matchsParent.GetComponent<CanvasGroup>().alpha = 1;
                    matchData.GetComponent<CanvasGroup>().alpha = 1;
                    allMatchesOfActiveSeries[i].gameObject.SetActive(false);
                }


            }
        }
    }

}
