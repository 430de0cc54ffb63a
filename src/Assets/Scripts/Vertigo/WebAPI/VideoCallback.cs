using System.Collections.Generic;
using UnityEngine;

//Mediation's video observer: hands the SDK's video events to NSDK; a finished video is paid by Adscalls on its next Update
public class VideoCallback : AndroidJavaProxy
{
	public VideoCallback () : base ("in.co.cc.nsdk.network.observers.VideoCallback")
	{
		Debug.Log ("VideoCallback constructor");
	}

	public void onVideoFinished (Dictionary<string,string> dic)
	{
		NSDK.instance.onVideoFinished (dic);
		Adscalls.instance.OnAdFinished_OnSomeOtherThread ();
	}

	public void onVideoClosed (Dictionary<string,string> dic)
	{
		NSDK.instance.onVideoClosed (dic);
	}

	public void onVideoErrorReceived (Dictionary<string,string> dic)
	{
		NSDK.instance.onVideoErrorReceived (dic);
	}
}
