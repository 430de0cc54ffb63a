using System;
using System.Collections.Generic;
using UnityEngine;

//The server's clock in epoch milliseconds: the device clock until the Nakama session connects, then the client's
//ServerTime (set again when the multiplayer dashboard opens), kept running by the frames' time; once a second it
//calls the countdowns that registered for it
public class ServerTime : MonoBehaviour
{
	public static ServerTime instance;
	public long serverTimeEpoc;

	private List<Action> updates = new List<Action> ();
	private float sinceLastUpdate;
	private bool fromServer;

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
		if (!fromServer && NkSessionMgr.mgr != null && NkSessionMgr.mgr._session != null) {
			serverTimeEpoc = NkSessionMgr.mgr._client.ServerTime;
			fromServer = true;
		}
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
