/*
 * Fetches a list of event series and their matches from a web service, turns the JSON reply into
 * SplLiveEventInfo and SplMatch_local objects, and keeps the menu screens and saved PlayerPrefs
 * entries in step with it. Start launches getEventsData. On a usable reply, deserialiseJsonString
 * sets the feature flags and server time, then runs parseLocalData,
 * deleteMatchResultPrefAndSavedData and refreshAllUI in that order, because the cleanup keeps only
 * keys that parsing added to keysOfAllMatches. Every time check uses serverDateTime plus
 * timeSinceLastRequest, so the clock moves only when callers invoke addTimeSpan. The classes after
 * the component only hold properties: three mirror the JSON and two hold the parsed form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;
using Pathfinding.Serialization.JsonFx;
using UnityEngine.Networking;
using System.Text;

/// <summary>
/// Other scripts reach the parsed series, the time helpers and the saved-result helpers through the
/// static instance.
/// </summary>
public class SplLiveSeriesData : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so if more than one of these components exists, the last one to wake
	/// wins.
	/// </summary>
	public static SplLiveSeriesData instance;

	/// <summary>
	/// Server time from the last reply with a parseable time, cut to whole minutes; if parsing
	/// fails it keeps its earlier value.
	/// </summary>
	public DateTime serverDateTime;

	/// <summary>
	/// PlayerPrefs key under which LiveSeriesData stores the string array of saved result keys.
	/// </summary>
	private string savedResultKeys="savedSplMatchResult";
	/// <summary>
	/// PlayerPrefs key for the string array of saved match keys that RSManager entries are tied to.
	/// </summary>
	private string allSavedLiveMatches="listOfSavedSplMatches";

	/// <summary>
	/// Filled by parseLocalData with each match's unique key; deleteMatchResultPrefAndSavedData
	/// keeps a saved entry only if its key is in here.
	/// </summary>
	private List<String> keysOfAllMatches= new List<String>();
	private SplLiveEventsServerData splesd_instance=new SplLiveEventsServerData();
	/// <summary>
	/// Offset added to serverDateTime to give the current time; after three addTimeSpan calls,
	/// getTimeSinceLastRequest returns serverDateTime plus three minutes.
	/// </summary>
	public TimeSpan timeSinceLastRequest=TimeSpan.FromSeconds(0);
	private TimeSpan timeToBeAdded=TimeSpan.FromMinutes(1);

	public SplLiveEventInfo[] allSplLiveEventInfo;
	/// <summary>
	/// Cleared while a request is in flight, so getEventsData will not start a second request that
	/// overlaps it.
	/// </summary>
	public bool isLastServerRequestDone=true;
	public bool isSplEventsDataAvailable;
	public bool isUserPlayingSplLiveMode;

	public string selectedSeriesName=" ";
	public string selectedMatchName=" ";

	/// <summary>
	/// Exact patterns accepted for server dates: day-month-year with a 12-hour clock and an AM/PM
	/// designator; the later forms also accept a day, month, minute or second without a leading
	/// zero.
	/// </summary>
	private string[] dateformats=new string[]{"dd-MM-yyyy h:mm:ss tt","d-MM-yyyy h:mm:ss tt","d-MM-yyyy h:mm:ss tt","dd-MM-yyyy h:m:s tt","d-M-yyyy h:m:s tt"};

	public bool isSplLiveEventFeatureActive;

	void Awake(){
		instance = this;	
	}

	/// <summary>
	/// Resets the flags and starts one fetch; getEventsData skips the request if data is already
	/// loaded, a request is pending, or there is no network.
	/// </summary>
	void Start(){
		isSplLiveEventFeatureActive = true;
		isLastServerRequestDone = true;
		isSplEventsDataAvailable = false;
		isUserPlayingSplLiveMode = false;
		StartCoroutine (getEventsData ());
	}

	public DateTime getTimeSinceLastRequest(){
		 return serverDateTime.Add(timeSinceLastRequest);
	}

	public void addTimeSpan(){
		timeSinceLastRequest=timeSinceLastRequest+timeToBeAdded;
	}
	

	/// <summary>
	/// Child 1 of splLiveModeScreen is treated as the main view and child 2 as the error view. With
	/// data and network, a visible main view only gets its countdown updated; otherwise the main
	/// view is shown, the error view is hidden, and refreshUI(0) runs before the countdown update.
	/// Without data or network, a visible main view is swapped for the error view.
	/// </summary>
	public void refreshAllUI(){
		if (LoadGameMenu.instance != null){
			GameObject mainScreenGO = LoadGameMenu.instance.splLiveModeScreen.transform.GetChild (1).gameObject;
			GameObject errorScreenGO = LoadGameMenu.instance.splLiveModeScreen.transform.GetChild (2).gameObject;
				if (isSplEventsDataAvailable && Application.internetReachability != NetworkReachability.NotReachable) {
					if (SplLiveSeriesUI.instance != null) {
						if (LoadGameMenu.instance.splLiveModeScreen.transform.GetChild (1).gameObject.activeSelf) {
							// Indexes allSplLiveEventInfo with currentActiveSeries, which must be
							// inside the parsed array.
							SplLiveSeriesUI.instance.updateEndsInTimeForActiveSeries (allSplLiveEventInfo [SplLiveSeriesUI.instance.currentActiveSeries]);
						} else {
							mainScreenGO.gameObject.SetActive (true);
							errorScreenGO.gameObject.SetActive (false);
							SplLiveSeriesUI.instance.refreshUI (0);
							SplLiveSeriesUI.instance.updateEndsInTimeForActiveSeries (allSplLiveEventInfo [SplLiveSeriesUI.instance.currentActiveSeries]);
						}
					}
					if (LoadGameMenu.instance.splLiveModeButtonGo.activeSelf) {
						// The empty branch leaves the button alone; the button is only ever hidden
						// here, when the server reports the feature as inactive.
						if (isSplLiveEventFeatureActive) {
						} else {
							LoadGameMenu.instance.splLiveModeButtonGo.SetActive (false);
						}
					}
				}else{ 
					if (LoadGameMenu.instance != null) {
						if(SplLiveSeriesUI.instance!=null && LoadGameMenu.instance.splLiveModeScreen.transform.GetChild (1).gameObject.activeSelf){
							mainScreenGO.gameObject.SetActive (false);
							errorScreenGO.gameObject.SetActive (true);
						}
						if (LoadGameMenu.instance.splLiveModeButtonGo.activeSelf) {
							if (isSplLiveEventFeatureActive) {
							} else {
								LoadGameMenu.instance.splLiveModeButtonGo.SetActive (false);
							}
						}
					}
				}
		}
	}

	/// <summary>
	/// Both times are cut to whole minutes. An upcoming match (not expired, not yet available)
	/// counts down to its start; any other match counts to its end. Example: current time 10:00:45
	/// becomes 10:00, and a start of 10:30 gives 30 minutes. An expired match gives a negative
	/// span.
	/// </summary>
	public TimeSpan getEndsInTimeMatch (DateTime currentTimeA, SplMatch_local match){
		TimeSpan endsIn;
		DateTime currentTime = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour,currentTimeA.Minute, Constants.DATETIME_SECS_ZERO,Constants.DATETIME_MILLI_ZERO);
		DateTime matchStartTime , matchEndTime;
		matchStartTime= new DateTime(match.StartDate.Year, match.StartDate.Month, match.StartDate.Day, match.StartDate.Hour,match.StartDate.Minute, Constants.DATETIME_SECS_ZERO,Constants.DATETIME_MILLI_ZERO);
		matchEndTime= new DateTime(match.EndDate.Year, match.EndDate.Month, match.EndDate.Day, match.EndDate.Hour,match.EndDate.Minute, Constants.DATETIME_SECS_ZERO,Constants.DATETIME_MILLI_ZERO);
        if (match.isExpired==false && match.isAvailable==false) {
				endsIn=matchStartTime-currentTime;
		}else{
				endsIn=matchEndTime-currentTime;
		}
		return endsIn;
	}

	/// <summary>
	/// In TEST mode the search runs from the end, so the last team with that name wins; otherwise
	/// the first one wins. It returns 0 when no team matches, which looks the same as a match at
	/// index 0. SplLiveSeriesUI.instance and its selectedMatch must be set.
	/// </summary>
	public int getIndex(string teamname){
        	if (SplLiveSeriesUI.instance.selectedMatch.GameMode == "TEST") {
					int i = AllTeamData.atd.allTeams.Length;
			
					while (i-- > 0) {
							if (AllTeamData.atd.allTeams [i].teamName == teamname) {
									return i;
							}
					}
					return 0;
			}
			for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++) {
				if (AllTeamData.atd.allTeams [i].teamName == teamname) {
					return i;
				}
			}
			return 0;
	}

	/// <summary>
	/// Same search order as getIndex, but it returns the team's fullName, or null when no team has
	/// that name.
	/// </summary>
	public string getFullName(string teamname){
        	if (SplLiveSeriesUI.instance.selectedMatch.GameMode == "TEST") {
					int i = AllTeamData.atd.allTeams.Length;
			
					while (i-- > 0) {
							if (AllTeamData.atd.allTeams [i].teamName == teamname) {
									return AllTeamData.atd.allTeams [i].fullName;
							}
					}
					return null;
			}
			for (int i = 0; i < AllTeamData.atd.allTeams.Length; i++) {
				if (AllTeamData.atd.allTeams [i].teamName == teamname) {
					return AllTeamData.atd.allTeams [i].fullName;
				}
			}
			return null;
	}

	/// <summary>
	/// Coroutine that posts the partner field and waits for the reply. A transport error is only
	/// logged. isLastServerRequestDone is set again after either outcome, so a later call can
	/// retry.
	/// </summary>
	public IEnumerator getEventsData(){
		if (!isSplEventsDataAvailable && isLastServerRequestDone && Application.internetReachability != NetworkReachability.NotReachable) {
			isLastServerRequestDone = false;
			WWWForm requestData = new WWWForm ();
			requestData.AddField ("partnerName", "nordaro");

			UnityWebRequest request = UnityWebRequest.Post("http://liveapi.nordaro.example/1.0/Specialliveevent", requestData);
				// The form content type goes on both the request header and the upload handler.
				request.SetRequestHeader ("Accept", "application/x-www-form-urlencoded");
				request.uploadHandler.contentType = "application/x-www-form-urlencoded";
				yield return request.Send();

				if (request.isError) {
						Debug.Log (request.error);
				}else{
					Debug.Log("Form upload complete!" + request.downloadHandler.text);
					
					if (request.downloadHandler.text != null) {
					deserialiseJsonString(request.downloadHandler.text);
				}
				}

				isLastServerRequestDone = true;
		}
	yield return null;
	}

	/// <summary>
	/// If deserialising throws, the message is logged and all earlier state stays. The feature flag
	/// is set only by the exact string "true". Data counts as available only if there is at least
	/// one series and the feature is active.
	/// </summary>
	void deserialiseJsonString(string jsonresponse){
		try{
		splesd_instance=JsonReader.Deserialize<SplLiveEventsServerData>(jsonresponse);
		}catch(Exception e){
			Debug.Log(e.Message);
			return;
		}
		if (splesd_instance == null || splesd_instance.specialLiveMatchesData == null) {
			return;
		}
		if (splesd_instance.isSpecialLiveEventFeatureActive == "true") {
				isSplLiveEventFeatureActive = true;
		} else {
				isSplLiveEventFeatureActive = false;
		}
		if (splesd_instance.specialLiveMatchesData.Count > 0 && isSplLiveEventFeatureActive) {
			isSplEventsDataAvailable=true;
			try{
			// If the time does not match any pattern, serverDateTime keeps its previous value and
			// parsing still goes on.
			DateTime tempserverDate=DateTime.ParseExact(splesd_instance.serverTime,dateformats, CultureInfo.InvariantCulture,DateTimeStyles.None);
			serverDateTime = new DateTime(tempserverDate.Year, tempserverDate.Month, tempserverDate.Day, tempserverDate.Hour,tempserverDate.Minute, Constants.DATETIME_SECS_ZERO,Constants.DATETIME_MILLI_ZERO);
			}catch(FormatException){
			}

			// parseLocalData must run before the cleanup, which relies on the keys it adds to
			// keysOfAllMatches.
			parseLocalData ();
			deleteMatchResultPrefAndSavedData ();
			refreshAllUI ();
		}
	}

	/// <summary>
	/// Tests a half-open window at minute precision: the start minute is inside, the end minute is
	/// not. Example: with start 10:00 and end 12:00, a time of 11:59:59 becomes 11:59 and returns
	/// true; 12:00:30 becomes 12:00 and returns false.
	/// </summary>
	public bool isMatchAvailable (DateTime currentTimeA, DateTime matchStartTimeA,DateTime matchEndTimeA){
		DateTime currentTime = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour,currentTimeA.Minute, Constants.DATETIME_SECS_ZERO,Constants.DATETIME_MILLI_ZERO);
		DateTime matchStartTime= new DateTime(matchStartTimeA.Year, matchStartTimeA.Month, matchStartTimeA.Day, matchStartTimeA.Hour,matchStartTimeA.Minute, Constants.DATETIME_SECS_ZERO,Constants.DATETIME_MILLI_ZERO);
		DateTime matchEndTime= new DateTime(matchEndTimeA.Year, matchEndTimeA.Month, matchEndTimeA.Day, matchEndTimeA.Hour,matchEndTimeA.Minute, Constants.DATETIME_SECS_ZERO,Constants.DATETIME_MILLI_ZERO);
		if (currentTime>=matchStartTime && currentTime<matchEndTime) {
				return true;
		}
		return false;
	}

	/// <summary>
	/// Becomes true from the end minute on, exactly where isMatchAvailable stops being true.
	/// </summary>
	public bool isMatchExpired (DateTime currentTimeA, DateTime matchEndTimeA){
		DateTime currentTime = new DateTime(currentTimeA.Year, currentTimeA.Month, currentTimeA.Day, currentTimeA.Hour,currentTimeA.Minute, Constants.DATETIME_SECS_ZERO,Constants.DATETIME_MILLI_ZERO);
		DateTime matchEndTime= new DateTime(matchEndTimeA.Year, matchEndTimeA.Month, matchEndTimeA.Day, matchEndTimeA.Hour,matchEndTimeA.Minute, Constants.DATETIME_SECS_ZERO,Constants.DATETIME_MILLI_ZERO);
		if(currentTime>=matchEndTime){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Recomputes expiry against the current clock instead of reading the stored isExpired flags.
	/// It returns true when there are no series or no matches.
	/// </summary>
	public bool isAllmacthesExpired(){
		bool isExpired = true;
		for(int i=0;i <allSplLiveEventInfo.Length;i++){
			for(int j=0;j<allSplLiveEventInfo[i].Matches.Length;j++){
				if(!isMatchExpired(getTimeSinceLastRequest(),allSplLiveEventInfo[i].Matches [j].EndDate)){
					isExpired = false;
				}
			}
		}
		return isExpired;
	}

	/// <summary>
	/// The parameter hides the field of the same name. The filter compares against each match's
	/// Date, but the sort uses StartDate. Example: B (StartDate 14:00) and C (StartDate 12:00) are
	/// both unexpired with Date at or after currenTime, so the list [B, C] sorts to [C, B] and C is
	/// returned.
	/// </summary>
	public SplMatch_local findEarliestMatchData(DateTime currenTime,SplLiveEventInfo[] allSplLiveEventInfo){
		int counter = 0;
		int i = 0;
		for(int j=0;j <allSplLiveEventInfo.Length;j++){
			for (int k = 0; k < allSplLiveEventInfo [j].Matches.Length; k++) {
				if (!allSplLiveEventInfo [j].Matches [k].isExpired && currenTime <= allSplLiveEventInfo [j].Matches [k].Date) {
					counter++;
				}
			}
		}

		// The list is pre-filled with placeholder entries up to the counted size, so the second
		// pass can assign by index.
		List<SplMatch_local> filteredMatches = new List<SplMatch_local>(counter);
		
		for (int x = 0; x < filteredMatches.Capacity; x++) {
			filteredMatches.Add(new SplMatch_local());
		}
		
		for(int j=0;j <allSplLiveEventInfo.Length;j++){
			for(int k=0;k<allSplLiveEventInfo[j].Matches.Length;k++){
				if(!allSplLiveEventInfo[j].Matches [k].isExpired && currenTime <= allSplLiveEventInfo [j].Matches [k].Date){
					filteredMatches[i]=allSplLiveEventInfo[j].Matches[k];
					i++;
				}
			}
		}
		// Reached only when no match passed the filter, so counter is still 0 and now counts only
		// the available matches.
		if (filteredMatches.Capacity == 0) {
			for(int j=0;j <allSplLiveEventInfo.Length;j++){
				for(int z=0;z<allSplLiveEventInfo[j].Matches.Length;z++){
					SplMatch_local match = allSplLiveEventInfo [j].Matches [z];
					if (match.isAvailable) {
						counter++;
					}
				}
			}
			filteredMatches = new List<SplMatch_local> (counter);

			for (int x = 0; x < filteredMatches.Capacity; x++) {
				filteredMatches.Add (new SplMatch_local ());
			}
		}
		// When nothing passed the filter, the list is filled with matches that are available right
		// now.
		if (i == 0) {
			for(int j=0;j <allSplLiveEventInfo.Length;j++){
				for(int z=0;z<allSplLiveEventInfo[j].Matches.Length;z++){
					SplMatch_local match = allSplLiveEventInfo [j].Matches [z];
					if (match.isAvailable) {
						filteredMatches[i]=match;
						i++;
					}
				}
			}
		}
		
		filteredMatches.Sort( 
			delegate(SplMatch_local x,SplMatch_local y)
			{
				return DateTime.Compare(x.StartDate, y.StartDate);
			} );
		
		// With neither kind of match, it falls back to the first match of the first series; that
		// needs at least one series with at least one match.
		if (i == 0) {
			return allSplLiveEventInfo [0].Matches [0];
		}
		return filteredMatches [0];
	}

	/// <summary>
	/// TryParseExact sets the out value to DateTime.MinValue when it fails, so a bad string gives
	/// MinValue and never throws.
	/// </summary>
	private DateTime parseDateOrDefault(string value){
		DateTime parsed;
		DateTime.TryParseExact(value, dateformats, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed);
		return parsed;
	}

	/// <summary>
	/// Rebuilds allSplLiveEventInfo with one entry per series from the last reply. The series key
	/// joins Name1, Name2 and Name3, and each match key adds the match Name to it; for example,
	/// names "A", "B", "C" and match "M1" give "ABCM1".
	/// </summary>
	public void parseLocalData(){
		allSplLiveEventInfo=new SplLiveEventInfo[splesd_instance.specialLiveMatchesData.Count];
		for(int i=0;i<splesd_instance.specialLiveMatchesData.Count;i++){

			string uniqueSeriesKey = splesd_instance.specialLiveMatchesData[i].Name1
									 +splesd_instance.specialLiveMatchesData[i].Name2
									 +splesd_instance.specialLiveMatchesData[i].Name3;
			allSplLiveEventInfo[i] = new SplLiveEventInfo(splesd_instance.specialLiveMatchesData[i].Number,
			                                           splesd_instance.specialLiveMatchesData[i].Name1,
			                                           splesd_instance.specialLiveMatchesData[i].Name2,
			                                           splesd_instance.specialLiveMatchesData[i].Name3,
													   parseDateOrDefault(splesd_instance.specialLiveMatchesData[i].StartDate),
													   parseDateOrDefault(splesd_instance.specialLiveMatchesData[i].EndDate),
			                                           splesd_instance.specialLiveMatchesData[i].liveMatch.Count,
															uniqueSeriesKey);
			// Matches is sized from the reply's match list, because the constructor used above
			// leaves Matches unset.
			allSplLiveEventInfo[i].Matches=new SplMatch_local[splesd_instance.specialLiveMatchesData[i].liveMatch.Count];

			for(int j = 0;j < splesd_instance.specialLiveMatchesData[i].liveMatch.Count;j++){
				allSplLiveEventInfo[i].Matches[j]=new SplMatch_local();
				allSplLiveEventInfo[i].Matches[j].Number=splesd_instance.specialLiveMatchesData[i].liveMatch [j].Number;
				allSplLiveEventInfo[i].Matches[j].Name=splesd_instance.specialLiveMatchesData[i].liveMatch [j].Name;
				allSplLiveEventInfo[i].Matches[j].Venue=splesd_instance.specialLiveMatchesData[i].liveMatch [j].Venue;
				allSplLiveEventInfo[i].Matches[j].Team1=splesd_instance.specialLiveMatchesData[i].liveMatch [j].Team1;
				allSplLiveEventInfo[i].Matches[j].Team2=splesd_instance.specialLiveMatchesData[i].liveMatch [j].Team2;

				try{
				// A match date that fails to parse keeps the DateTime default of the new
				// SplMatch_local.
				allSplLiveEventInfo[i].Matches[j].Date=DateTime.ParseExact(splesd_instance.specialLiveMatchesData[i].liveMatch[j].Date,dateformats, CultureInfo.InvariantCulture,DateTimeStyles.None);
				}catch(FormatException){
				}
				try{
				allSplLiveEventInfo[i].Matches[j].StartDate=DateTime.ParseExact(splesd_instance.specialLiveMatchesData[i].liveMatch[j].StartDate,dateformats, CultureInfo.InvariantCulture,DateTimeStyles.None);
				}catch(FormatException){
				}
				try{
				allSplLiveEventInfo[i].Matches[j].EndDate=DateTime.ParseExact(splesd_instance.specialLiveMatchesData[i].liveMatch[j].EndDate,dateformats, CultureInfo.InvariantCulture,DateTimeStyles.None);
				}catch(FormatException){
				}

				allSplLiveEventInfo[i].Matches[j].GameMode=splesd_instance.specialLiveMatchesData[i].liveMatch [j].GameMode;
				// Both flags are a snapshot of the clock at parse time and are not refreshed here
				// afterwards.
				allSplLiveEventInfo[i].Matches[j].isAvailable=isMatchAvailable(getTimeSinceLastRequest(),allSplLiveEventInfo[i].Matches[j].StartDate,allSplLiveEventInfo[i].Matches[j].EndDate);
				allSplLiveEventInfo[i].Matches[j].isExpired=isMatchExpired(getTimeSinceLastRequest(),allSplLiveEventInfo[i].Matches[j].EndDate);

				allSplLiveEventInfo[i].Matches[j].matchUniqueKey=uniqueSeriesKey+allSplLiveEventInfo[i].Matches[j].Name;

				keysOfAllMatches.Add (allSplLiveEventInfo [i].Matches [j].matchUniqueKey);

				// An expired match that RSManager still holds has its saved-match entry and its
				// linked prefs removed at once.
				if(allSplLiveEventInfo[i].Matches[j].isExpired && RSManager.ContainsKey(allSplLiveEventInfo[i].Matches[j].matchUniqueKey)){
					deleteMatchKeyFromPref(allSplLiveEventInfo[i].Matches[j].matchUniqueKey);
			}
			}
		}
	}

	/// <summary>
	/// The key is the series name followed by the match name. The result is always overwritten, and
	/// the key is added to the front of the saved list only if it is not already there, so the
	/// newest key comes first.
	/// </summary>
	public void saveLiveGameResult(string selectedSeriesName,string selectedMatchName, String result){
				string key = selectedSeriesName + selectedMatchName;
				
				PlayerPrefs.SetString (key, result);
				string[] keysArr = LiveSeriesData.GetStringArray (savedResultKeys);
				int index = Array.IndexOf(keysArr,key);
				
				if(index > -1) {
				} else {
					List<String> lstSavedKeysArr = new List<String> ();
					lstSavedKeysArr.Add (key);
					
					for (int i = 0; i < keysArr.Length; i++) {
						lstSavedKeysArr.Add (keysArr [i]);
					}
					LiveSeriesData.SetStringArray (savedResultKeys, lstSavedKeysArr.ToArray ());
				}
			}
	
	/// <summary>
	/// Reads with the same series-plus-match key as saveLiveGameResult; if nothing is saved,
	/// PlayerPrefs returns its default value.
	/// </summary>
	public string getLiveGameResult(string selectedSeriesName,string selectedMatchName){
			string key=selectedSeriesName+selectedMatchName;
			return PlayerPrefs.GetString(key);
		}

	/// <summary>
	/// First pass: every saved result key that is not a current match key loses its PlayerPrefs
	/// value, and the list is rewritten without it. Second pass: every saved match key that is not
	/// current is dropped from the list, and if RSManager has it, that entry and its _versionnumber
	/// and _info prefs are removed as well.
	/// </summary>
	public void deleteMatchResultPrefAndSavedData(){
		string[] keysArr = LiveSeriesData.GetStringArray (savedResultKeys);
		List<String> lstSavedKeysArr = new List<String> ();
		
		for (int i = 0; i < keysArr.Length; i++) {
			if (keysOfAllMatches.Contains(keysArr [i])) {
				lstSavedKeysArr.Add (keysArr [i]);
			} else {
				PlayerPrefs.DeleteKey(keysArr [i]);
			}
		}
		LiveSeriesData.SetStringArray (savedResultKeys, lstSavedKeysArr.ToArray ());

		string[] savedMatchesArr = LiveSeriesData.GetStringArray (allSavedLiveMatches);
		List<String> lstsavedMatchesArr = new List<String> ();
		for (int i = 0; i < savedMatchesArr.Length; i++) {
			if (keysOfAllMatches.Contains(savedMatchesArr[i])) {
				lstsavedMatchesArr.Add (savedMatchesArr [i]);
			} else {
				if(RSManager.ContainsKey(savedMatchesArr [i])){
					RSManager.Remove(savedMatchesArr [i]);
					PlayerPrefs.DeleteKey(savedMatchesArr [i]+"_versionnumber");
					PlayerPrefs.DeleteKey(savedMatchesArr [i]+"_info");
				}
			}
		}
		LiveSeriesData.SetStringArray (allSavedLiveMatches, lstsavedMatchesArr.ToArray ());
	}

	/// <summary>
	/// Adds the key to the front of the saved-match list, and only if it is not already there.
	/// </summary>
	public void addKeyInSavedMatchesPref(string lastSavedMatchKey){
		string[] savedMatchesKeysArr = LiveSeriesData.GetStringArray (allSavedLiveMatches);
		int index = Array.IndexOf(savedMatchesKeysArr,lastSavedMatchKey);

		if (index > -1) {
		} else {
			List<String> lstsavedMatchKeysArr = new List<String> ();
			lstsavedMatchKeysArr.Add (lastSavedMatchKey);
			
			for (int i = 0; i < savedMatchesKeysArr.Length; i++) {
				lstsavedMatchKeysArr.Add (savedMatchesKeysArr [i]);
			}
			LiveSeriesData.SetStringArray (allSavedLiveMatches, lstsavedMatchKeysArr.ToArray ());
		}
		}

	/// <summary>
	/// Rewrites the saved-match list without any copy of matchkey. The RSManager entry and its two
	/// suffixed prefs are removed only when the key was in the list. If the key is absent, the list
	/// is written back unchanged.
	/// </summary>
	public void deleteMatchKeyFromPref(string matchkey){
			List<String> lstsavedMatchesArr = new List<String> ();
			string[] savedMatchesArr = LiveSeriesData.GetStringArray (allSavedLiveMatches);
			for (int i = 0; i < savedMatchesArr.Length; i++) {
			if(matchkey!=savedMatchesArr[i]){
				lstsavedMatchesArr.Add (savedMatchesArr[i]);
			}
			else{
			if(RSManager.ContainsKey(matchkey)){
				Debug.Log("RS plugin has expired match data ===="+matchkey);
				RSManager.Remove(matchkey);
				PlayerPrefs.DeleteKey(matchkey+"_versionnumber");
				string info = matchkey + "_info";
				PlayerPrefs.DeleteKey(info);
			}
			}
				}
				LiveSeriesData.SetStringArray (allSavedLiveMatches, lstsavedMatchesArr.ToArray ());
		}

	private enum ArrayType {
		Float,
		Int32,
		Bool,
		String,
		Vector2,
		Vector3,
		Quaternion,
		Color
	}
}

/// <summary>
/// Raw match as sent by the server; the date fields stay strings until parseLocalData parses them
/// with dateformats.
/// </summary>
[Serializable]
public class LiveMatch
{
	public LiveMatch ()
	{
	}
	
	public int Number {get;set;}
	
	public String Name {get;set;}
	
	public String Venue {get;set;}
	
	public String Team1 {get;set;}
	
	public String Team2 {get;set;}
	
	public String Date {get;set;}
	
	public String StartDate {get;set;}
	
	public String EndDate {get;set;}
	
	public String GameMode {get;set;}

}

/// <summary>
/// Raw series from the reply; liveMatch holds its matches in server order.
/// </summary>
[Serializable]
public class SpecialLiveMatchesData
{
	public SpecialLiveMatchesData ()
	{
	}

	public int Number {
				get;
				set;
		}
	
	public String Name1 {
				get;
				set;
		}
	
	public String Name2 {
			get;
			set;
	}
	
	public String Name3 {
			get;
			set;
		}
	
	
	public String StartDate {
			get;
			set;
		}
	
	public String EndDate {
			get;
			set;
		}

	public List<LiveMatch> liveMatch{
			get;
			set;
		}



	
}

/// <summary>
/// Root of the reply. The feature flag arrives as a string and is compared with "true".
/// </summary>
[Serializable]
public class SplLiveEventsServerData
{
	public SplLiveEventsServerData ()
	{

	}

	public String serverTime {
		get;
		set;
	}

	public String isSpecialLiveEventFeatureActive {
		get;
		set;
	}
	
	public List<SpecialLiveMatchesData> specialLiveMatchesData{
			get;
			set;
		}
}

[Serializable]
public class SplLiveEventInfo
{

	/// <summary>
	/// Stores the given values as they are and leaves Matches null; parseLocalData assigns Matches
	/// right after calling this.
	/// </summary>
	public SplLiveEventInfo(int number,string name1, string name2 ,string name3 , DateTime StartDate, DateTime EndDate, int numberOfmatches, string name){
				this.number = number;
				this.name1 = name1;
				this.name2 = name2;
				this.name3 = name3;
				this.StartDate = StartDate;
				this.EndDate = EndDate;
				this.numberOfmatches = numberOfmatches;
				this.name= name;
	}

	/// <summary>
	/// Allocates a one-element Matches array whose only slot is null.
	/// </summary>
	public SplLiveEventInfo ()
	{
		Matches = new SplMatch_local[1]; 
	}
	public int number {
				get;
				set;
		}
	
	public String name1 {
				get;
				set;
		}
	
	public String name2 {
			get;
			set;
		}
	
	public String name3 {
			get;
			set;
		}
		
	public DateTime StartDate {
			get;
			set;
		}
	
	public DateTime EndDate {
			get;
			set;
		}
	
	public int numberOfmatches {
			get;
			set;
	}

	public Boolean isSeriesAvailable {
			get;
			set;
	}

	public SplMatch_local[] Matches {
			get;
			set;
		}

	public String name{
			get;
			set;
	}
}

/// <summary>
/// Parsed match. isAvailable and isExpired are set from the clock at parse time, and matchUniqueKey
/// is the series key followed by Name.
/// </summary>
[Serializable]
public class SplMatch_local
{
	public SplMatch_local ()
	{
	
	}

	public int Number {
			get;
			set;
		}
	
	public string Name {
			get;
			set;
		}
	
	public string Venue {
			get;
			set;
		}
	
	public string Team1 {
			get;
			set;
		}
	
	public string Team2 {
			get;
			set;
		}
	
	public DateTime Date {
			get;
			set;
		}
	
	public DateTime StartDate {
			get;
			set;
		}
	
	public DateTime EndDate {
			get;
			set;
		}
	
	public string GameMode {
			get;
			set;
		}


	public Boolean isAvailable {
				get;
				set;
		}

	public Boolean isExpired {
				get;
				set;
		}


	public string matchUniqueKey
	{
		get;
		set;
	}

}
