// Stand-in for Unity's WWW: a real HTTP GET of its URL, through the proxy that the standard
// http_proxy setting names. The engine waits for it where a coroutine yields it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
		private Task<byte[]> download;
		private string failure;

		public string url;

		public WWW(string url)
		{
			this.url = url;
			if (string.IsNullOrEmpty(url)) failure = "No URL specified";
			else download = Fetch(url);
		}

		public string error { get { Wait(); return failure; } }
		public byte[] bytes { get { Wait(); return download != null && failure == null ? download.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>The text as a URL's query value: reserved characters as %XX, spaces as +.</summary>
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		/// <summary>Keeps the downloaded image in the texture, named after its URL.</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
			tex.data = bytes;
			tex.name = url;
		}

		internal void Wait()
		{
			if (download == null || failure != null) return;
			try { download.Wait(); }
			catch (AggregateException e) { failure = e.InnerException.Message; }
		}

		private static Task<byte[]> Fetch(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY") ?? string.Empty;
			HttpClient client;
			lock (clients)
			{
				if (!clients.TryGetValue(proxy, out client))
				{
					HttpClientHandler handler = new HttpClientHandler { UseProxy = proxy != string.Empty };
					if (proxy != string.Empty) handler.Proxy = new WebProxy(proxy);
					client = clients[proxy] = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) };
				}
			}
			return Task.Run(async () =>
			{
				HttpResponseMessage response = await client.GetAsync(url);
				if (!response.IsSuccessStatusCode) throw new Exception((int)response.StatusCode + " " + response.ReasonPhrase);
				return await response.Content.ReadAsByteArrayAsync();
			});
		}
	}
}
