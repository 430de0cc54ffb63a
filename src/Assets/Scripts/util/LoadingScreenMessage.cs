/*
 * Holds static loading-screen messages and a shared index into them; each component's Start sets
 * the index back to zero, and Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenMessage : MonoBehaviour 
{
	public static bool calledFromGamescene = false;
	public static int index;
	public static string[] loadingMsgs = {"Teams have arrived at the stadium...",
										"Ground staff is preparing the pitch...",
										"Players are having net session...",
										"The crowd has started entering the stadium...",
										"Captains are inspecting pitch condition...",
										"Teams are getting ready to play a match...",
										"Looks like it's going to be an Epic game..."
	};

	void Start()
	{
		index = 0;
	}

	void Update()
	{
	}
}
