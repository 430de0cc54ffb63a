/*
 * Persistent singleton that, on its first Awake, picks a default team for LoadGameMenu.conPos from
 * the device's time zone. Later copies destroy themselves. checkTimeZone reads AllTeamData.atd, so
 * that object must already be set up when this Awake runs.
 */
using UnityEngine;

public class PlayerPrefCountry : MonoBehaviour {
	
	private static string str;
	public static PlayerPrefCountry instance;
	System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
	public void Awake(){
		if (instance != null) {
			if (instance != this) {
				Destroy (this);
				DestroyImmediate (gameObject);
			} else {
				
			}
		} else {
			DontDestroyOnLoad (this);
			instance = this;
			// The check runs only for the first instance, not for duplicates destroyed above.
			checkTimeZone();
		}
	}
	
	
	public void Start () {
		
	}
	
	public void checkTimeZone(){
		localZone = System.TimeZone.CurrentTimeZone;
		str = localZone.ToString ();
		// StandardName is compared by exact, case-sensitive string; "India Standard Time" matches
		// and sets conPos to the indexPos of team "IND".
		if (localZone.StandardName == "Australia Standard Time") {
			LoadGameMenu.conPos =AllTeamData.atd.getTeamFromShortName("AUS").indexPos;
		} else if (localZone.StandardName == "Bangladesh Standard Time") {
			LoadGameMenu.conPos =AllTeamData.atd.getTeamFromShortName("BAN").indexPos;
		} else if (localZone.StandardName == "England Standard Time") {
			LoadGameMenu.conPos =AllTeamData.atd.getTeamFromShortName("ENG").indexPos;
		} else if (localZone.StandardName == "India Standard Time") {
			LoadGameMenu.conPos =AllTeamData.atd.getTeamFromShortName("IND").indexPos;
		} else if (localZone.StandardName == "NewZealand Standard Time") {
			LoadGameMenu.conPos =AllTeamData.atd.getTeamFromShortName("NZL").indexPos;
		} else if (localZone.StandardName == "Pakistaan Standard Time") {
			LoadGameMenu.conPos =AllTeamData.atd.getTeamFromShortName("PAK").indexPos;
		} else if (localZone.StandardName == "SouthAfrica Standard Time") {
			LoadGameMenu.conPos =AllTeamData.atd.getTeamFromShortName("SAF").indexPos;
		} else if (localZone.StandardName == "SriLanka Standard Time") {
			LoadGameMenu.conPos =AllTeamData.atd.getTeamFromShortName("SLK").indexPos;
		} else if (localZone.StandardName == "WestIndies Standard Time") {
			LoadGameMenu.conPos =AllTeamData.atd.getTeamFromShortName("WIN").indexPos;
		} else {
			// Any zone name not in the list gives conPos 1.
			LoadGameMenu.conPos = 1;
		}
	}
}
