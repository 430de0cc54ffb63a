using UnityEngine;
using UnityEngine.UI;

//The inventory screen's coin balance, refreshed whenever the coins change
public class InventoryManagement : MonoBehaviour
{
	public static InventoryManagement instance;
	public Text coinsText;

	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		refreshCoinStatus ();
	}

	public void refreshCoinStatus ()
	{
		coinsText.text = PlayerPrefs.GetInt ("totalCoins").ToString ();
	}
}
