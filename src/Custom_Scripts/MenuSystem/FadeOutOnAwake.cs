/*
 * Drives a fade image through one coroutine. Awake makes it opaque, so the automatic Start run
 * waits about a second, finds alpha already at 1, fades out at one alpha unit per second and
 * deactivates the object. Run instead starts at alpha 0.3, turns opaque in about 0.14 seconds,
 * holds for about a second, then fades out the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeOutOnAwake : MonoBehaviour {

	[HideInInspector]
	public Image fadeImage;
	private Color c;
	public static FadeOutOnAwake instance;
	bool fadeInOut;
	void Awake()
	{
		fadeImage = GetComponent<Image>();
		c = fadeImage.color;
		c.a = 1;
		fadeImage.color = c;
		instance = this;
	}
	public void Run()
	{
		// StartCoroutine needs an active GameObject, and the previous run ended by deactivating
		// it.
		gameObject.SetActive(true);
		c = fadeImage.color;
		c.a = 0.3f;
		fadeImage.color = c;
		fadeInOut = true;
		StartCoroutine(Start());
	}

	IEnumerator Start()
	{
		float t = 0.0f;
		if (!fadeInOut) {
			while (true) {
				t += Time.deltaTime;
				yield return null;
				if (t > 1)
					break;
			}
		}
		while (true) {
			
			c = fadeImage.color;
			c.a += Time.deltaTime * 5;
			fadeImage.color = c;
			if (c.a >= 1)
			{
				c.a = 1;
				fadeImage.color = c;
				break;
			}
			yield return null;
		}
		if (fadeInOut) {
			while (true) {
				t += Time.deltaTime;
				yield return null;
				if (t > 1)
					break;
			}
		}
		while(true)
		{

			c = fadeImage.color;
			c.a -= Time.deltaTime * 1;
			fadeImage.color = c;
			if (c.a < 0)
			{
				c.a = 0;
				fadeImage.color = c;
				break;
			}
			yield return null;
		}
		gameObject.SetActive(false);

	}



}
