/*
 * Hides this panel on cancel or play; play also calls LoadGameMenu.showMPModeButton(false), and
 * the terms button opens the terms page.
 */
using UnityEngine;

public class MpWelcomeLaunchScreen : MonoBehaviour {

	public static MpWelcomeLaunchScreen instance;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	public void onClickPlayNow()
	{
		onClickCancel ();
		LoadGameMenu.instance.showMPModeButton (false);
	}

	public void onClickCancel()
	{
		this.gameObject.SetActive (false);
	}

	public void termsNConditions()
	{
		Application.OpenURL ("http://game.example/terms-and-conditions");
	}
}
