// Stands in for the game's player server (POST v1/player/ creates or loads a player, POST v1/player records an order): HTTP on 127.0.0.1, keeps players by uuid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns
{
	public static class GameServerStandIn
	{
		// The setting PlayerServer reads its address from.
		public const string UrlSetting = "PLAYER_SERVER_URL";

		private static readonly object sync = new object();
		private static readonly Dictionary<string, JObject> players = new Dictionary<string, JObject>();
		private static readonly List<JObject> orders = new List<JObject>();
		private static HttpListener listener;

		public static string Url { get; private set; }

		// Starts listening on 127.0.0.1 (a free port when 0), points the setting at it and returns its URL.
		public static string Start(int port = 0)
		{
			lock (sync)
			{
				if (listener != null)
				{
					return Url;
				}
				if (port == 0)
				{
					var probe = new TcpListener(IPAddress.Loopback, 0);
					probe.Start();
					port = ((IPEndPoint)probe.LocalEndpoint).Port;
					probe.Stop();
				}
				Url = "http://127.0.0.1:" + port + "/";
				listener = new HttpListener();
				listener.Prefixes.Add(Url);
				listener.Start();
				Environment.SetEnvironmentVariable(UrlSetting, Url);
				HttpListener running = listener;
				Task.Run(() => Serve(running));
				return Url;
			}
		}

		public static void Stop()
		{
			lock (sync)
			{
				if (listener != null)
				{
					listener.Close();
					listener = null;
				}
			}
		}

		// The stored player as JSON, or null.
		public static string Player(string uuid)
		{
			lock (sync)
			{
				return players.TryGetValue(uuid, out JObject player) ? player.ToString(Formatting.None) : null;
			}
		}

		// The recorded orders as JSON, oldest first.
		public static List<string> Orders()
		{
			lock (sync)
			{
				return orders.Select(o => o.ToString(Formatting.None)).ToList();
			}
		}

		private static async Task Serve(HttpListener running)
		{
			while (running.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await running.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					Reply(context.Response, 500, new JObject { { "error", e.Message } });
				}
			}
		}

		private static void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			if (path != "/v1/player/" && path != "/v1/player")
			{
				Reply(context.Response, 404, new JObject { { "error", "no such path: " + path } });
				return;
			}
			if (context.Request.HttpMethod != "POST")
			{
				Reply(context.Response, 405, new JObject { { "error", "POST only" } });
				return;
			}
			JObject body;
			try
			{
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					body = JObject.Parse(reader.ReadToEnd());
				}
			}
			catch (JsonException e)
			{
				Reply(context.Response, 400, new JObject { { "error", e.Message } });
				return;
			}
			string uuid = (string)body["uuid"] ?? string.Empty;
			lock (sync)
			{
				if (!players.TryGetValue(uuid, out JObject player))
				{
					player = new JObject { { "uuid", uuid }, { "created", DateTime.UtcNow.ToString("o") }, { "orders", new JArray() } };
					players[uuid] = player;
				}
				if (path == "/v1/player/")
				{
					Reply(context.Response, 200, player);
					return;
				}
				JObject order = (JObject)body.DeepClone();
				order["order_id"] = orders.Count + 1;
				order["time"] = DateTime.UtcNow.ToString("o");
				orders.Add(order);
				((JArray)player["orders"]).Add(order.DeepClone());
				Reply(context.Response, 200, order);
			}
		}

		private static void Reply(HttpListenerResponse response, int status, JObject body)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
			response.StatusCode = status;
			response.ContentType = "application/json";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}
	}
}
