// Part of the Unity engine stand-in: WWW and WWWForm, handing on to real HTTP (see Networking/StandInHosts).
using System.Collections.Generic;
using System.Linq;
using System.Net;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, System.IDisposable
	{
		readonly StandInHosts.Result result;
		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			headers ??= new Dictionary<string, string>();
			result = StandInHosts.Send(postData == null ? "GET" : "POST", url, postData, postData == null ? null : "application/x-www-form-urlencoded", headers);
		}
		public override bool keepWaiting => !isDone;
		public bool isDone => result.done;
		public string error => isDone ? result.error : null;
		public byte[] bytes => isDone ? result.bytes ?? new byte[0] : new byte[0];
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		public Texture2D texture => new Texture2D(8, 8);
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public byte[] data => System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))));
	}
}
