// Stand-in for the Unity engine's WWW: a real HTTP request with HttpClient (GET, or POST of the body with the
// given headers), or a file:// read. When GAME_SERVER_URL is set, an HTTP request goes to that address with the
// path and query kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<WWW> pending = new List<WWW>();

		// A reply takes a network round trip: it is not seen before this much real time has passed.
		const float Latency = 0.1f;

		readonly Task task;
		readonly float ready_time = Time.realtimeSinceStartup + Latency;
		byte[] response = new byte[0];
		string error_text;
		bool disposed;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			// An address that is no absolute URL is reported through error, as Unity does; a file:// URL is
			// read from the disk.
			Uri address;
			if (!Uri.TryCreate(url, UriKind.Absolute, out address))
			{
				error_text = "malformed URL: \"" + url + "\"";
				task = Task.CompletedTask;
				return;
			}
			if (address.IsFile)
			{
				task = Task.Run(() => ReadFile(address.LocalPath));
				return;
			}
			var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Target(address));
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (var h in headers)
				{
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && request.Content != null)
					{
						request.Content.Headers.Remove("Content-Type");
						request.Content.Headers.TryAddWithoutValidation("Content-Type", h.Value);
					}
					else
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			}
			task = Send(request);
			lock (pending)
				pending.Add(this);
		}

		static string Target(Uri address)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server))
				return address.OriginalString;
			return server.TrimEnd('/') + address.PathAndQuery;
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage r = await client.SendAsync(request).ConfigureAwait(false))
				{
					response = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!r.IsSuccessStatusCode)
						error_text = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error_text = e is TaskCanceledException ? "Request timeout" : e.Message;
			}
		}

		void ReadFile(string path)
		{
			try
			{
				response = File.ReadAllBytes(path);
			}
			catch (Exception e)
			{
				error_text = e.Message;
			}
		}

		// The frame loop waits for the requests in flight, so each one is done once its round trip has passed.
		internal static void WaitPending()
		{
			WWW[] list;
			lock (pending)
			{
				list = pending.ToArray();
				pending.Clear();
			}
			foreach (WWW w in list)
				w.task.Wait(TimeSpan.FromSeconds(15));
		}

		readonly string url;

		public bool isDone
		{
			get { return !disposed && task.IsCompleted && Time.realtimeSinceStartup >= ready_time; }
		}

		public string error
		{
			get { return isDone ? error_text : null; }
		}

		public byte[] bytes
		{
			get { return isDone ? response : new byte[0]; }
		}

		// Image decoding is not done here: the texture is a blank placeholder.
		public Texture2D texture
		{
			get { return new Texture2D { name = url }; }
		}

		public void Dispose()
		{
			disposed = true;
		}
	}
}
