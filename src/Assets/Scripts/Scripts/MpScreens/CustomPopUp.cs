using UnityEngine;
using UnityEngine.UI;

//A hint bubble of the given size at the given place with a message (multiplayer FTUE and form checks)
public class CustomPopUp : MonoBehaviour
{
	public static CustomPopUp instance;
	public GameObject popUp;
	public RectTransform popUpRect;
	public Text messageText;
	public float autoHideAfter = 3f;

	void Awake ()
	{
		instance = this;
	}

	public void show (int width, int height, int x, int y, string message, bool autoHide)
	{
		CancelInvoke ("hide");
		popUpRect.sizeDelta = new Vector2 (width, height);
		popUpRect.localPosition = new Vector3 (x, y, 0);
		messageText.text = message;
		popUp.SetActive (true);
		if (autoHide)
			Invoke ("hide", autoHideAfter);
	}

	public void hide ()
	{
		popUp.SetActive (false);
	}
}
