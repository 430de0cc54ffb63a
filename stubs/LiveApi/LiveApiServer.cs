// Stands in for the game's live API (http://liveapi.nordaro.example/1.0/...: live series and matches, server time):
// a plain HTTP server on loopback that answers each path with the JSON that a run or test hands it, else 404.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace LiveApi
{
	public sealed class LiveApiServer : IDisposable
	{
		public readonly ConcurrentDictionary<string, string> Json = new ConcurrentDictionary<string, string>();
		public string BaseUrl { get; }
		readonly HttpListener listener = new HttpListener();

		public LiveApiServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			listener.Prefixes.Add(BaseUrl);
			listener.Start();
			listener.BeginGetContext(Serve, null);
		}

		void Serve(IAsyncResult ar)
		{
			HttpListenerContext c;
			try { c = listener.EndGetContext(ar); listener.BeginGetContext(Serve, null); }
			catch (Exception) { return; }
			bool found = Json.TryGetValue(c.Request.Url.AbsolutePath, out var body);
			var bytes = Encoding.UTF8.GetBytes(found ? body : "");
			c.Response.StatusCode = found ? 200 : 404;
			c.Response.ContentType = "application/json";
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
			c.Response.Close();
		}

		public void Dispose() => listener.Close();
	}
}
