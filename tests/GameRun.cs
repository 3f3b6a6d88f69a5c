using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

// The engine stand-in and the game's DataManager are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the host example does: the stand-in server in process, the Title scene, typed commands.</summary>
public sealed class GameRun : IDisposable
{
	public readonly PriveFen.Server.GameServer Server = new PriveFen.Server.GameServer();

	public GameRun(string dataFolder = null)
	{
		DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "privefen-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PRIVEFEN_DATA", DataFolder);
		Server.StatePath = Path.Combine(DataFolder, "server-store.json");
		Server.Start();
		Environment.SetEnvironmentVariable("PRIVEFEN_SERVER_URL", Server.Url);
		Player.Reset();
		Player.LoadFirstScene("Title");
		Player.Run(1f);
	}

	public string DataFolder { get; }

	/// <summary>Runs host commands (tap, call, set, wait ...) and returns what the screen shows.</summary>
	public string Do(params string[] lines)
	{
		foreach (var line in lines) Program.Execute(line);
		return Program.Screen();
	}

	/// <summary>A new user agrees to the terms, registers a name and closes the welcome: the Navigation home page.</summary>
	public string SignUp(string name = "Hanako") =>
		Do("call Title.OnTappedButtonStart", "tap positiveButton", "set userNameText " + name, "tap positiveButton", "wait 2", "tap positiveButton");

	/// <summary>Takes over a seeded account (its tutorial done) at the title with a code that account issued: the Navigation home page.</summary>
	public string TakeOver(int userId = 1)
	{
		var issued = Newtonsoft.Json.Linq.JObject.Parse(Server.Handle("{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"dorroto.gift.userMigration.getCode\",\"params\":{\"user_id\":" + userId + "}}"));
		var code = (string)Server.Store.User(userId)["code"];
		return Do("call Title.OnTappedButtonTakeover", "set userCodeText " + code, "set takeoverCodeText " + issued["result"]["code"], "tap positiveButton",
			"call ModalCommon.OnClickCloseButton", "wait 2");
	}

	public void Dispose()
	{
		Player.Quit();
		Server.Stop();
	}
}
