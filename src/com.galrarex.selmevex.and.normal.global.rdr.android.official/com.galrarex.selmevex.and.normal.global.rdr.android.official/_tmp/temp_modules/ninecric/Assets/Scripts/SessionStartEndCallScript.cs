using UnityEngine;

//Keeps, for the test match session events, whether the current innings summary has been shown
public class SessionStartEndCallScript : MonoBehaviour
{
	public static SessionStartEndCallScript instance;
	public bool isInningShown;

	void Awake ()
	{
		instance = this;
	}
}
