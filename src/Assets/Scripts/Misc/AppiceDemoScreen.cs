using System.Collections.Generic;
using UnityEngine;
using semusi;
public class AppiceDemoScreen : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// startContext runs first so the alias, events and variable below follow the context
		// setup.
		appICE.startContext(); // fetch config from the appICE portal
		appICE.setAlias("unity_alias");//opptional
		appICE.tagEvent("SplashUI_Open"); // tag a simple event
		// Event data is string to string only, so numbers must be turned into text before being
		// added.
		Dictionary<string,string> eventData = new Dictionary<string,string>();
		eventData["Key1"] = "Value1";
		appICE.tagEvent("SplashUI_Data",eventData); // tag a complex event
		appICE.setCustomVariable("userage",23); // set custom variable
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
