// Stand-in for the game's server: JSON-RPC 2.0 over HTTP on 127.0.0.1 (single calls and batches), dispatched to the handlers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PriveFen.Server
{
	/// <summary>An error answered to the client as a JSON-RPC error object.</summary>
	public class RpcError : Exception
	{
		public readonly int Code;
		public RpcError(int code, string message) : base(message) { Code = code; }
	}

	/// <summary>
	/// The stand-in server. In a test: <c>using var server = new GameServer(); server.Start(); ... server.Url ...</c>;
	/// <see cref="Store"/> holds its data (lock it while reading during calls), <see cref="Handle"/> answers a body without HTTP.
	/// </summary>
	public class GameServer : IDisposable
	{
		public Store Store { get; }
		public string Url { get; private set; }
		public int Port { get; private set; }
		readonly Dictionary<string, Func<JObject, JToken>> handlers;
		HttpListener listener;
		Thread thread;

		/// <param name="dataDir">folder of the seed files; null = PRIVEFEN_SERVER_DATA, else Data/ beside the program</param>
		public GameServer(string dataDir = null)
		{
			dataDir ??= Environment.GetEnvironmentVariable("PRIVEFEN_SERVER_DATA");
			if (string.IsNullOrEmpty(dataDir)) dataDir = Path.Combine(AppContext.BaseDirectory, "Data");
			Store = new Store(dataDir);
			handlers = new Handlers(Store).Table;
		}

		/// <summary>Where the store is kept between runs (PRIVEFEN_SERVER_STATE; none = the store lives only as long as the server).</summary>
		public string StatePath { get; set; } = Environment.GetEnvironmentVariable("PRIVEFEN_SERVER_STATE");

		public IEnumerable<string> Procedures => handlers.Keys;

		public void Start(int port = 0)
		{
			if (File.Exists(StatePath))
				foreach (var p in ((JObject)Store.Parse(File.ReadAllText(StatePath))).Properties()) Store.Db[p.Name] = p.Value;
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			Url = "http://127.0.0.1:" + port + "/";
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		public void Stop()
		{
			try { listener?.Stop(); listener?.Close(); } catch (ObjectDisposedException) { }
			listener = null;
		}

		public void Dispose() => Stop();

		void Loop()
		{
			var l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); } catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			string body;
			using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
			string answer = Handle(body);
			var bytes = Encoding.UTF8.GetBytes(answer ?? "");
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.StatusCode = answer == null ? 204 : 200;
			ctx.Response.ContentLength64 = bytes.Length;
			try { ctx.Response.OutputStream.Write(bytes, 0, bytes.Length); ctx.Response.Close(); } catch (Exception) { }
		}

		/// <summary>Answers one HTTP body: a call or a batch array (null when nothing is to be answered).</summary>
		public string Handle(string body)
		{
			JToken req;
			try { req = Store.Parse(body); }
			catch (JsonException) { return Error(null, -32700, "Parse error").ToString(Formatting.None); }
			if (req is JArray batch)
			{
				if (batch.Count == 0) return Error(null, -32600, "Invalid Request").ToString(Formatting.None);
				var answers = new JArray(batch.Select(Call).Where(a => a != null));
				Keep();
				return answers.Count == 0 ? null : answers.ToString(Formatting.None);
			}
			var answer = Call(req)?.ToString(Formatting.None);
			Keep();
			return answer;
		}

		void Keep()
		{
			if (string.IsNullOrEmpty(StatePath)) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(StatePath)));
			lock (Store) File.WriteAllText(StatePath, Store.Db.ToString(Formatting.None));
		}

		JObject Call(JToken t)
		{
			if (t is not JObject req || req["method"]?.Type != JTokenType.String) return Error(t is JObject o ? o["id"] : null, -32600, "Invalid Request");
			var id = req["id"];
			string method = (string)req["method"];
			var ps = req["params"] as JObject ?? new JObject();
			JObject answer;
			if (!handlers.TryGetValue(method, out var h)) answer = Error(id, -32601, "Method not found: " + method);
			else if ((bool?)Store.Db["settings"]?["maintenance"] == true) answer = Error(id, -32503, "Under maintenance");
			else if ((bool?)Store.Db["settings"]?["force_update"] == true) answer = Error(id, -32426, "Update the app");
			else
			{
				try
				{
					JToken result;
					lock (Store) result = h(ps);
					answer = new JObject { ["jsonrpc"] = "2.0", ["id"] = id, ["result"] = Store.Clean(result ?? new JArray()) };
				}
				catch (RpcError e) { answer = Error(id, e.Code, e.Message); }
				catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException) { answer = Error(id, -32602, "Invalid params: " + e.Message); }
				catch (Exception e) { answer = Error(id, -32603, "Internal error: " + e.GetType().Name + ": " + e.Message); Console.Error.WriteLine(method + ": " + e); }
			}
			return id == null && req.ContainsKey("id") == false ? null : answer;
		}

		static JObject Error(JToken id, int code, string message) =>
			new JObject { ["jsonrpc"] = "2.0", ["id"] = id?.DeepClone() ?? JValue.CreateNull(), ["error"] = new JObject { ["code"] = code, ["message"] = message } };
	}
}
