/*
 * Moves this object sideways by a given amount: previousElement moves it right and nextElement
 * moves it left.
 */
using UnityEngine;
using UnityEngine.UI;

public class RightLeftScroll : MonoBehaviour {

	public GameObject panPrefab;

	public ScrollRect scrollRect;

	public static RightLeftScroll instance;

	void Awake()
	{
		instance = this;
	}

	void Start () {

	}

	Vector3 temp;
	public void previousElement(float value)
	{
		Vector3 v = transform.localPosition;
		// A positive value increases local x, which shifts the content right.
		v.x += value;
		transform.localPosition = v;
	}

	public void nextElement(float value)
	{
		Vector3 v = transform.localPosition;
		v.x -= value;
		transform.localPosition = v;
	}
}
