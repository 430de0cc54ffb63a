using UnityEngine;

//The "exit the game?" panel of the main menu
public class OnExitClick : MonoBehaviour
{
	public static OnExitClick instance;
	public GameObject ExitPanel;

	void Awake ()
	{
		instance = this;
	}

	public void OnExitClicked ()
	{
		SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
		ExitPanel.SetActive (true);
	}

	public void onNoClicked ()
	{
		SfxPlayer.sp.playSound (SfxClips.sp.btnPress);
		ExitPanel.SetActive (false);
	}

	public void onYesClicked ()
	{
		Application.Quit ();
	}
}
