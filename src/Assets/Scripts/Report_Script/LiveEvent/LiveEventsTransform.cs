using UnityEngine;

//The places on the live events screen where the series cards go (each named after a team's short name, then spare ones)
public class LiveEventsTransform : MonoBehaviour
{
	public Transform[] allTransform;
}
