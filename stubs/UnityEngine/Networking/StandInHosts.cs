// Part of the Unity engine stand-in: where web requests go (every host is replaced by BaseUrl) and the HTTP call itself.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public static class StandInHosts
	{
		public static string BaseUrl = Environment.GetEnvironmentVariable("GAME_HOSTS_BASE") ?? "http://127.0.0.1:9";
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseProxy = false }) { Timeout = TimeSpan.FromSeconds(5) };

		public static string Map(string url)
		{
			var u = new Uri(url);
			return BaseUrl.TrimEnd('/') + u.PathAndQuery;
		}

		internal sealed class Result { public volatile bool done; public byte[] bytes; public string error; public long code; }

		internal static Result Send(string method, string url, byte[] body, string contentType, Dictionary<string, string> headers, Action<Result> onDone = null)
		{
			var r = new Result();
			Task.Run(async () =>
			{
				try
				{
					var msg = new HttpRequestMessage(new HttpMethod(method), Map(url));
					if (body != null)
					{
						msg.Content = new ByteArrayContent(body);
						if (contentType != null) msg.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
					}
					foreach (var h in headers)
						if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value) && msg.Content != null)
						{ msg.Content.Headers.Remove(h.Key); msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
					using var resp = await client.SendAsync(msg);
					r.code = (long)resp.StatusCode;
					r.bytes = await resp.Content.ReadAsByteArrayAsync();
					if (!resp.IsSuccessStatusCode) r.error = r.code + " " + resp.ReasonPhrase;
				}
				catch (TaskCanceledException) { r.error = "Request timeout"; }
				catch (Exception e) { r.error = "Cannot connect to destination host: " + (e.InnerException ?? e).Message; }
				onDone?.Invoke(r);
				r.done = true;
			});
			return r;
		}
	}
}
