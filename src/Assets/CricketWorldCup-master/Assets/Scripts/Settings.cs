using UnityEngine;
using UnityEngine.UI;

//The settings screen: sound, music, replays and the advance batting controls, switched on its buttons and kept in
//Prefences when the player goes back (ApplySettings); the terms and support panel
public class Settings : MonoBehaviour
{
	public static Settings instance;
	public GameObject termsGO;
	public Text soundText;
	public Text musicText;
	public Text replayText;
	public Text controlsText;

	private bool sound, music, replay, advanceControls;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		sound = Prefences.p.IsSoundActive ();
		music = Prefences.p.IsMusicActive ();
		replay = Prefences.p.IsReplayActive ();
		advanceControls = Prefences.p.hasAdvanceBattingControls ();
		refresh ();
	}

	public void onClickSound () { sound = !sound; refresh (); }
	public void onClickMusic () { music = !music; refresh (); }
	public void onClickReplay () { replay = !replay; refresh (); }
	public void onClickControls () { advanceControls = !advanceControls; refresh (); }

	void refresh ()
	{
		soundText.text = sound ? "ON" : "OFF";
		musicText.text = music ? "ON" : "OFF";
		replayText.text = replay ? "ON" : "OFF";
		controlsText.text = advanceControls ? "ADVANCE" : "NORMAL";
	}

	public void onClickSupport ()
	{
		termsGO.SetActive (true);
	}

	public void onClickCloseSupportPanel ()
	{
		termsGO.SetActive (false);
	}

	public void ApplySettings (LoadGameMenu menu)
	{
		Prefences.p.setSound (sound);
		if (sound)
			menu.SoundOn ();
		else
			menu.Soundff ();
		Prefences.p.setMusic (music);
		Prefences.p.setReplay (replay);
		Prefences.p.setAdvanceBattingControls (advanceControls);
	}
}
