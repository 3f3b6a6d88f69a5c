using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using Newtonsoft.Json.Linq;
using Xunit;

public class NetTests
{
	static string UseFreePort()
	{
		var socket = new TcpListener(IPAddress.Loopback, 0);
		socket.Start();
		int port = ((IPEndPoint)socket.LocalEndpoint).Port;
		socket.Stop();
		string url = "http://127.0.0.1:" + port + "/";
		Environment.SetEnvironmentVariable("PRIVEFEN_SERVER_URL", url);
		return url;
	}

	// Sends a batch and runs the frame loop's delivery until every DoneRequest was called.
	static List<Message> Send(params RequestParam[] requests)
	{
		var done = new List<Message>();
		var list = requests.Select((r, i) => Message.BuildMessage(r, done.Add, i)).ToList();
		GiftService.SendBatchMessage(list);
		for (int i = 0; i < 500 && done.Count < list.Count; i++)
		{
			System.Threading.Thread.Sleep(10);
			GiftService.CallDoneRequests();
		}
		return done;
	}

	[Fact]
	public void BatchRoundTripFillsTypedResponsesAndRpcErrors()
	{
		var listener = new HttpListener();
		listener.Prefixes.Add(UseFreePort());
		listener.Start();
		JArray sent = null;
		listener.GetContextAsync().ContinueWith(t =>
		{
			sent = JArray.Parse(new StreamReader(t.Result.Request.InputStream).ReadToEnd());
			var replies = sent.Select(r => (int)r["params"]["id"] == 2
				? new JObject { ["jsonrpc"] = "2.0", ["id"] = r["id"], ["error"] = new JObject { ["code"] = -32503, ["message"] = "maintenance" } }
				: new JObject { ["jsonrpc"] = "2.0", ["id"] = r["id"], ["result"] = new JObject { ["token"] = "t" + r["params"]["code"], ["systemdate"] = 5 } });
			byte[] body = Encoding.UTF8.GetBytes(new JArray(replies).ToString());
			t.Result.Response.OutputStream.Write(body, 0, body.Length);
			t.Result.Response.Close();
		});

		var done = Send(new DorrotoGiftUserSignInRequest { id = 1, code = "abc" }, new DorrotoGiftUserSignInRequest { id = 2 });
		listener.Stop();

		Assert.Equal("dorroto.gift.user.signIn", (string)sent[0]["method"]);
		Assert.Equal("{\"id\":2}", sent[1]["params"].ToString(Newtonsoft.Json.Formatting.None));
		Assert.Equal(new[] { 0, 1 }, done.Select(m => m.Request.ID));
		var response = done[0].Response as DorrotoGiftUserSignInResponse;
		Assert.Equal("tabc", response.result.token);
		Assert.Equal(5, response.result.systemdate);
		Assert.False(done[0].IsRPCError);
		Assert.True(done[1].IsRPCError);
		Assert.Equal(-32503, done[1].ErrorResponse.error.code);
		Assert.Equal("maintenance", done[1].ErrorResponse.error.message);
	}

	[Fact]
	public void NoServerMeansNoNetwork()
	{
		UseFreePort();
		var done = Send(new DorrotoGiftUserSignInRequest { id = 1 });
		Assert.True(done.Single().IsNoNetWork);
		Assert.Null(done.Single().Response);
	}
}
