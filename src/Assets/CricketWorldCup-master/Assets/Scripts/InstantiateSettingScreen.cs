using UnityEngine;

//Puts the settings screen (Settings) into the menu the first time it is opened
public class InstantiateSettingScreen : MonoBehaviour
{
	public static InstantiateSettingScreen instance;
	public GameObject settingScreenPrefab;
	private bool instantiateOnlyOnce;

	void Awake ()
	{
		instance = this;
	}

	public void InstantiatePrefab ()
	{
		if (!instantiateOnlyOnce) {
			Instantiate (settingScreenPrefab, transform, false);
			instantiateOnlyOnce = true;
		}
	}
}
