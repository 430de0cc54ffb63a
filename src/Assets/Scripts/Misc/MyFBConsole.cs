using System;
using UnityEngine;

//Facebook sharing: posts about the game on the player's wall and invites friends through Facebook's share page
//(it opens in the browser, no Facebook login needed); sharedFromString tells which screen shared
public class MyFBConsole : MonoBehaviour
{
	public static MyFBConsole mFB;
	public int coinsToAwardOnFirstLogin = 100;
	public string sharedFromString;
	public string gameUrl = "https://play.google.com/store/apps/details?id=com.example.cricketgame";

	void Awake ()
	{
		mFB = this;
	}

	public void postOnWall (string title, string description)
	{
		Debug.Log ("MyFBConsole: post from " + sharedFromString);
		Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString (gameUrl) + "&quote=" + Uri.EscapeDataString (title + "\n" + description));
		sharedFromString = string.Empty;
	}

	public void Invite (string message)
	{
		postOnWall ("Epic Cricket - Big League Game", message ?? "Come and play cricket with me!");
	}
}
