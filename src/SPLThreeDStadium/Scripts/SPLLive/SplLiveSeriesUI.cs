/*
 * Builds and runs the SPL Live series screen. refreshUI rebuilds the series list and the match
 * cards for the chosen series from SplLiveSeriesData. It reorders that series' matches so
 * available ones come first, then upcoming ones, then expired ones, and it writes that order back
 * into the shared data. updateEndsInTimeForActiveSeries then sets each card's countdown and its
 * lock, play, resume and delete controls. The button handlers find their match from the clicked
 * card's sibling index and currentActiveSeries, so they rely on the card order matching the
 * reordered Matches array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Linq;

public class SplLiveSeriesUI : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last instance to awake is the one stored.
    /// </summary>
    public static SplLiveSeriesUI instance;
    /// <summary>
    /// Cards of the series on screen, indexed like that series' Matches array.
    /// updateEndsInTimeForActiveSeries reads the cards by that index.
    /// </summary>
    private Transform[] allMatchesOfActiveSeries = new Transform[1];

    public ScrollRect matchesScroll;
    public GameObject matchPrefab;
    public GameObject eventPrefab;
    public Transform seriesScrollRect;
    public Transform MatchesScrollRect;
    /// <summary>
    /// Series index used by the play, delete and countdown code. OnClickSeries sets it before it
    /// rebuilds the screen.
    /// </summary>
    public int  currentActiveSeries;
    public SplMatch_local selectedMatch;

    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        refreshUI(0);
    }

    /// <summary>
    /// Rebuilds everything for series selectedseries and does nothing while event data is
    /// unavailable. selectedseries must be a valid index into allSplLiveEventInfo.
    /// </summary>
    public void refreshUI(int selectedseries)
    {
        
        if (SplLiveSeriesData.instance.isSplEventsDataAvailable)
        {
            LoadGameMenu.instance.splLiveModeScreen.transform.GetChild(1).gameObject.SetActive(true);
            LoadGameMenu.instance.splLiveModeScreen.transform.GetChild(2).gameObject.SetActive(false);

            // Destroy is deferred to the end of the frame, so old cards still sit in the
            // containers while the new ones are appended. Once a card can be clicked, only new
            // cards remain and sibling indices start at 0 again.
            foreach (Transform child in MatchesScrollRect)
            {
                Destroy(child.gameObject);
            }
            foreach (Transform child in seriesScrollRect)
            {
                Destroy(child.gameObject);
            }
            //instantiate all series list
            for (int s = 0; s < SplLiveSeriesData.instance.allSplLiveEventInfo.Length; s++)
            {
                var obj = Instantiate(eventPrefab);
                obj.transform.SetParent(seriesScrollRect);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.position = new Vector3(eventPrefab.transform.position.x, eventPrefab.transform.position.y, eventPrefab.transform.position.z);
                obj.SetActive(true);

                // Child 0 of a series entry is enabled only on the entry for selectedseries.
                if (s == selectedseries)
                {
                    obj.transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    obj.transform.GetChild(0).gameObject.SetActive(false);
                }

                var eventText = obj.transform.GetChild(1);
                eventText.GetChild(0).GetComponent<Text>().text = SplLiveSeriesData.instance.allSplLiveEventInfo[s].name1;
                eventText.GetChild(1).GetComponent<Text>().text = SplLiveSeriesData.instance.allSplLiveEventInfo[s].name2;
                eventText.GetChild(2).GetComponent<Text>().text = SplLiveSeriesData.instance.allSplLiveEventInfo[s].name3;
                // Child 2 shows the series date range built by getSeriesDuration.
                obj.transform.GetChild(2).GetComponent<Text>().text = getSeriesDuration(SplLiveSeriesData.instance.allSplLiveEventInfo[s].StartDate, SplLiveSeriesData.instance.allSplLiveEventInfo[s].EndDate);
            }

            allMatchesOfActiveSeries = new Transform[SplLiveSeriesData.instance.allSplLiveEventInfo[selectedseries].Matches.Length];
            // A List created with a given capacity reports exactly that Capacity, so the loops
            // below use Capacity as the match count. Placeholders are added so that slots can be
            // assigned by index.
            List<SplMatch_local> _matches = new List<SplMatch_local>(SplLiveSeriesData.instance.allSplLiveEventInfo[selectedseries].Matches.Length);
            for (int i = 0; i < _matches.Capacity; i++)
            {
                _matches.Add(new SplMatch_local());
            }

            int index = 0;

            // Three passes group the matches, each group keeping its original order: available,
            // then neither available nor expired, then expired. For example, flags [expired,
            // available, upcoming] become [available, upcoming, expired]. The flags read here are
            // the ones stored by the previous updateEndsInTimeForActiveSeries call or by the data
            // source, because this refresh recomputes them only after the cards are built.
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < _matches.Capacity; j++)
                {
                    SplMatch_local sPlMatch_Local = SplLiveSeriesData.instance.allSplLiveEventInfo[selectedseries].Matches[j];
                    if (i == 0)
                    {                        
                        if (sPlMatch_Local.isAvailable)
                        {
                            _matches[index] = sPlMatch_Local;
                            index += 1;
                        }

                    }
                    else if (i == 1)
                    {                        
                        if (!sPlMatch_Local.isAvailable && !sPlMatch_Local.isExpired)
                        {
                            _matches[index] = sPlMatch_Local;
                            index += 1;
                        }

                    }
                    else if (i == 2)
                    {
                        if (sPlMatch_Local.isExpired)
                        {
                            _matches[index] = sPlMatch_Local;
                            index += 1;
                        }
                    }
                }
            }

            // Writes the sorted order back into the shared data, so every later lookup by Matches
            // index, such as a card's sibling index in OnClickPlay, follows the new order.
            for (int i = 0; i < _matches.Capacity; i++)
            {
                SplLiveSeriesData.instance.allSplLiveEventInfo[selectedseries].Matches[i] = _matches[i];
            }

            for (int match = 0; match < SplLiveSeriesData.instance.allSplLiveEventInfo[selectedseries].Matches.Length; match++)
            {
                //Instantiate all matches list
                var obj = Instantiate(matchPrefab);
                obj.transform.SetParent(MatchesScrollRect);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.position = new Vector3(matchPrefab.transform.position.x, matchPrefab.transform.position.y, matchPrefab.transform.position.z);
                obj.SetActive(true);
                // Card number match is stored at that same index, so it lines up with
                // Matches[match].
                allMatchesOfActiveSeries[match] = obj.transform;

                var mainPart = obj.transform.GetChild(0);
                var _selectedMatch = SplLiveSeriesData.instance.allSplLiveEventInfo[selectedseries].Matches[match];

                // The value returned by getIndex is used directly as an index into
                // AllTeamData.atd.allTeams for the flags and full names.
                var _selectedMatchTeam1Index = SplLiveSeriesData.instance.getIndex(SplLiveSeriesData.instance.allSplLiveEventInfo[selectedseries].Matches[match].Team1);
                var _selectedMatchTeam2Index = SplLiveSeriesData.instance.getIndex(SplLiveSeriesData.instance.allSplLiveEventInfo[selectedseries].Matches[match].Team2);

                mainPart.GetChild(0).GetComponent<Image>().sprite = AllTeamData.atd.allTeams[_selectedMatchTeam1Index].flag;
                mainPart.GetChild(1).GetComponent<Image>().sprite = AllTeamData.atd.allTeams[_selectedMatchTeam2Index].flag;
                mainPart.GetChild(2).GetComponent<Text>().text = _selectedMatch.Name;
                mainPart.GetChild(3).GetComponent<Text>().text = AllTeamData.atd.allTeams[_selectedMatchTeam1Index].fullName;
                mainPart.GetChild(4).GetComponent<Text>().text = AllTeamData.atd.allTeams[_selectedMatchTeam2Index].fullName;
                // Shows the ordinal day followed by the abbreviated month and the four-digit year.
                // For example, day 2 gives "2nd".
                mainPart.GetChild(5).GetComponent<Text>().text = numberToOrdinal(int.Parse((_selectedMatch.Date).ToString("dd"))) + " " + (_selectedMatch.Date).ToString("MMM") + " " + (_selectedMatch.Date).ToString("yyyy");

                string _seriesName = SplLiveSeriesData.instance.allSplLiveEventInfo[selectedseries].name;
                string gameResult = SplLiveSeriesData.instance.getLiveGameResult(_seriesName, _selectedMatch.Name);

                string match_unique_key = _selectedMatch.matchUniqueKey;
                // The result text in child 7 shows only when PlayerPrefs holds a key named exactly
                // by the match's unique key. The result string is fetched even when it stays
                // hidden.
                if (PlayerPrefs.HasKey(match_unique_key))
                {
                    mainPart.GetChild(7).gameObject.SetActive(true);
                    mainPart.GetChild(7).GetComponent<Text>().text = gameResult;
                }
                else
                {
                    mainPart.GetChild(7).gameObject.SetActive(false);
                }
            }
            // Countdown and buttons are refreshed for currentActiveSeries. OnClickSeries sets it
            // equal to selectedseries just before this call. allMatchesOfActiveSeries now holds
            // the cards built above.
            updateEndsInTimeForActiveSeries(SplLiveSeriesData.instance.allSplLiveEventInfo[currentActiveSeries]);
        }
    }

    /// <summary>
    /// Handler for a card's play or resume button. The button's parent holds the controls, and its
    /// grandparent is the card, whose sibling index selects the match. If RSManager has a save
    /// under the match key it resumes that save, otherwise it starts a new live event match.
    /// </summary>
    public void OnClickPlay()
    {
        int matchIndex = EventSystem.current.currentSelectedGameObject.transform.parent.parent.transform.GetSiblingIndex();
        SplLiveSeriesData.instance.isUserPlayingSplLiveMode = true;
        selectedMatch = SplLiveSeriesData.instance.allSplLiveEventInfo[currentActiveSeries].Matches[matchIndex];
        // Set early because the discard callback below uses this key to remove the save.
        SaveMode.currentMatchKey = selectedMatch.matchUniqueKey;
        string eventName = SplLiveSeriesData.instance.allSplLiveEventInfo[currentActiveSeries].name;
        SplLiveSeriesData.instance.selectedSeriesName = eventName;
        SplLiveSeriesData.instance.selectedMatchName = SplLiveSeriesData.instance.allSplLiveEventInfo[currentActiveSeries].Matches[matchIndex].Name;
        //open/resumeMatch
        Transform play = EventSystem.current.currentSelectedGameObject.transform.parent.transform;
        Transform playObj = play.GetChild(5);
        Transform resumeObj = play.GetChild(7);
        Transform deleteObj = play.GetChild(8);
        if (RSManager.ContainsKey(selectedMatch.matchUniqueKey))
        {
            string _versionKey = selectedMatch.matchUniqueKey + "_versionnumber";
            // A save can be resumed only when its stored version string equals Application.version
            // or CustomBuildSettings.isSaveModeCompatible is set. A missing version key reads as
            // "0".
            if (PlayerPrefs.GetString(_versionKey, "0") != Application.version && !CustomBuildSettings.isSaveModeCompatible)
            {
                //Cant resume the selected save mode match because its not compatible with current version
                if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                {
                    ModalPanel.Instance().modalPanelObject.SetActive(true);
                    ModalPanel.Instance().Alert(
                        "Sorry, your unfinished game can't be resumed due to game condition changes in this update",
                        () =>//yes Close
                        {
                            // Confirm callback: discards the save by resetting the card to Play
                            // and deleting the version key, the RSManager entry and the "_info"
                            // PlayerPrefs key.
                            Debug.Log("Deleting saved live  match because its not compatible with this version ");
                            playObj.gameObject.SetActive(true);
                            resumeObj.gameObject.SetActive(false);
                            deleteObj.gameObject.SetActive(false);
                            PlayerPrefs.DeleteKey(_versionKey);
                            RSManager.Remove(SaveMode.currentMatchKey);

                            string _savedKey = SaveMode.currentMatchKey + "_info";
                            PlayerPrefs.DeleteKey(_savedKey); // Deleting corrupted saved mode game
                        }, () =>//No close
                        {
                            ModalPanel.Instance().ClosePanel();
                        });
                }
            }
            else
            {
                // Maps the match's GameMode string to the enum. Any string other than "T20", "ODI"
                // or "TEST" falls back to quick.
                if (selectedMatch.GameMode == "T20")
                {
                    Match.mmd.gameMode = GameMode.t20;
                }
                else if (selectedMatch.GameMode == "ODI")
                {
                    Match.mmd.gameMode = GameMode.oneDay;
                }
                else if (selectedMatch.GameMode == "TEST")
                {
                    Match.mmd.gameMode = GameMode.testMatch;
                }
                else
                {
                    Match.mmd.gameMode = GameMode.quick;
                }

                // Flags save-mode play and sets the match key before the game scene loads.
                SaveMode.instance.isUserPlayingSaveMode = true;
                SaveMode.currentMatchKey = selectedMatch.matchUniqueKey;
                ScreenManager.sm.LoadGameScene("GameSceneG");
            }
        }
        else
        {
            // No save exists, so a fresh match starts from both teams' indices and the raw
            // GameMode string.
            LoadGameMenu.instance.loadSplLiveEventMode(SplLiveSeriesData.instance.getIndex(selectedMatch.Team1), SplLiveSeriesData.instance.getIndex(selectedMatch.Team2), selectedMatch.GameMode);
        }
    }

    /// <summary>
    /// Handler for a card's delete button. Like OnClickPlay, it finds the card two levels up, and
    /// child 1 of that card holds the play, resume and delete controls. It acts only when RSManager
    /// has a save for the match: the card goes back to Play, and the save plus its version and
    /// "_info" PlayerPrefs keys are removed.
    /// </summary>
    public void onClickdeleteMatch()
    {
        int matchIndex = EventSystem.current.currentSelectedGameObject.transform.parent.parent.transform.GetSiblingIndex();
        SplMatch_local matchToDelete = SplLiveSeriesData.instance.allSplLiveEventInfo[currentActiveSeries].Matches[matchIndex];
        //open/resumeMatch
        Transform matches = EventSystem.current.currentSelectedGameObject.transform.parent.parent.transform;

        Transform playObj = matches.GetChild(1).GetChild(5);
        Transform resumeObj = matches.GetChild(1).GetChild(7);
        Transform deleteObj = matches.GetChild(1).GetChild(8);


        //Check if its resumable from Rackspace
        if (RSManager.ContainsKey(matchToDelete.matchUniqueKey))
        {
            playObj.gameObject.SetActive(true);
            resumeObj.gameObject.SetActive(false);
            deleteObj.gameObject.SetActive(false);

            //delete matches saved on rackspace and plyerprefs
            RSManager.Remove(matchToDelete.matchUniqueKey);
            PlayerPrefs.DeleteKey(matchToDelete.matchUniqueKey + "_versionnumber");
            string _savedKey = matchToDelete.matchUniqueKey + "_info";
            PlayerPrefs.DeleteKey(_savedKey); // Deleting corrupted saved mode game
        }

    }
    /// <summary>
    /// Handler on each series entry, whose sibling index in the series list is the series index. A
    /// verticalNormalizedPosition of 1 scrolls the match list to the top before the rebuild.
    /// </summary>
    public void OnClickSeries()
    {
        matchesScroll.verticalNormalizedPosition = 1;

        var clickedSeries = EventSystem.current.currentSelectedGameObject.transform;
        int seriesIndex = clickedSeries.GetSiblingIndex();
        currentActiveSeries = seriesIndex;
        refreshUI(seriesIndex);
    }

    public void OnClickNoDataFound()
    {
        if (SplLiveSeriesData.instance.isLastServerRequestDone)
        {
        }
    }

    /// <summary>
    /// Joins the start and end day ordinals, each followed by the short month name, with " - ". For
    /// example, days 1 and 22 give "1st" and "22nd". The year is left out.
    /// </summary>
    private string getSeriesDuration(DateTime startDate, DateTime endDate)
    {
        string duration = numberToOrdinal(int.Parse(startDate.Date.ToString("dd"))) + " " + startDate.Date.ToString("MMM") + " - " + numberToOrdinal(int.Parse(endDate.Date.ToString("dd"))) + " "+ endDate.Date.ToString("MMM");

        return duration.ToString();
    }

    /// <summary>
    /// Adds an English ordinal suffix. Values whose last two digits are 11 to 13 take "th";
    /// otherwise the last digit decides. For example, 1 gives 1st, 22 gives 22nd, 13 gives 13th and
    /// 104 gives 104th. Negative numbers come back with no suffix.
    /// </summary>
    private string numberToOrdinal(int number)
    {
        if (number < 0) return number.ToString();
        long rem = number % 100;
        if (rem >= 11 && rem <= 13) return number + "th";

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
    /// Recomputes each match's isAvailable and isExpired from the time since the last server
    /// request and the match dates, then updates that match's card. allMatchesOfActiveSeries must
    /// hold the cards of liveSeries in the same order as its Matches, as refreshUI builds them.
    /// </summary>
    public void updateEndsInTimeForActiveSeries(SplLiveEventInfo liveSeries)
    {
        if (SplLiveSeriesData.instance.isSplEventsDataAvailable)
        {
            for (int j = 0; j < liveSeries.Matches.Length; j++)
            {
                liveSeries.Matches[j].isAvailable = SplLiveSeriesData.instance.isMatchAvailable(SplLiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[j].StartDate, liveSeries.Matches[j].EndDate);
                liveSeries.Matches[j].isExpired = SplLiveSeriesData.instance.isMatchExpired(SplLiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[j].EndDate);
                if (liveSeries.Matches[j].isAvailable || liveSeries.Matches[j].isExpired)
                {
                    // Child 6 labels the countdown: "ENDS IN" for available or expired matches,
                    // "UNLOCKS IN" for matches not yet open.
                    allMatchesOfActiveSeries[j].GetChild(1).GetChild(6).GetComponent<Text>().text = "ENDS IN :";
                }
                else
                {
                    allMatchesOfActiveSeries[j].GetChild(1).GetChild(6).GetComponent<Text>().text = "UNLOCKS IN :";
                }
                var matchBG = allMatchesOfActiveSeries[j].GetChild(0);
                var matchPart = allMatchesOfActiveSeries[j].GetChild(1);
                var matchTimer = matchPart.GetChild(0);
                var matchTimerDays = matchTimer.GetChild(0);
                var matchTimerHours = matchTimer.GetChild(1);
                var matchTimerMins = matchTimer.GetChild(2);

                //To getEndsinTime
                if (!liveSeries.Matches[j].isExpired)
                {
                    // getEndsInTimeMatch is called once per component, each time with a fresh time
                    // reading. "D2" pads each value to two digits, so 5 becomes "05", and each
                    // digit goes to its own Text.
                    int hours = SplLiveSeriesData.instance.getEndsInTimeMatch(SplLiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[j]).Hours;
                    int minutes = SplLiveSeriesData.instance.getEndsInTimeMatch(SplLiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[j]).Minutes;
                    int days = SplLiveSeriesData.instance.getEndsInTimeMatch(SplLiveSeriesData.instance.getTimeSinceLastRequest(), liveSeries.Matches[j]).Days;

                    string daysStr = days.ToString("D2");
                    string minStr = minutes.ToString("D2");
                    string hourStr = hours.ToString("D2");

                    matchTimerDays.GetChild(2).GetComponent<Text>().text = daysStr[0].ToString();
                    matchTimerDays.GetChild(3).GetComponent<Text>().text = daysStr[1].ToString();
                    matchTimerHours.GetChild(2).GetComponent<Text>().text = hourStr[0].ToString();
                    matchTimerHours.GetChild(3).GetComponent<Text>().text = hourStr[1].ToString();
                    matchTimerMins.GetChild(2).GetComponent<Text>().text = minStr[0].ToString();
                    matchTimerMins.GetChild(3).GetComponent<Text>().text = minStr[1].ToString();
                }
                else
                {
                    // Expired matches show zeros in every digit.
                    string val = 0.ToString();
                    matchTimerDays.GetChild(2).GetComponent<Text>().text = val;
                    matchTimerDays.GetChild(3).GetComponent<Text>().text = val;
                    matchTimerHours.GetChild(2).GetComponent<Text>().text = val;
                    matchTimerHours.GetChild(3).GetComponent<Text>().text = val;
                    matchTimerMins.GetChild(2).GetComponent<Text>().text = val;
                    matchTimerMins.GetChild(3).GetComponent<Text>().text = val;
                }

                //locked and Unlocked UI showing
                var matchLocked = matchPart.GetChild(3);
                var matchExpired = matchPart.GetChild(4);
                var matchPlay = matchPart.GetChild(5);
                var matchResume = matchPart.GetChild(7);
                var matchDelete = matchPart.GetChild(8);
                // Three display states. Available and not expired shows Play, or Resume and Delete
                // when RSManager holds a save, at full opacity. Not yet available shows the lock
                // over a background dimmed to 0.4. Anything else shows the expired marker, with
                // the background at 0.4 and the content at 0.7.
                if (liveSeries.Matches[j].isAvailable && !liveSeries.Matches[j].isExpired)
                {
                    matchLocked.gameObject.SetActive(false);
                    if (RSManager.ContainsKey(liveSeries.Matches[j].matchUniqueKey))
                    {
                        matchPlay.gameObject.SetActive(false);
                        matchResume.gameObject.SetActive(true);
                        matchDelete.gameObject.SetActive(true);
                    }
                    else
                    {
                        matchResume.gameObject.SetActive(false);
                        matchDelete.gameObject.SetActive(false);
                        matchPlay.gameObject.SetActive(true);
                    }
                    matchExpired.gameObject.SetActive(false);
                    matchBG.GetComponent<CanvasGroup>().alpha = 1;
                    matchPart.GetComponent<CanvasGroup>().alpha = 1;
                }
                else if (!liveSeries.Matches[j].isAvailable && !liveSeries.Matches[j].isExpired)
                {
                    matchLocked.gameObject.SetActive(true);
                    matchExpired.gameObject.SetActive(false);
                    matchPlay.gameObject.SetActive(false);
                    matchResume.gameObject.SetActive(false);
                    matchBG.GetComponent<CanvasGroup>().alpha = .4f;
                    matchPart.GetComponent<CanvasGroup>().alpha = 1f;
                }
                else
                {
                    matchLocked.gameObject.SetActive(false);
                    matchPlay.gameObject.SetActive(false);
                    matchResume.gameObject.SetActive(false);
                    matchExpired.gameObject.SetActive(true);
                    matchBG.GetComponent<CanvasGroup>().alpha = .4f;
                    matchPart.GetComponent<CanvasGroup>().alpha = 0.7f;
                }
            }
        }
    }
}
