using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using PriveFen.Server;
using UnityEngine.StandIn;
using Xunit;

[Collection("Engine")]
public class NetTests
{
	// Sends one batch; the replies reach their DoneRequest on the next frame, in id order.
	static List<Message> Send(params RequestParam[] requests)
	{
		var done = new List<Message>();
		// Each request's index becomes its ID, so the second sign-in in the batch has ID 1.
		var list = requests.Select((r, i) => Message.BuildMessage(r, done.Add, i)).ToList();
		GiftService.SendBatchMessage(list);
		Assert.Empty(done);
		Player.Step();
		Assert.Equal(list.Count, done.Count);
		return done;
	}

	[Fact]
	public void BatchRoundTripFillsTypedResponsesAndRpcErrors()
	{
		Player.Reset();
		var server = new GameServer();
		server.Start();
		Environment.SetEnvironmentVariable("PRIVEFEN_SERVER_URL", server.Url);

		var signUp = Send(new DorrotoGiftUserSignUpRequest { name = "net" }).Single().Response as DorrotoGiftUserSignUpResponse;
		var done = Send(
			new DorrotoGiftUserSignInRequest { id = signUp.result.id, code = signUp.result.code },
			new DorrotoGiftUserSignInRequest { id = signUp.result.id, code = "wrong" });
		server.Stop();

		Assert.Equal(new[] { 0, 1 }, done.Select(m => m.Request.ID));
		Assert.False(done[0].IsRPCError);
		Assert.False(string.IsNullOrEmpty((done[0].Response as DorrotoGiftUserSignInResponse).result.token));
		Assert.True(done[1].IsRPCError);
		Assert.Null(done[1].Response);
		Assert.Equal(-32404, done[1].ErrorResponse.error.code);
		Assert.Equal("user not found", done[1].ErrorResponse.error.message);
	}

	[Fact]
	public void NoServerMeansNoNetwork()
	{
		Player.Reset();
		var server = new GameServer();
		server.Start();
		// Starting and then stopping the server leaves a URL with nothing listening at it.
		server.Stop();
		Environment.SetEnvironmentVariable("PRIVEFEN_SERVER_URL", server.Url);

		var m = Send(new DorrotoGiftUserSignInRequest { id = 1 }).Single();
		Assert.True(m.IsNoNetWork);
		Assert.Null(m.Response);
	}
}
