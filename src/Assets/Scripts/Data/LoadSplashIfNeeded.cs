/*
 * Loads scene 0 when AllPlayerData.apd has not been set yet.
 */
using UnityEngine;

public class LoadSplashIfNeeded : MonoBehaviour {

	void Awake () {

		if(AllPlayerData.apd == null)
		{
		Application.LoadLevel(0);
		}
	} 
}
