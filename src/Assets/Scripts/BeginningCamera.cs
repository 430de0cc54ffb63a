/*
 * Holds a static handle to this component so other code can show or hide its GameObject.
 */
using UnityEngine;

public class BeginningCamera : MonoBehaviour
{
	public static BeginningCamera instance = null;

	public void Awake()
	{
		// Each Awake overwrites instance, so the most recently awakened object wins.
		instance = this;
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
	}
}
