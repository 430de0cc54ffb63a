using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//The game's dialog: a title, a question and up to three buttons (yes, no, close) that run the actions handed to it
public class ModalPanel : MonoBehaviour
{
	public GameObject modalPanelObject;
	public Text titleText;
	public Text questionText;
	public Button yesButton;
	public Button noButton;
	public Button closeButton;
	public Text yesButtonText;
	public Text noButtonText;

	private static ModalPanel modalPanel;

	public static ModalPanel Instance ()
	{
		if (!modalPanel) {
			modalPanel = FindObjectOfType<ModalPanel> ();
			if (!modalPanel)
				Debug.LogError ("There needs to be one active ModalPanel script on a GameObject in your scene.");
		}
		return modalPanel;
	}

	//Yes / No
	public void Choice (string question, UnityAction yesEvent, UnityAction noEvent, string yesText, string noText)
	{
		show (true, string.Empty, question, yesEvent, yesText, noEvent, noText, null);
	}

	//Yes / No with a title
	public void Choice (string question, string title, UnityAction yesEvent, UnityAction noEvent, string yesText, string noText)
	{
		show (true, title, question, yesEvent, yesText, noEvent, noText, null);
	}

	//Yes / No / Close
	public void Choice (string question, UnityAction yesEvent, UnityAction noEvent, UnityAction closeEvent)
	{
		show (true, string.Empty, question, yesEvent, "YES", noEvent, "NO", closeEvent);
	}

	public void Alert (string message, UnityAction okEvent, string buttonText)
	{
		show (true, string.Empty, message, okEvent, buttonText, null, null, null);
	}

	//Ok / Close
	public void Alert (string message, UnityAction okEvent, UnityAction closeEvent)
	{
		show (true, string.Empty, message, okEvent, "OKAY", null, null, closeEvent);
	}

	public void Alert (string title, string message, UnityAction okEvent, string buttonText)
	{
		show (true, title, message, okEvent, buttonText, null, null, null);
	}

	public void Alert (bool ifShowCloseButton, string message, UnityAction okEvent, string buttonText)
	{
		show (ifShowCloseButton, string.Empty, message, okEvent, buttonText, null, null, null);
	}

	public void Alert (bool ifShowCloseButton, string title, string message, UnityAction okEvent, string buttonText)
	{
		show (ifShowCloseButton, title, message, okEvent, buttonText, null, null, null);
	}

	//A notice that the player can only acknowledge
	public void Toast (string title, string message, UnityAction okEvent, string buttonText)
	{
		show (false, title, message, okEvent, buttonText, null, null, null);
	}

	void show (bool showClose, string title, string question, UnityAction yesEvent, string yesText, UnityAction noEvent, string noText, UnityAction closeEvent)
	{
		modalPanelObject.SetActive (true);
		titleText.text = title;
		questionText.text = question;
		setButton (yesButton, yesButtonText, yesEvent, yesText);
		setButton (noButton, noButtonText, noEvent, noText);
		setButton (closeButton, null, closeEvent, null);
		closeButton.gameObject.SetActive (showClose);
	}

	void setButton (Button button, Text label, UnityAction action, string text)
	{
		button.onClick.RemoveAllListeners ();
		button.onClick.AddListener (ClosePanel);
		if (action != null)
			button.onClick.AddListener (action);
		if (label != null)
			label.text = text;
		button.gameObject.SetActive (text != null);
	}

	public void ClosePanel ()
	{
		modalPanelObject.SetActive (false);
	}
}
