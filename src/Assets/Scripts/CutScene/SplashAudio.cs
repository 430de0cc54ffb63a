/*
 * Keeps a single instance, holding the bump and crowd clips, alive across scene loads; any later
 * copy destroys itself and its GameObject.
 */
using UnityEngine;

public class SplashAudio : MonoBehaviour
{
	public static SplashAudio sa;
	public AudioClip bumpSound;
	public AudioClip crowdSound;
	
	void Awake ()
	{
		if (sa != null) {
			if (sa != this) {
				Destroy (this);
				DestroyImmediate (gameObject);
			} else {
				
			}
		} else {
			DontDestroyOnLoad (this);
			sa = this;
		}
		
	}
}
