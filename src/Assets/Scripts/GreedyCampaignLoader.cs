using UnityEngine;
using GreedyGame.Runtime;

//Asks the GreedyGame campaign for the stadium banner's branded texture and tells the stadium whether it has one
public class GreedyCampaignLoader : MonoBehaviour
{
	public static GreedyCampaignLoader instance;
	public string stadiumUnitId = "YOUR_GREEDYGAME_UNIT_ID";
	public bool isGreedyTexturesAvailable;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		GreedyGameAgent.Instance.getNativeUnitTexture (stadiumUnitId, (unitId, texture) => isGreedyTexturesAvailable = texture != null);
	}
}
