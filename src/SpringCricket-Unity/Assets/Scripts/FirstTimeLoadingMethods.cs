using UnityEngine;

//Until the first innings of the session starts, the delivery and shot code answer dummy values (the callers check
//isFirstTimeLoading) while the game scene loads; PreloadingMethods, called when it starts, ends that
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
		isFirstTimeLoading = false;
	}
}
