using System.Collections.Generic;
using UnityEngine;

//Mediation's interstitial observer: hands the SDK's interstitial events to NSDK
public class InterstitialCallback : AndroidJavaProxy
{
	public InterstitialCallback () : base ("in.co.cc.nsdk.network.observers.InterstitialCallback")
	{
		Debug.Log ("InterstitialCallback constructor");
	}

	public void onAdClosed (Dictionary<string,string> dic)
	{
		NSDK.instance.onAdClosed (dic);
	}

	public void onAdErrorReceived (Dictionary<string,string> dic)
	{
		NSDK.instance.onAdErrorReceived (dic);
	}
}
