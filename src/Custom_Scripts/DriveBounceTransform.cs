/*
 * Publishes the latest awakened instance through a static field; each later Awake overwrites it.
 */
using UnityEngine;

public class DriveBounceTransform : MonoBehaviour
{

	public static DriveBounceTransform instance;

	void Awake ()
	{
		instance = this;
	}
}
