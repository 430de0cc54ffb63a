/*
 * Fetches live-series fixture data from a server, caches the raw JSON response in a file under
 * Application.persistentDataPath, and turns it into LiveEventInfo and Match_local arrays that the
 * menus read. Start launches getEventsData, which loads the cached file first and then posts a
 * form request; a successful response is parsed and written back to the cache. Parsing sets the
 * feature flag and server time, then parseLocalData rebuilds allLiveEventInfo and gathers match
 * keys. deleteMatchResultPrefAndSavedData then uses those keys to prune stored results and
 * downloads, and refreshAllUI updates the menus. Availability and expiry are judged against
 * serverDateTime plus timeSinceLastRequest at minute resolution. Saved keys live in PlayerPrefs as
 * string arrays packed by SetStringArray and read back by GetStringArray.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Pathfinding.Serialization.JsonFx;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;

public class LiveSeriesData : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so whichever instance woke last is the one the rest of the code and other
    /// classes reach.
    /// </summary>
    public static LiveSeriesData instance;

    /// <summary>
    /// Offset added to serverDateTime to estimate the current time without a new request; it only
    /// grows, one timeToBeAdded step per addTimeSpan call.
    /// </summary>
    public TimeSpan timeSinceLastRequest = TimeSpan.FromSeconds(0);
    
    /// <summary>
    /// PlayerPrefs key under which the packed list of saved-result keys is stored.
    /// </summary>
    [SerializeField]
    private string savedResultKeys = "savedLiveMatchResult";
    /// <summary>
    /// PlayerPrefs key under which the packed list of downloaded match keys is stored.
    /// </summary>
    [SerializeField]
    private string allSavedLiveMatches = "listOfSavedMatches";
    /// <summary>
    /// Filled by parseLocalData with every match's unique key and never cleared here, so a cache
    /// load followed by a server response appends each key twice; only Contains checks read it, so
    /// the repeats do not change their outcome.
    /// </summary>
    [SerializeField]
    List<string> keysOfAllMatches = new List<string>();

    TimeSpan timeToBeAdded = TimeSpan.FromMinutes(1);

    /// <summary>
    /// Raw per-match shape as read from JSON; all dates arrive as strings and are only parsed into
    /// Match_local by parseLocalData.
    /// </summary>
    [System.Serializable]
    public class Match
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string Venue { get; set; }
        public string Team1 { get; set; }
        public string Team2 { get; set; }
        public string Date { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string GameMode { get; set; }
    }

    /// <summary>
    /// Raw series shape; Name1, Name2 and Name3 are concatenated by parseLocalData to form the
    /// series key that prefixes every match key.
    /// </summary>
    [System.Serializable]
    public class LiveMatchesData
    {
        public int Number { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }

        public List<Match> Match { get; set; }
    }

    /// <summary>
    /// Top-level response; isLiveEventFeatureActive is a string, and only the exact text "true"
    /// turns the feature on.
    /// </summary>
    [System.Serializable]
    public class LiveEventsServerData
    {
        public string serverTime{get;set;}
        
        public string isLiveEventFeatureActive { get; set; }

        public List<LiveMatchesData> liveMatchesData { get; set; }
    }

    // order of what's pushed into the array. These do not need to be in order, just don't change values for elements
    private enum ArrayType
    {
        Float,
        Int32,
        Bool,
        String,
        Vector2,
        Vector3,
        Quaternion,
        Color,
    }

    /// <summary>
    /// Server time truncated to the minute; if parsing fails it keeps its previous value, and
    /// before the first successful parse it is the default DateTime.
    /// </summary>
    [HideInInspector]
    public DateTime serverDateTime;
    /// <summary>
    /// Rebuilt from scratch by each parseLocalData call and null until the first one, so code that
    /// indexes it must wait for isEventsDataAvailable.
    /// </summary>
    public LiveEventInfo[] allLiveEventInfo;
    
    LiveEventsServerData lesd_instance = new LiveEventsServerData();
    
    public bool isEventsDataAvailable;
    public bool isUserPlayingLiveEventMode;
    public bool isLiveEventFeatureActive;

    /// <summary>
    /// Guards getEventsData against overlapping requests; it is cleared before the request is sent
    /// and set again once the request finishes, on error as well as on success.
    /// </summary>
    public bool isLastServerRequestDone = true;

    FileInfo liveData_Local_File;

    public String selectedSeriesName = " ";
    public String selectedMatchName = " ";

    /// <summary>
    /// ParseExact and TryParseExact try these patterns in turn with the invariant culture, so both
    /// one- and two-digit days, months, minutes and seconds are accepted, with a 12-hour clock and
    /// an AM/PM designator.
    /// </summary>
    private string[] dateformats = new string[] { "dd-MM-yyyy h:mm:ss tt", "d-MM-yyyy h:mm:ss tt", "d-MM-yyyy h:mm:ss tt", "dd-MM-yyyy h:m:s tt", "d-M-yyyy h:m:s tt" };

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The feature is assumed on until a parsed response says otherwise.
        isLiveEventFeatureActive = true;
        isLastServerRequestDone = true;
        isEventsDataAvailable = false; // default value when scene loads

        // The same path is opened again by name inside loadLocalFile.
        liveData_Local_File = new System.IO.FileInfo(Application.persistentDataPath + "/lsdff.txt");
        // The coroutine waits three seconds before checking its preconditions.
        StartCoroutine(getEventsData());

        isUserPlayingLiveEventMode = false;
    }

    /// <summary>
    /// Estimated current time, for example a server time of 10:00 plus five addTimeSpan calls of
    /// one minute each gives 10:05.
    /// </summary>
    public DateTime getTimeSinceLastRequest()
    {
        return serverDateTime.Add(timeSinceLastRequest);
    }

    public void addTimeSpan()
    {
        timeSinceLastRequest += timeToBeAdded;
    }

    // refreshes all UI elements which will be available at any point of time
    public void refreshAllUI()
    {
        if (LoadGameMenu.instance != null)
        {
            if (instance.isEventsDataAvailable && Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (LiveEventsUI.instance != null && LoadGameMenu.instance.liveModeScreen.gameObject.activeSelf)
                {
                    // currentActiveSeries is used directly as an index, so it must lie within
                    // allLiveEventInfo.
                    LiveEventsUI.instance.updateEndsInTimeForActiveSeries(allLiveEventInfo[LiveEventsUI.instance.currentActiveSeries]);
                }
                if (LoadGameMenu.instance.liveModeButtonGo.activeSelf)
                {
                    if (isLiveEventFeatureActive)
                    {
                        LiveButtonData.instance.showEarliestMatch();
                    }
                    else
                    {
                        LoadGameMenu.instance.liveModeButtonGo.SetActive(false);
                    }
                }
            }
            else if (LoadGameMenu.instance != null)
            {
                if (LiveEventsUI.instance != null && LoadGameMenu.instance.EventDataScreen.activeSelf)
                {
                    
                }
                if (LoadGameMenu.instance.liveModeButtonGo.activeSelf)
                {
                    if (isLiveEventFeatureActive)
                    {
                        LiveButtonData.instance.showEarliestMatch();
                    }
                    else
                    {
                        LoadGameMenu.instance.liveModeButtonGo.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both the times are cut to the minute. For available or expired matches the result counts
    /// down to the end and turns negative after it, otherwise to the start. Example: a current time
    /// of 10:30:45 and a start of 11:00 for an upcoming match give 30 minutes.
    /// </summary>
    public TimeSpan getEndsInTimeMatch(DateTime currentTimeA, Match_local match)
    {
        TimeSpan endsIn;
        // Each time is rebuilt from year to minute only, and every one takes the same seconds and
        // milliseconds from Constants, so differences between them are always whole minutes.
        DateTime currentTime = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour, currentTimeA.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);
        DateTime startTime = new DateTime(match.StartDate.Year, match.StartDate.Month, match.StartDate.Day, match.StartDate.Hour, match.StartDate.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);
        DateTime endTime = new DateTime(match.EndDate.Year, match.EndDate.Month, match.EndDate.Day, match.EndDate.Hour, match.EndDate.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);

        if (match.isExpired || match.isAvailable)
        {
            endsIn = endTime - currentTime;
        }
        else
        {
            endsIn = startTime - currentTime;
        }

        return endsIn;
    }

    /// <summary>
    /// Looks up a team's position in AllTeamData by short name. In a live TEST match the search
    /// runs from the end, so with equal names at 2 and 7 it returns 7; otherwise it returns 2. An
    /// unknown name returns 0, the same as the first team.
    /// </summary>
    public int getIndex(String teamname)
    {
        Debug.Log(" team  " + LoadGameMenu.instance.isLiveMatchPlayBtnClick + "    " + teamname);
        if (LoadGameMenu.instance.isLiveMatchPlayBtnClick)
        {       
            if (LiveEventsUI.instance.selectedMatch.GameMode == "TEST")
            {
                for (int i = AllTeamData.atd.allTeams.Length - 1; i >= 0; i--)
                {
                    if (AllTeamData.atd.allTeams[i].teamName == teamname)
                    {
                        return i;
                    }
                }

                return 0;
            }
            else
            {
                for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++)
                {
                    if (AllTeamData.atd.allTeams[i].teamName == teamname)
                    {
                        return i;
                    }
                }

                return 0;
            }            
        }
        else
        {
            for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++)
            {
                if (AllTeamData.atd.allTeams[i].teamName == teamname)
                {
                    return i;
                }
            }

            return 0;
        }
    }
    /// <summary>
    /// Same search order as getIndex, but it returns the team's fullName, and null when no team has
    /// that name.
    /// </summary>
    public String getFullName(String teamname)
    {
        if (LoadGameMenu.instance.isLiveMatchPlayBtnClick)
        {
            if (LiveEventsUI.instance.selectedMatch.GameMode == "TEST")
            {
                for (int i = AllTeamData.atd.allTeams.Length - 1; i >= 0; i--)
                {
                    if (AllTeamData.atd.allTeams[i].teamName == teamname)
                    {
                        return AllTeamData.atd.allTeams[i].fullName;
                    }
                }

                return null;
            }
            else
            {
                for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++)
                {
                    if (AllTeamData.atd.allTeams[i].teamName == teamname)
                    {
                        return AllTeamData.atd.allTeams[i].fullName;
                    }
                }

                return null;
            }
        }
        else
        {
            for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++)
            {
                if (AllTeamData.atd.allTeams[i].teamName == teamname)
                {
                    return AllTeamData.atd.allTeams[i].fullName;
                }
            }

            return null;
        }
    }

    #region LIVE SERVER REGION

    /// <summary>
    /// Runs only while no data is loaded, no request is in flight and the network is reachable. The
    /// cache is loaded first so the menus have data even if the request fails, and the request
    /// still goes out afterwards because the condition was checked before the load.
    /// </summary>
    public IEnumerator getEventsData()
    {
		Debug.Log("LiveSeriesData::getEventsData() - yielded");
		yield return new WaitForSeconds(3.0f);
		Debug.Log("LiveSeriesData::getEventsData() - yield resumed");
        if (!isEventsDataAvailable && isLastServerRequestDone && Application.internetReachability != NetworkReachability.NotReachable)
        {           
            loadLocalFile();

            // Cleared before the first yield, so a second call that starts while this one waits
            // will find the flag false and skip the request.
            isLastServerRequestDone = false;            
            WWWForm requestData = new WWWForm();
            requestData.AddField("partnerName", "nordaro");
            requestData.AddField("appName", "MIMEMEX");

            UnityEngine.Networking.UnityWebRequest request = UnityEngine.Networking.UnityWebRequest.Post("http://liveapi.nordaro.example/1.0/Getlivematchdata", requestData);
            request.SetRequestHeader("Accept", "application/x-www-form-urlencoded");
            request.uploadHandler.contentType = "application/x-www-form-urlencoded";
            // Uses the older Send and isError members of UnityWebRequest; control resumes here
            // once the response or an error arrives.
            yield return request.Send();

            if (request.isError){
                Debug.Log(request.error);
            }else{
                if(request.downloadHandler.text != null)
                {
                    // The response is parsed before it overwrites the cache, so the cache always
                    // holds the latest server text.
                    deserialiseJsonString(request.downloadHandler.text);
                    saveLocalFile(request.downloadHandler.text);
                }
                else
                {
                    loadLocalFile();
                }
            }
            isLastServerRequestDone = true;           
        }
        
        yield return null;
		Debug.Log("LiveSeriesData::getEventsData() - done");
    }
    
    /// <summary>
    /// Parses JSON with JsonFx; on an exception it logs and returns, leaving lesd_instance and
    /// every flag as they were. Any value other than "true", including null, turns the feature off.
    /// Only with at least one series and the feature on does it mark data available and rebuild
    /// everything; otherwise isEventsDataAvailable keeps its previous value.
    /// </summary>
    private void deserialiseJsonString(string jsonresponse)
    {
        try
        {
            lesd_instance = JsonReader.Deserialize<LiveEventsServerData>(jsonresponse);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return;
        }

        if (lesd_instance == null || lesd_instance.liveMatchesData == null)
        {
            return;
        }

        if(lesd_instance.isLiveEventFeatureActive == "true")
        {
            isLiveEventFeatureActive = true;
        }
        else
        {
            isLiveEventFeatureActive = false;
        }

        if (lesd_instance.liveMatchesData.Count > 0 && isLiveEventFeatureActive)
        {
            {
                isEventsDataAvailable = true;

                try
                {
                    // A server time that matches none of dateformats leaves serverDateTime
                    // unchanged, so availability is then judged against the previous time.
                    var serverTime = DateTime.ParseExact(lesd_instance.serverTime, dateformats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                    serverDateTime = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, serverTime.Hour, serverTime.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);
                }
                catch (FormatException)
                {
                }
                // Order matters: parseLocalData fills keysOfAllMatches, which the pruning step
                // reads, and refreshAllUI must come last so the menus see the new
                // allLiveEventInfo.
                parseLocalData();
                deleteMatchResultPrefAndSavedData();
                refreshAllUI();
            }
        }
    }
    #endregion

    #region LOCAL_READ_WRITE
    /// <summary>
    /// Reads the cached response and parses it as if it had come from the server, so a valid cache
    /// alone can make data available and rebuild the arrays.
    /// </summary>
    void loadLocalFile()                         
    {
        if (liveData_Local_File.Exists)
        {
            StreamReader inp_stm = File.OpenText(Application.persistentDataPath + "/lsdff.txt");

            String inp_ln = inp_stm.ReadToEnd();
            inp_stm.Close();

            // Content of 13 characters or fewer is skipped without parsing.
            if (inp_ln.Length > 13)
            {
                deserialiseJsonString(inp_ln);
            }            
        }
    }

    /// <summary>
    /// Deletes any existing file before writing, so the cache holds only the latest response rather
    /// than appended copies.
    /// </summary>
    void saveLocalFile(string data)          
    {
        Debug.Log(" :: save local :: " + liveData_Local_File.Exists);
        StreamWriter writer;
        if (!liveData_Local_File.Exists)
        {
            writer = liveData_Local_File.CreateText();
        }
        else
        {
            liveData_Local_File.Delete();
            writer = liveData_Local_File.CreateText();
        }

        writer.Write(data);
        writer.Close();
    }
    #endregion

    #region comparing date time with local user time values
    /// <summary>
    /// Half-open window at minute resolution: with a start of 10:00 and an end of 12:00, 10:00 and
    /// 11:59 are available and 12:00 is not.
    /// </summary>
    public bool isMatchAvailable(DateTime currentTimeA, DateTime matchStartTimeA, DateTime matchEndTimeA)
    {
        DateTime currentTime = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour, currentTimeA.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);
        DateTime matchStartTime = new DateTime(matchStartTimeA.Year, matchStartTimeA.Month, matchStartTimeA.Day, matchStartTimeA.Hour, matchStartTimeA.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);
        DateTime matchEndTime = new DateTime(matchEndTimeA.Year, matchEndTimeA.Month, matchEndTimeA.Day, matchEndTimeA.Hour, matchEndTimeA.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);

        if (currentTime >= matchStartTime && currentTime < matchEndTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True at or after the end minute, so it takes over exactly where isMatchAvailable stops; a
    /// match before its start is neither available nor expired.
    /// </summary>
    public bool isMatchExpired(DateTime currentTimeA, DateTime matchEndTimeA)
    {
        DateTime currentTime = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour, currentTimeA.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);
        DateTime matchEndTime = new DateTime(matchEndTimeA.Year, matchEndTimeA.Month, matchEndTimeA.Day, matchEndTimeA.Hour, matchEndTimeA.Minute, Constants.DATETIME_SECS_ZERO, Constants.DATETIME_MILLI_ZERO);

        if (currentTime >= matchEndTime)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Rechecks each match against the estimated time rather than the stored isExpired flags, so it
    /// can turn true as the offset grows. An empty set of series or matches counts as all expired,
    /// and allLiveEventInfo must not be null.
    /// </summary>
    public bool isAllmacthesExpired()
    {
        bool allExpired = true;
        for (int i = 0; i < allLiveEventInfo.Length; i++)
        {
            for (int j = 0; j < allLiveEventInfo[i].Matches.Length; j++)
            {
                if (!isMatchExpired(getTimeSinceLastRequest(), allLiveEventInfo[i].Matches[j].EndDate))
                {
                    allExpired = false;
                }
            }
        }
        return allExpired;
    }

    /// <summary>
    /// The parameter hides the field of the same name. Candidates are non-expired matches whose
    /// Date is at or after currenTime. With none, matches flagged isAvailable are used instead. The
    /// list is sorted by StartDate and the first entry returned. Example: none expired, Dates
    /// 09:00, 11:00 and 13:00, current time 10:00, so the last two compete.
    /// </summary>
    public Match_local findEarliestMatchData(DateTime currenTime, LiveEventInfo[] allLiveEventInfo)
    {
        int countForMatches = 0;
        int indexLocal = 0;


        for (int j = 0; j < allLiveEventInfo.Length; j++)
        {
            for (int k = 0; k < allLiveEventInfo[j].Matches.Length; k++)
            {
                if (!allLiveEventInfo[j].Matches[k].isExpired && (currenTime <= allLiveEventInfo[j].Matches[k].Date))
                {
                    countForMatches++;
                }
            }
        }


        // A list built with a count keeps that count as its Capacity, so the loop below adds
        // exactly that many placeholders, which are then overwritten by index.
        List<Match_local> allMatchList = new List<Match_local>(countForMatches);
        for (int j = 0; j < allMatchList.Capacity; j++)
        {
            allMatchList.Add(new Match_local());
        }

        for (int j = 0; j < allLiveEventInfo.Length; j++)
        {
            for (int k = 0; k < allLiveEventInfo[j].Matches.Length; k++)
            {
                if (!allLiveEventInfo[j].Matches[k].isExpired && (currenTime <= allLiveEventInfo[j].Matches[k].Date))
                {
                    allMatchList[indexLocal] = allLiveEventInfo[j].Matches[k];
                    indexLocal++;
                }
            }
        }

        if (allMatchList.Capacity < 1) // all remaining matches are  expired
        {
            for (int j = 0; j < allLiveEventInfo.Length; j++)
            {
                for (int k = 0; k < allLiveEventInfo[j].Matches.Length; k++)
                {

                    Match_local matchLocal = allLiveEventInfo[j].Matches[k];
                    if (matchLocal.isAvailable)
                    {
                        countForMatches++;
                    }
                }
            }

            allMatchList = new List<Match_local>(countForMatches);
            for (int j = 0; j < allMatchList.Capacity; j++)
            {
                allMatchList.Add(new Match_local());
            }
        }

        // indexLocal still zero means the first pass stored nothing, so the available matches are
        // collected instead.
        if (indexLocal == 0)
        {
            for (int j = 0; j < allLiveEventInfo.Length; j++)
            {
                for (int k = 0; k < allLiveEventInfo[j].Matches.Length; k++)
                {

                    Match_local matchLocal = allLiveEventInfo[j].Matches[k];
                    if (matchLocal.isAvailable)
                    {
                        allMatchList[indexLocal] = matchLocal;
                        indexLocal++;
                    }
                }
            }
        }
        allMatchList.Sort((Match_local x, Match_local y) => {
            return DateTime.Compare(x.StartDate, y.StartDate);
        });

        // When neither pass found a match, it returns the first series' first match, which
        // requires at least one series with at least one match.
        if (indexLocal == 0) 
        {
            return allLiveEventInfo[0].Matches[0]; 
        }

        return allMatchList[0];
    }
    #endregion

    /// <summary>
    /// Builds allLiveEventInfo from lesd_instance, one LiveEventInfo per series and one Match_local
    /// per match. A match date that fails every format stays at the DateTime default because the
    /// FormatException is swallowed. Each match's flags are computed against the estimated current
    /// time, and expired matches that RSManager still holds are removed through
    /// deleteMatchKeyFromPref.
    /// </summary>
    public void parseLocalData()
    {
        allLiveEventInfo = new LiveEventInfo[lesd_instance.liveMatchesData.Count];
        for (int i = 0; i < lesd_instance.liveMatchesData.Count; ++i)
        {   // Series and Matches data
            String seriesKeyLocal = lesd_instance.liveMatchesData[i].Name1 + lesd_instance.liveMatchesData[i].Name2 + lesd_instance.liveMatchesData[i].Name3;


            // TryParseExact yields DateTime.MinValue for a series date that matches no format, and
            // the failure is not reported.
            DateTime.TryParseExact(lesd_instance.liveMatchesData[i].StartDate, dateformats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var startDate);
            DateTime.TryParseExact(lesd_instance.liveMatchesData[i].EndDate, dateformats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var endDate);
            allLiveEventInfo[i] = new LiveEventInfo(lesd_instance.liveMatchesData[i].Number, lesd_instance.liveMatchesData[i].Name1, lesd_instance.liveMatchesData[i].Name2, lesd_instance.liveMatchesData[i].Name3, startDate, endDate, lesd_instance.liveMatchesData[i].Match.Count, seriesKeyLocal);
            allLiveEventInfo[i].Matches = new Match_local[lesd_instance.liveMatchesData[i].Match.Count];

            for (int j = 0; j < lesd_instance.liveMatchesData[i].Match.Count; j++)
            {// single match data
                allLiveEventInfo[i].Matches[j] = new Match_local();
                allLiveEventInfo[i].Matches[j].Number = lesd_instance.liveMatchesData[i].Match[j].Number;
                allLiveEventInfo[i].Matches[j].Name = lesd_instance.liveMatchesData[i].Match[j].Name;
                allLiveEventInfo[i].Matches[j].Venue = lesd_instance.liveMatchesData[i].Match[j].Venue;
                allLiveEventInfo[i].Matches[j].Team1 = lesd_instance.liveMatchesData[i].Match[j].Team1;
                allLiveEventInfo[i].Matches[j].Team2 = lesd_instance.liveMatchesData[i].Match[j].Team2;

                try
                {
                    allLiveEventInfo[i].Matches[j].Date = DateTime.ParseExact(lesd_instance.liveMatchesData[i].Match[j].Date, dateformats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                }
                catch (System.FormatException)
                {
                }

                try
                {
                    allLiveEventInfo[i].Matches[j].StartDate = DateTime.ParseExact(lesd_instance.liveMatchesData[i].Match[j].StartDate, dateformats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                }
                catch (FormatException)
                {

                }
                try
                {
                    allLiveEventInfo[i].Matches[j].EndDate = DateTime.ParseExact(lesd_instance.liveMatchesData[i].Match[j].EndDate, dateformats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                }catch (FormatException)
                {

                }
                allLiveEventInfo[i].Matches[j].GameMode = lesd_instance.liveMatchesData[i].Match[j].GameMode;

                allLiveEventInfo[i].Matches[j].isAvailable = isMatchAvailable(getTimeSinceLastRequest(), allLiveEventInfo[i].Matches[j].StartDate, allLiveEventInfo[i].Matches[j].EndDate);
                allLiveEventInfo[i].Matches[j].isExpired = isMatchExpired(getTimeSinceLastRequest(), allLiveEventInfo[i].Matches[j].EndDate);
                // Series key plus match name; names "A", "B" and "C" and a match "M1" give
                // "ABCM1". These keys decide what the pruning step keeps.
                allLiveEventInfo[i].Matches[j].matchUniqueKey = seriesKeyLocal + allLiveEventInfo[i].Matches[j].Name;
                keysOfAllMatches.Add(allLiveEventInfo[i].Matches[j].matchUniqueKey);

                // Cleanup runs only for matches already expired at parse time, and only when
                // RSManager reports an entry under the key.
                if (allLiveEventInfo[i].Matches[j].isExpired && RSManager.ContainsKey(allLiveEventInfo[i].Matches[j].matchUniqueKey))
                {
                    deleteMatchKeyFromPref(allLiveEventInfo[i].Matches[j].matchUniqueKey);
                }
            }
        }
    }

    /// <summary>
    /// Stores the result under the series name joined to the match name, and puts that key at the
    /// front of the saved-result list only when it is absent, so newer keys come first. Saving
    /// again for the same match overwrites the value and leaves the list unchanged.
    /// </summary>
    public void saveLiveGameResult(String selectedSeriesName, String selectedMatchName, String result)
    {
        string tempLastSavedMatchKey = selectedSeriesName + selectedMatchName;

        PlayerPrefs.SetString(tempLastSavedMatchKey, result);

        string[] keys = GetStringArray(savedResultKeys);

        int entryIndex = Array.IndexOf(keys, tempLastSavedMatchKey);

        if (entryIndex > -1)
        {
        }
        else
        {
            List<string> list = new List<string>();
            list.Add(tempLastSavedMatchKey);
            for (int j = 0; j < keys.Length; j++)
            {
                list.Add(keys[j]);
            }

            SetStringArray(savedResultKeys, list.ToArray());
        }

    }

    /// <summary>
    /// Uses the same series plus match key as saveLiveGameResult; PlayerPrefs.GetString returns an
    /// empty string when nothing was saved.
    /// </summary>
    public String getLiveGameResult(String selectedSeriesName, String selectedMatchName)
    {
        string tempLastSavedMatchKey = selectedSeriesName + selectedMatchName;

        return PlayerPrefs.GetString(tempLastSavedMatchKey);
    }

    /// <summary>
    /// Static cursor into the length header, shared by GetStringArray and SetStringArray and reset
    /// at the start of each.
    /// </summary>
    static int idx;
    static byte[] byteBlock;
    /// <summary>
    /// Reads the packing written by SetStringArray: a base64 header, a '|' separator, then all the
    /// strings run together. The header's first byte is the ArrayType.String tag and each following
    /// byte is one string's length. A missing key, a short header, a wrong tag or data shorter than
    /// the lengths claim all yield an empty array.
    /// </summary>
    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string data = PlayerPrefs.GetString(key);

            // Base64 text never contains '|', so the first '|' always ends the header, and the
            // strings after it may contain '|' themselves.
            int dataIndex = data.IndexOf('|');
            // if the index is less than 4, there is no base64 guid in the string because the data is not long enough for 4 characters to be converted to a byte[] data
            if (dataIndex < 4)
                return new string[0];

            byte[] dataArray = Convert.FromBase64String(data.Substring(0, dataIndex));
            // The header must carry the String tag, which is 3 from the enum's order, or the data
            // is treated as a different kind of array.
            if (dataArray[0] != (int)ArrayType.String)
                return new string[0];

            if (byteBlock == null)
                byteBlock = new byte[4];

            idx = 1;
            // One length byte per string follows the tag, so the header length minus one is the
            // number of strings.
            int count = dataArray.Length - 1;
            string[] output = new string[count];
            int dataAt = dataIndex + 1;
            for (int i = 0; i < count; i++)
            {
                int chars = dataArray[idx++];
                // Stops with an empty array rather than reading past the end when a stored length
                // is longer than the remaining text.
                if (dataAt + chars > data.Length)
                    return new string[0];

                output[i] = data.Substring(dataAt, chars);
                dataAt += chars;
            }

            return output;
        }
        return new string[0];
    }

    /// <summary>
    /// Packs the array for GetStringArray; example: ["ab","xyz"] gives header bytes tag, 2 and 3,
    /// base64-encoded, then "|abxyz". An empty array still writes a one-byte header, four base64
    /// characters and '|', which GetStringArray reads back as zero strings. It returns false
    /// without writing anything when an entry is null or longer than 255 characters.
    /// </summary>
    public static bool SetStringArray(string key, string[] stringArray)
    {
        byte[] buffer = new byte[stringArray.Length + 1];
        buffer[0] = Convert.ToByte(ArrayType.String);

        if (byteBlock == null)
        byteBlock = new byte[4];

        idx = 1;
        for (int i = 0; i < stringArray.Length; i++)
        {
            if (stringArray[i] == null)
            return false;

            if (stringArray[i].Length > 255)
            return false;

            // Each length must fit in one byte, which is why entries longer than 255 characters
            // are rejected above.
            buffer[idx++] = (byte)stringArray[i].Length;
        }

        try
        {
            // Any exception from PlayerPrefs is turned into a false return instead of being
            // thrown.
            PlayerPrefs.SetString(key, Convert.ToBase64String(buffer) + "|" + string.Join(string.Empty, stringArray));
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Must run after parseLocalData has filled keysOfAllMatches. Saved-result keys no longer in
    /// the feed lose their PlayerPrefs value and leave the list. Stale downloaded-match keys leave
    /// the list too, and when RSManager holds them their RSManager entry and their "_versionnumber"
    /// and "_info" prefs are deleted as well.
    /// </summary>
    public void deleteMatchResultPrefAndSavedData()
    {// Delete downloaded results from PlayerPref and System local files 
        string[] allSavedResults = GetStringArray(savedResultKeys);
        List<string> directorResult = new List<string>();
        for (int i = 0; i < allSavedResults.Length; i++)
        {
            Debug.Log("allSavedResults [i]"+ allSavedResults[i]);
            if (keysOfAllMatches.Contains(allSavedResults[i]))
            {
                directorResult.Add(allSavedResults[i]);
            }
            else
            {
                PlayerPrefs.DeleteKey(allSavedResults[i]);
            }
        }
        SetStringArray(savedResultKeys, directorResult.ToArray());

        string[] allDownloadedMatchesKeys = GetStringArray(allSavedLiveMatches);
        List<string> directorKeys = new List<string>();
        for (int i = 0; i < allDownloadedMatchesKeys.Length; i++)
        {
            if (keysOfAllMatches.Contains(allDownloadedMatchesKeys[i]))
            {
                directorKeys.Add(allDownloadedMatchesKeys[i]);
            }
            else if (RSManager.ContainsKey(allDownloadedMatchesKeys[i]))
            {
                RSManager.Remove(allDownloadedMatchesKeys[i]);
                PlayerPrefs.DeleteKey(allDownloadedMatchesKeys[i] + "_versionnumber");
                PlayerPrefs.DeleteKey(allDownloadedMatchesKeys[i] + "_info");
            }
        }
        SetStringArray(allSavedLiveMatches, directorKeys.ToArray());
    }

    /// <summary>
    /// Same pattern as the result list: the key is put at the front only if it is not already
    /// stored, so repeat calls leave the list unchanged.
    /// </summary>
    public void addKeyInSavedMatchesPref(String lastSavedMatchKey)
    {
        string[] keys = GetStringArray(allSavedLiveMatches);

        int entryIndex = Array.IndexOf(keys, lastSavedMatchKey);
        if (entryIndex > -1)
        {
        }
        else
        {
            List<string> list = new List<string>();
            list.Add(lastSavedMatchKey);
            for (int j = 0; j < keys.Length; j++)
            {
                list.Add(keys[j]);
            }

            SetStringArray(allSavedLiveMatches, list.ToArray());
        }

    }

    /// <summary>
    /// Rewrites the downloaded-match list without any copy of matchkey. RSManager and pref cleanup
    /// happens only when the key was in the list and RSManager holds it; a key absent from the list
    /// changes nothing apart from rewriting the list.
    /// </summary>
    public void deleteMatchKeyFromPref(string matchkey)
    {
        List<string> directorKeys = new List<string>();

        string[] allDownloadedMatchesKeys = GetStringArray(allSavedLiveMatches);

        for (int i = 0; i < allDownloadedMatchesKeys.Length; i++)
        {
            if (matchkey != allDownloadedMatchesKeys[i])
            {
                directorKeys.Add(allDownloadedMatchesKeys[i]);
            }
            else
            {
                if (RSManager.ContainsKey(matchkey))
                {
                    Debug.Log("RS plugin has expired match data ====" + matchkey);
                    RSManager.Remove(matchkey);
                    PlayerPrefs.DeleteKey(matchkey + "_versionnumber");
                    string matchInfoKey = matchkey + "_info";
                    PlayerPrefs.DeleteKey(matchInfoKey);
                }
            }
        }
        SetStringArray(allSavedLiveMatches, directorKeys.ToArray());
    }
}

/// <summary>
/// Series view built by parseLocalData, where name holds the series key that prefixes its matches'
/// keys. The parameterized constructor leaves Matches null until parseLocalData assigns it; the
/// parameterless one creates a one-element array whose element is null.
/// </summary>
[System.Serializable]
public class LiveEventInfo
{
    public LiveEventInfo(int number, string name1, string name2, string name3, DateTime StartDate, DateTime EndDate, int numberOfmatches, string name)
    {
        this.number = number;
        this.name1 = name1;
        this.name2 = name2;
        this.name3 = name3;
        this.StartDate = StartDate;
        this.EndDate = EndDate;
        this.numberOfmatches = numberOfmatches;
        this.name = name;
    }

    public LiveEventInfo()
    {
        this.Matches = new Match_local[1];
    }
    public int number { get; set; }
    public string name1 { get; set; }
    public string name2 { get; set; }
    public string name3 { get; set; }

    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }

    public int numberOfmatches { get; set; }
    public bool isSeriesAvailable { get; set; }

    public Match_local[] Matches { get; set; }

    public string name { get; set; }

}
/// <summary>
/// Parsed match as the menus use it. Dates keep the DateTime default when their text failed to
/// parse, and isAvailable and isExpired are snapshots taken at parse time, not recomputed later.
/// </summary>
[System.Serializable]
public class Match_local
{
    public int Number { get; set; }
    public string Name { get; set; }
    public string Venue { get; set; }
    public string Team1 { get; set; }
    public string Team2 { get; set; }
    public DateTime Date { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public string GameMode { get; set; }
    public bool isAvailable { get; set; }
    public bool isExpired { get; set; }
    public string matchUniqueKey { get; set; }
}
