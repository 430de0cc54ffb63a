using System.Collections;
using UnityEngine;

//While the game scene loads for the first time the delivery and shot code run on dummy values
//(the callers check isFirstTimeLoading); PreloadingMethods ends that once the first innings has started
public class FirstTimeLoadingMethods : MonoBehaviour
{
	public static FirstTimeLoadingMethods instance;
	public static bool isFirstTimeLoading = true;

	void Awake ()
	{
		instance = this;
	}

	public void PreloadingMethods ()
	{
		StartCoroutine (endPreloading ());
	}

	IEnumerator endPreloading ()
	{
		yield return null;
		isFirstTimeLoading = false;
	}
}
