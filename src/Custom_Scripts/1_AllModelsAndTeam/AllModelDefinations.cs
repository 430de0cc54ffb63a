using System.Collections.Generic;
using UnityEngine;


public class AllModelDefinations : MonoBehaviour
{

	public static AllModelDefinations amd;	//acessing all model definations from here 
	public List<ModelDefination> cachedModelDefinations = new List<ModelDefination>(40);	//with allocation size 40
	public ModelDefination deRefrencedDefination;


	#region Awake()
	public void Awake ()
	{
		// A duplicate removes itself and its game object; the first one persists across scenes.
		if (amd != null) {
			if (amd != this) {
				Destroy (this);		
				DestroyImmediate (gameObject);
			}
		} else {
			DontDestroyOnLoad (this);
			amd = this;
			transform.hierarchyCapacity = 2000;	//Adding 2k space for dynamically loaded team models as Awake() of model definations is sometimes called directly
		}
	}
	#endregion

	//temp/test private values
	WWW www;

	#region loadModelDefination()
	ModelDefination loadModelDefination (string modelName)
	{
		Debug.Log ("Instantiating :: " + modelName);
		Debug.Log ("loadting this model PlayerDefinations/" + modelName);
		GameObject g = Resources.Load<GameObject> ("PlayerDefinations/" + modelName);
		if (g == null)
			Debug.Log ("object null");


		ModelDefination newModel = Instantiate (g, transform, false).GetComponent<ModelDefination> ();	//Instantiated from primary thread due to unity restrictions
		cachedModelDefinations.Add (newModel);
		return newModel;
	}
	#endregion

	#region getModelDefination()
	public ModelDefination getModelDefination (string modelName)
	{
		foreach (ModelDefination cachedModelDefination in cachedModelDefinations) {
			// Instantiated copies carry Unity's seven-character "(Clone)" suffix, which is cut off
			// before a case-insensitive compare; a name shorter than seven characters would throw.
			if (cachedModelDefination.name.Substring (0, cachedModelDefination.name.Length - 7).ToUpper ().Equals (modelName.ToUpper ())) {
				return cachedModelDefination;
			}
		}

		// A miss loads from Resources and caches the instance, so later calls reuse it.
		return loadModelDefination (modelName);
	}
	#endregion


	#region deRefrenceAllDefinations()
	public void deRefrenceAllDefinations ()
	{
		foreach (ModelDefination md in cachedModelDefinations) {
		}
	}
	#endregion
}
