using System;
using System.Collections.Generic;
using UnityEngine;

//The server's clock in epoch milliseconds (set from the Nakama client, the device clock until then), kept
//running between updates; once a second it calls the countdowns that registered for it
public class ServerTime : MonoBehaviour
{
	public static ServerTime instance;
	public long serverTimeEpoc;

	private List<Action> updates = new List<Action> ();
	private float sinceLastUpdate;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
			serverTimeEpoc = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ();
		} else if (instance != this) {
			Destroy (this);
		}
	}

	void Update ()
	{
		sinceLastUpdate += Time.unscaledDeltaTime;
		if (sinceLastUpdate < 1f)
			return;
		long elapsed = (long)(sinceLastUpdate * 1000);
		serverTimeEpoc += elapsed;
		sinceLastUpdate -= elapsed / 1000f;
		foreach (Action update in updates.ToArray ())
			update ();
	}

	public void registerForUpdate (Action update)
	{
		if (!updates.Contains (update))
			updates.Add (update);
	}

	public void deRegisterForUpdate (Action update)
	{
		updates.Remove (update);
	}
}
