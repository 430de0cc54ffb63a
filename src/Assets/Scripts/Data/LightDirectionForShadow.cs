/*
 * Keeps one persistent light object and publishes its transform and forward direction statically;
 * forward is read once in Awake, so later rotation isn't reflected.
 */
using UnityEngine;

public class LightDirectionForShadow : MonoBehaviour {

	public static LightDirectionForShadow instance;
	public static Transform myTransform;
	public static Vector3 forward;

	private void Awake () {

		if(instance != null){
			if(instance!=this){
				Destroy(this);
				DestroyImmediate(this.gameObject);
			}
			return;
		}

		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(this);
		instance = this;

		myTransform = transform;
		forward = myTransform.forward;

	}

}
