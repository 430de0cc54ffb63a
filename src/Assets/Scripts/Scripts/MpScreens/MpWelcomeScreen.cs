/*
 * Hides this panel on cancel or play, saving HAS_SHOWN_MP_WELCOME_SCREEN in PlayerPrefs either
 * way, since play goes through onClickCancel; play then opens team creation.
 */
using UnityEngine;

public class MpWelcomeScreen : MonoBehaviour {

	public static MpWelcomeScreen instance;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	public void onClickPlayNow()
	{
		onClickCancel ();
		LoadGameMenu.instance.showMpTeamCreation ();
	}

	public void onClickCancel()
	{
		PlayerPrefs.SetString ("HAS_SHOWN_MP_WELCOME_SCREEN", "true");
		this.gameObject.SetActive (false);
	}

	public void termsNConditions()
	{
		Application.OpenURL ("http://game.example/terms-and-conditions");
	}
}
