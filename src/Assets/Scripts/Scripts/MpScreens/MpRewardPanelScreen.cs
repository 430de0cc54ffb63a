/*
 * Drives the reward-claim popup for leaderboard winners. show stores the winner config and
 * downloads the gift image. claimBtnClick swaps the congratulations panel for the form and
 * attaches the validators. submitBtnClick sends the form only when all three field flags are true.
 * Each validator sets its own flag and raises or hides the shared CustomPopUp message.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class MpRewardPanelScreen : MonoBehaviour {

	/// <summary>
	/// Set in Awake; with several copies in a scene it refers to whichever awoke last.
	/// </summary>
	public static MpRewardPanelScreen instance;

	[Header ("Panels")]

	public GameObject _congratsPanel;
	public GameObject _fillFormPanel;
	public GameObject _thanksPanel;

	[Header ("InputField")]
	public InputField user_nameIF;
	public InputField emailIF;
	public InputField contactNoIF;

	[Header ("GiftImage")]
	public Image giftImage;

	public string imageUrl;

	private bool isValidData = false;

	MpRewardWinnersDataConfig config;

	/// <summary>
	/// Written only by the LockXInput handlers and all false at start, so submitting before every
	/// field has been edited shows the invalid-data popup.
	/// </summary>
	bool isNameValid = false;
	bool isEmailValid = false;
	bool isNoVaild = false;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	void Update(){
		// Any touch dismisses an open popup, so validation messages last only until the next tap.
		if (Input.touchCount > 0)
		{
			if(CustomPopUp.instance != null)
				CustomPopUp.instance.hide ();
		}
	}

	public void show (MpRewardWinnersDataConfig winnersDataConfig)
	{
		// Deactivating first stops coroutines on this object, such as an earlier image download,
		// before the new config is applied.
		if (this.gameObject.activeSelf) {
			hide ();
		}
		config = winnersDataConfig;
		this.gameObject.SetActive (true);
		imageUrl = winnersDataConfig.giftimage;
		setGiftedImage (imageUrl);
	}

	void setGiftedImage (string url)
	{
		StartCoroutine (setImage (url));
	}

	IEnumerator setImage (string url)
	{
		WWW www = new WWW (url);
		yield return www;

		try {
			// The sprite spans the whole downloaded texture with its pivot at the bottom-left
			// corner; any exception while building it is only logged, leaving overrideSprite
			// unchanged.
			giftImage.overrideSprite = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), new Vector2 (0, 0));
		} catch (Exception e) {
			Debug.Log ("can't apply the loaded sprite, caught exception --> " + e.Message);
		}

	}

	public void claimBtnClick(){
		Adscalls.instance.TDLeaderboard_Reward_Claim (config.frequency, "na", "na", "yes", "yes");	
		_congratsPanel.SetActive (false);
		_fillFormPanel.SetActive (true);
		_thanksPanel.SetActive (false);
		// Validation starts only here; before this call, edits to the fields leave the flags
		// untouched.
		addInputFieldListener ();
	}

	public void submitBtnClick(){
		if (isNameValid && isEmailValid && isNoVaild)
		{
			Debug.Log ("submitBtnClick :: ");
			NSDK.instance.submitWinnerRewardsDetails (config.campaignid.ToString(), "Rewards-Leaderboard", user_nameIF.text, emailIF.text, contactNoIF.text);
			Adscalls.instance.TDLeaderboard_Reward_Form (config.frequency, "na", "na", "yes", "yes");	

			_congratsPanel.SetActive (false);
			_fillFormPanel.SetActive (false);
			_thanksPanel.SetActive (true);
		}
		else
		{
			CustomPopUp.instance.show (205, 50, 172, 84, "Invalid DATA", false);
		}

	}

	public void removeInputFieldListener()
	{
		user_nameIF.onEndEdit.RemoveListener (callback);
		emailIF.onEndEdit.RemoveListener (callback);
		contactNoIF.onEndEdit.RemoveListener (callback);
	}

	void callback(string str){
		Debug.Log ("Remove input field listener");
	}
	public void hide ()
	{
		this.gameObject.SetActive (false);
	}

	public void addInputFieldListener(){
		
		user_nameIF.onEndEdit.AddListener (delegate {LockNameInput (user_nameIF);});

		emailIF.onEndEdit.AddListener(delegate {LockEmailInput (emailIF);});

		contactNoIF.onEndEdit.AddListener(delegate {LockContactInput (contactNoIF);});
	}

	/// <summary>
	/// Accepts 1 to 49 characters: a 12-character name sets the flag, while an empty or
	/// 50-character name shows the same length message and clears it.
	/// </summary>
	void LockNameInput(InputField input)
	{
		if (input.text.Length < 50 && input.text.Length > 0)
		{
			setFormValidity (true);
			isNameValid = true;
			if(CustomPopUp.instance != null)
				CustomPopUp.instance.hide ();
		}
		else if (input.text.Length == 0)
		{
			CustomPopUp.instance.show (205, 50, 172, 84, "Characters should be less than 50.", false);
			setFormValidity (false);
			isNameValid = false;
			Debug.Log ("Characters should be less than 50");
		}
		else
		{
			CustomPopUp.instance.show (205, 50, 172, 84, "Characters should be less than 50." , false);
			setFormValidity (false);
			isNameValid = false;
			Debug.Log ("Characters should be less than 50");
		}
	}

	void LockEmailInput(InputField input)
	{
		// If the field isn't set to the email content type, a popup is shown and isEmailValid
		// keeps its previous value.
		if (input.contentType != InputField.ContentType.EmailAddress)
		{
			CustomPopUp.instance.show (205, 50, 172, 19, "Invalid EMAIL ID.", false);
			return;
		}
		else
		{
			if (!input.text.Contains ("@")) { 
				CustomPopUp.instance.show (205, 50, 172, 19, "Invalid Email ID.", false);
				setFormValidity (false);
				isEmailValid = false;
			} else if (!input.text.Contains (".")) {
				CustomPopUp.instance.show (205, 50, 172, 19, "Invalid Email ID.", false);
				setFormValidity (false);
				isEmailValid = false;
			} else if (input.text.Length == 0) {
				CustomPopUp.instance.show (205, 50, 172, 19, "Invalid Email ID.", false);
				setFormValidity (false);
				isEmailValid = false;
			} else {
				Debug.Log ("Valid email id");
				setFormValidity (true);
				isEmailValid = true;
				if(CustomPopUp.instance != null)
					CustomPopUp.instance.hide ();
			}
		}
	}

	void LockContactInput(InputField input)
	{
		// Any text of 10 or more characters is accepted; 1 to 9 characters or an empty field
		// clears the flag.
		if (input.text.Length < 10 && input.text.Length > 0)
		{
			CustomPopUp.instance.show (205, 50, 172, 44, "Invalid Contact No.", false);
			setFormValidity (false);
			isNoVaild = false;
		}
		else if (input.text.Length == 0)
		{
			CustomPopUp.instance.show (205, 50, 172, 44, "Invalid Contact No.", false);
			setFormValidity (false);
			isNoVaild = false;
		}
		else
		{
			Debug.Log ("Valid contact no");
			setFormValidity (true);
			isNoVaild = true;
			if(CustomPopUp.instance != null)
				CustomPopUp.instance.hide ();
		}
	}

	/// <summary>
	/// Holds only the outcome of the most recently edited field; submitBtnClick checks the three
	/// per-field flags instead.
	/// </summary>
	void setFormValidity (bool isValidData)
	{
		this.isValidData = isValidData;
	}

	bool getFormValidity ()
	{
		return isValidData;
	}
}
