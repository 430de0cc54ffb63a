using UnityEngine;

//Makes a UI element (a button the FTUE points at) grow and shrink until it is reset
public class BounceEffectUI : MonoBehaviour
{
	public bool isBouncing;
	public float amount = 0.1f;
	public float speed = 4f;
	private Vector3 originalScale;
	private float time;

	void Awake ()
	{
		originalScale = transform.localScale;
	}

	void Update ()
	{
		if (!isBouncing)
			return;
		time += Time.unscaledDeltaTime;
		transform.localScale = originalScale * (1 + amount * Mathf.Sin (time * speed));
	}

	public void startBounce ()
	{
		time = 0;
		isBouncing = true;
	}

	public void resetToOriginal ()
	{
		isBouncing = false;
		transform.localScale = originalScale;
	}
}
