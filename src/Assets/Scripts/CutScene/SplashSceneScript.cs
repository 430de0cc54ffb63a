/*
 * Runs the splash scene. Startup caps the frame rate at 35, initialises the animator hashes, sets
 * volume from the sound preference and starts the crowd music. During tutorials it cycles loading
 * messages. Update waits until the splash coroutine has finished, server data has loaded and NSDK
 * reports its permission flag, then loads MainMenu once. The permission panel appears 0.4 seconds
 * after permissionCheck, and hiding it calls NSDK.instance.run().
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashSceneScript : MonoBehaviour
{
	public GameObject gameSplashRoot;
	public static SplashSceneScript instance;
	public Text loadingMessageText;
	public GameObject permissionPanel;

	public Image splashImage;
	public Sprite[] splashImages;
	int splashImageIndex = 0;

	/// <summary>
	/// The time ticker.
	/// </summary>
	float timeTicker = 0;

	void Awake(){
		string st = "{\"Status\":\"200\",\"Success\":\"true\",\"Message\": \"User is winner for requested campaign\",\"imei\":\"null\"}";
		Dictionary<string, string> dd = JsonUtility.FromJson<Dictionary<string, string>>(st);
        Application.targetFrameRate = 35;
		instance = this;
	}

	void Start ()
	{
		AnHash.initialise();
		timeTicker = 0;
		StartCoroutine(SwitchSplashScreen());

		// The global AudioListener volume is 1 or 0, so the sound preference mutes or unmutes
		// everything, not just one source.
		if (Prefences.p.IsSoundActive ()) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}

		
		SfxPlayer.sp.playMusic (SplashAudio.sa.crowdSound);

		semusi.appICE.startContext();
		if (Prefences.p.IsFTUE || Prefences.p.IsBattingTutorial || Prefences.p.IsBowlingTutorial) {
			StartCoroutine (loadingScreenMessage ());
		} else {
			loadingMessageText.text = string.Empty;
		}
	}
	/// <summary>
	/// Every two seconds shows the next message; an index at or past the end is clamped to the last
	/// entry, so with 3 messages index 3 becomes 2 and the final message stays on screen.
	/// </summary>
	IEnumerator loadingScreenMessage() {
		while (true)
		{
			if (LoadingScreenMessage.index >= LoadingScreenMessage.loadingMsgs.Length) {
				LoadingScreenMessage.index = LoadingScreenMessage.loadingMsgs.Length - 1;
			} 
			loadingMessageText.text = LoadingScreenMessage.loadingMsgs [LoadingScreenMessage.index];
			yield return new WaitForSeconds (2);
			// The index is static on LoadingScreenMessage, so progress carries over to the next
			// time this coroutine runs.
			LoadingScreenMessage.index++;
		}
	}

	public void permissionCheck(){
		StartCoroutine(activePermissionPanel());
	}

	IEnumerator activePermissionPanel() {
		yield return new WaitForSeconds(0.4f);
		permissionPanel.SetActive(true);
	}
	public void hidePesmissionPanel(){
		permissionPanel.SetActive(false);
		NSDK.instance.run();
	}
	bool ObbRequested = false;
	public bool obbIsAvailable = false;
	public bool IsRunningSplashCoroutine = true;

	/// <summary>
	/// Sets obbIsAvailable, waits 0.01 seconds, then clears IsRunningSplashCoroutine, which lets
	/// Update start checking for the menu load.
	/// </summary>
	IEnumerator SwitchSplashScreen () {
		IsRunningSplashCoroutine = true;
		obbIsAvailable = true;
        yield return new WaitForSeconds(0.01f);
        IsRunningSplashCoroutine = false;

	}
	public float waitedInUpdateFor = 0;
	void Update () {

		waitedInUpdateFor += Time.deltaTime;
		if (!IsRunningSplashCoroutine) {
			Debug.Log("IN SPlash Waiting for permission bool");

			// All three conditions must hold in the same frame; until they do, Update keeps
			// polling each frame.
			if (ServerDataConfigTeams.serverDataLoadingComplete && NSDK.instance != null && NSDK.instance.onAskPermissionBool && timeTicker < 5) {
				Debug.Log("waitedInUpdateFor: " + waitedInUpdateFor);
				Debug.Log("IN SPlash permission granted");
				StartCoroutine(loadMenu());
				timeTicker = 10;
			}
		}
	}

	IEnumerator loadMenu() {

		SfxPlayer.sp.stopAll ();

		// The loop body runs once; both branches load MainMenu, and only the first run also sets
		// FirstTimePlaying to 1.
		while (true) {
			if (PlayerPrefs.GetInt ("FirstTimePlaying") == 0) {
				Application.LoadLevel ("MainMenu");
				PlayerPrefs.SetInt ("FirstTimePlaying", 1);
			} else {
				Application.LoadLevel ("MainMenu");
			}
			break;
		}
		yield return null;
	}
}
