// Stand-in for the game's server (the billing/account API the Packet* classes post to under
// "/api/..."): an HttpListener on 127.0.0.1 that answers each endpoint in the reply shape the
// client's readers expect and keeps accounts, tokens, saved data, pending purchases, coupons and
// mail in memory. Any path outside "/api/" answers
// 200 "ok" (the client's internet check).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class GameServer
{
	private class Account
	{
		public string client_id;
		public string client_secret;
		public string google_play_id;
		public Dictionary<long, string> data = new Dictionary<long, string>();
		public HashSet<string> used_coupons = new HashSet<string>();
		public List<object> mail = new List<object>();
		public Dictionary<string, string> pending_purchases = new Dictionary<string, string>(); // developer_payload -> product_id
	}

	private const long ErrorNone = 0;
	private const long ErrorInvalidToken = 1;
	private const long ErrorInvalidClient = 2;
	private const long ErrorAccountExists = 3;
	private const long ErrorAccountNotFound = 4;
	private const long ErrorPurchaseNotVerified = 7;
	private const long ErrorCouponUsed = 9;
	private const long ErrorCouponUnknown = 10;

	private static readonly object _lock = new object();
	private static HttpListener _listener;
	private static Thread _thread;
	private static string _base_url;

	private static List<Account> _accounts = new List<Account>();
	private static Dictionary<string, Account> _tokens = new Dictionary<string, Account>();
	private static Dictionary<string, List<KeyValuePair<string, int>>> _coupons = new Dictionary<string, List<KeyValuePair<string, int>>>();
	private static List<KeyValuePair<string, bool>> _switches = new List<KeyValuePair<string, bool>>();
	private static List<string> _requests = new List<string>();
	private static HashSet<string> _failing = new HashSet<string>();

	static GameServer()
	{
		Reset();
	}

	// ------------------------------------------------------------------ start / stop

	/// <summary>
	/// Starts listening on 127.0.0.1 (port 0 picks a free one) and returns the base URL,
	/// e.g. "http://127.0.0.1:50123/". A second call returns the running server's URL.
	/// </summary>
	public static string Start(int port = 0)
	{
		lock (_lock)
		{
			if (_listener != null)
				return _base_url;

			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}

			_base_url = string.Format("http://127.0.0.1:{0}/", port);
			_listener = new HttpListener();
			_listener.Prefixes.Add(_base_url);
			_listener.Start();

			_thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
			_thread.Start(_listener);

			Console.WriteLine("[GameServer] listening on " + _base_url);
			return _base_url;
		}
	}

	public static void Stop()
	{
		HttpListener listener;
		lock (_lock)
		{
			listener = _listener;
			_listener = null;
			_base_url = null;
		}
		if (listener != null)
			listener.Close();
	}

	// ------------------------------------------------------------------ knobs

	/// <summary>Version that checkupdate reports (default "1.0.0").</summary>
	public static string UpdatedVersion { get; set; }

	/// <summary>
	/// Sets a switch that checkinappswitch reports. The reply carries five switches; by default
	/// "player_half_sale" (off) and four unnamed ones (off).
	/// </summary>
	public static void SetSwitch(string name, bool is_enabled)
	{
		lock (_lock)
		{
			for (int i = 0; i < _switches.Count; i++)
			{
				if (_switches[i].Key == name)
				{
					_switches[i] = new KeyValuePair<string, bool>(name, is_enabled);
					return;
				}
			}
			for (int i = 0; i < _switches.Count; i++)
			{
				if (_switches[i].Key == string.Empty)
				{
					_switches[i] = new KeyValuePair<string, bool>(name, is_enabled);
					return;
				}
			}
			throw new InvalidOperationException("the reply has room for five switches only");
		}
	}

	/// <summary>
	/// Adds a coupon code (dashes and case don't matter) and the reward pairs promocode returns for
	/// it, e.g. ("@GOLD", 100). Each account can use a code once.
	/// </summary>
	public static void AddCoupon(string code, params (string key, int count)[] rewards)
	{
		List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
		foreach ((string key, int count) reward in rewards)
			list.Add(new KeyValuePair<string, int>(reward.key, reward.count));

		lock (_lock)
		{
			_coupons[NormalizeCoupon(code)] = list;
		}
	}

	/// <summary>
	/// Sends a mail (title and body) to every account there is; mailget hands it to the account once.
	/// </summary>
	public static void SendMail(string title, string body)
	{
		lock (_lock)
		{
			foreach (Account account in _accounts)
				account.mail.Add(new Dictionary<string, object> { { "message_title", title }, { "message_body", body } });
		}
	}

	/// <summary>
	/// Makes an endpoint answer 503, as when the server or the network is down (e.g. "issueaccesstoken");
	/// "" is the internet check (any path outside "/api/").
	/// </summary>
	public static void FailEndpoint(string endpoint)
	{
		lock (_lock)
		{
			_failing.Add(endpoint);
		}
	}

	/// <summary>Endpoint names received so far, in order (e.g. "checkupdate", "promocode").</summary>
	public static IReadOnlyList<string> Requests
	{
		get { lock (_lock) { return _requests.ToArray(); } }
	}

	/// <summary>Forgets every account, token, coupon, request and failing endpoint and sets the knobs back to defaults.</summary>
	public static void Reset()
	{
		lock (_lock)
		{
			_accounts.Clear();
			_tokens.Clear();
			_coupons.Clear();
			_requests.Clear();
			_failing.Clear();
			_switches.Clear();
			_switches.Add(new KeyValuePair<string, bool>("player_half_sale", false));
			for (int i = 1; i < 5; i++)
				_switches.Add(new KeyValuePair<string, bool>(string.Empty, false));
			UpdatedVersion = "1.0.0";
		}
	}

	// ------------------------------------------------------------------ serving

	private static void Serve(object state)
	{
		HttpListener listener = (HttpListener)state;
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;	// closed
			}

			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("[GameServer] error: " + e.Message);
				try
				{
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}

	private static void Handle(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		string failing = path.StartsWith("/api/", StringComparison.Ordinal) ? path.Substring("/api/".Length).Trim('/') : string.Empty;
		bool is_failing;
		lock (_lock)
		{
			is_failing = _failing.Contains(failing);
			if (is_failing && failing.Length > 0)
				_requests.Add(failing);
		}
		if (is_failing)
		{
			Console.WriteLine("[GameServer] " + path + " -> 503");
			Reply(context, 503, "unavailable");
			return;
		}
		if (!path.StartsWith("/api/", StringComparison.Ordinal))
		{
			Reply(context, 200, "ok");
			return;
		}

		string endpoint = path.Substring("/api/".Length).Trim('/');
		string body_text;
		using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
		{
			body_text = reader.ReadToEnd();
		}

		Dictionary<string, JsonElement> body = new Dictionary<string, JsonElement>();
		if (!string.IsNullOrWhiteSpace(body_text))
		{
			using (JsonDocument document = JsonDocument.Parse(body_text))
			{
				if (document.RootElement.ValueKind == JsonValueKind.Object)
				{
					foreach (JsonProperty property in document.RootElement.EnumerateObject())
						body[property.Name] = property.Value.Clone();
				}
			}
		}

		object reply;
		lock (_lock)
		{
			_requests.Add(endpoint);
			reply = Answer(endpoint, body);
		}

		if (reply == null)
		{
			Console.WriteLine("[GameServer] /api/" + endpoint + " -> 404");
			Reply(context, 404, "not found");
			return;
		}

		string reply_text = JsonSerializer.Serialize(reply);
		Console.WriteLine("[GameServer] /api/" + endpoint + " -> " + reply_text);
		Reply(context, 200, reply_text);
	}

	private static void Reply(HttpListenerContext context, int status, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		context.Response.StatusCode = status;
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	private static object Answer(string endpoint, Dictionary<string, JsonElement> body)
	{
		switch (endpoint)
		{
			case "checkupdate":
				return new Dictionary<string, object> {
					{ "error_code", ErrorNone },
					{ "updated_version", UpdatedVersion },
					{ "is_need_force_update", false },
				};

			case "checkinappswitch":
			{
				Dictionary<string, object> reply = new Dictionary<string, object> { { "error_code", ErrorNone } };
				for (int i = 0; i < _switches.Count; i++)
				{
					reply["switch_name_" + i] = _switches[i].Key;
					reply["is_enable_switch_name_" + i] = _switches[i].Value;
				}
				return reply;
			}

			case "newaccount":
			{
				string google_play_id = GetString(body, "google_play_id");
				if (FindByGooglePlayId(google_play_id) != null)
					return Error(ErrorAccountExists);

				Account account = new Account {
					client_id = Guid.NewGuid().ToString("N"),
					client_secret = Guid.NewGuid().ToString("N"),
					google_play_id = google_play_id,
				};
				_accounts.Add(account);
				return Credentials(account);
			}

			case "recoveryaccount":
			{
				Account account = FindByGooglePlayId(GetString(body, "google_play_id"));
				if (account == null)
					return Error(ErrorAccountNotFound);
				return Credentials(account);
			}

			case "issueaccesstoken":
			{
				Account account = FindByClient(GetString(body, "client_id"), GetString(body, "client_secret"));
				if (account == null)
					return Error(ErrorInvalidClient);

				foreach (KeyValuePair<string, Account> pair in new List<KeyValuePair<string, Account>>(_tokens))
				{
					if (pair.Value == account)
						_tokens.Remove(pair.Key);
				}
				string access_token = Guid.NewGuid().ToString("N");
				_tokens[access_token] = account;
				return new Dictionary<string, object> { { "error_code", ErrorNone }, { "access_token", access_token } };
			}

			case "convertexternal":
			{
				Account account = FindByClient(GetString(body, "client_id"), GetString(body, "client_secret"));
				if (account == null)
					return Error(ErrorInvalidClient);
				account.google_play_id = GetString(body, "external_identity");
				return Credentials(account);
			}

			case "dataget":
			{
				Account account = FindByToken(body);
				if (account == null)
					return new Dictionary<string, object> { { "error_code", ErrorInvalidToken }, { "base64_data", string.Empty } };

				string data;
				account.data.TryGetValue(GetLong(body, "key"), out data);
				return new Dictionary<string, object> { { "error_code", ErrorNone }, { "base64_data", data ?? string.Empty } };
			}

			case "dataset":
			{
				Account account = FindByToken(body);
				if (account == null)
					return Error(ErrorInvalidToken);
				account.data[GetLong(body, "key")] = GetString(body, "base64_data");
				return Error(ErrorNone);
			}

			case "mailget":
			{
				Account account = FindByToken(body);
				if (account == null)
					return Error(ErrorInvalidToken);

				List<object> mail = account.mail;
				account.mail = new List<object>();
				return mail;
			}

			case "buygoogleinapp":
			{
				Account account = FindByToken(body);
				if (account == null)
					return Error(ErrorInvalidToken);

				string developer_payload = Guid.NewGuid().ToString("N");
				account.pending_purchases[developer_payload] = GetString(body, "product_id");
				return new Dictionary<string, object> { { "error_code", ErrorNone }, { "developer_payload", developer_payload } };
			}

			case "verifygoogleinapp":
			{
				Account account = FindByToken(body);
				if (account == null)
					return Error(ErrorInvalidToken);

				// A purchase is good only with a payload this server issued to this account for
				// this product, and only once.
				string product_id = GetString(body, "product_id");
				string developer_payload = GetString(body, "developer_payload") ?? string.Empty;
				string pending_product_id;
				if (!account.pending_purchases.TryGetValue(developer_payload, out pending_product_id) || pending_product_id != product_id)
					return Error(ErrorPurchaseNotVerified);

				account.pending_purchases.Remove(developer_payload);
				return new Dictionary<string, object> { { "error_code", ErrorNone }, { "product_id", product_id } };
			}

			case "promocode":
			{
				Account account = FindByToken(body);
				if (account == null)
					return Error(ErrorInvalidToken);

				string code = NormalizeCoupon(GetString(body, "code") ?? string.Empty);
				List<KeyValuePair<string, int>> rewards;
				if (!_coupons.TryGetValue(code, out rewards))
					return Error(ErrorCouponUnknown);
				if (account.used_coupons.Contains(code))
					return Error(ErrorCouponUsed);

				account.used_coupons.Add(code);
				List<object> reward_list = new List<object>();
				foreach (KeyValuePair<string, int> reward in rewards)
					reward_list.Add(new Dictionary<string, object> { { "key", reward.Key }, { "count", reward.Value } });
				return new Dictionary<string, object> { { "error_code", ErrorNone }, { "reward_list", reward_list } };
			}
		}
		return null;
	}

	// ------------------------------------------------------------------ helpers

	private static Dictionary<string, object> Error(long error_code)
	{
		return new Dictionary<string, object> { { "error_code", error_code } };
	}

	private static Dictionary<string, object> Credentials(Account account)
	{
		return new Dictionary<string, object> {
			{ "error_code", ErrorNone },
			{ "client_id", account.client_id },
			{ "client_secret", account.client_secret },
		};
	}

	private static Account FindByGooglePlayId(string google_play_id)
	{
		if (string.IsNullOrEmpty(google_play_id))
			return null;
		return _accounts.Find(a => a.google_play_id == google_play_id);
	}

	private static Account FindByClient(string client_id, string client_secret)
	{
		return _accounts.Find(a => a.client_id == client_id && a.client_secret == client_secret);
	}

	private static Account FindByToken(Dictionary<string, JsonElement> body)
	{
		Account account;
		string access_token = GetString(body, "access_token");
		if (access_token != null && _tokens.TryGetValue(access_token, out account))
			return account;
		return null;
	}

	private static string NormalizeCoupon(string code)
	{
		return code.Replace("-", string.Empty).ToUpperInvariant();
	}

	private static string GetString(Dictionary<string, JsonElement> body, string key)
	{
		JsonElement element;
		if (body.TryGetValue(key, out element) && element.ValueKind == JsonValueKind.String)
			return element.GetString();
		return null;
	}

	private static long GetLong(Dictionary<string, JsonElement> body, string key)
	{
		JsonElement element;
		if (body.TryGetValue(key, out element) && element.ValueKind == JsonValueKind.Number)
			return element.GetInt64();
		return 0;
	}
}
