// Stands in for iTween: src only stops tweens (iTween.Stop), and a tween is an iTween component on its object.
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static void Stop(GameObject target)
	{
		foreach (var tween in target.GetComponents<iTween>()) Destroy(tween);
	}
}
