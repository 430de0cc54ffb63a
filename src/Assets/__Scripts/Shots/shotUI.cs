/*
 * Declares ShotUI, a MonoBehaviour whose Start method does nothing.
 */
using UnityEngine;

public class ShotUI: MonoBehaviour 
{
	void Start () 
	{
	}
}
