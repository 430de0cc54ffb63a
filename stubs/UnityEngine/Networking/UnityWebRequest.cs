// Part of the Unity engine stand-in: UnityWebRequest and its handlers, handing on to real HTTP (see StandInHosts).
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		public string url, method;
		public UploadHandler uploadHandler;
		public DownloadHandler downloadHandler = new DownloadHandlerBuffer();
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		StandInHosts.Result result;

		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

		public static UnityWebRequest Post(string url, WWWForm form) =>
			new UnityWebRequest(url, "POST") { uploadHandler = new UploadHandlerRaw(form.data) { contentType = "application/x-www-form-urlencoded" } };

		public void SetRequestHeader(string name, string value) => headers[name] = value;

		public AsyncOperation Send()
		{
			result = StandInHosts.Send(method, url, uploadHandler?.data, uploadHandler?.contentType, headers, r => downloadHandler.data = r.bytes ?? new byte[0]);
			return new UnityWebRequestAsyncOperation(this);
		}

		public bool isDone => result != null && result.done;
		public bool isError => isDone && error != null && responseCode == 0;
		public string error => isDone ? result.error : null;
		public long responseCode => isDone ? result.code : 0;
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		readonly UnityWebRequest request;
		internal UnityWebRequestAsyncOperation(UnityWebRequest r) { request = r; }
		public override bool isDone => request.isDone;
	}

	public class DownloadHandler
	{
		public byte[] data { get; internal set; }
		public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
	}
	public sealed class DownloadHandlerBuffer : DownloadHandler { }

	public class UploadHandler
	{
		public byte[] data { get; protected set; }
		public string contentType { get; set; }
	}
	public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }
}
