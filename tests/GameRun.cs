using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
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
		FreshStatics();
		Player.Reset();
		Player.LoadFirstScene("Title");
		Player.Run(1f);
	}

	public string DataFolder { get; }

	// DataManager's statics as the process started with them (the tests share one process; a launch starts fresh).
	static readonly List<(FieldInfo field, object value)> launch = new List<(FieldInfo, object)>();

	[ModuleInitializer]
	internal static void KeepLaunchState()
	{
		foreach (var field in typeof(DataManager).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (!field.IsLiteral && !field.IsInitOnly) launch.Add((field, field.GetValue(null)));
	}

	/// <summary>DataManager as a fresh launch has it.</summary>
	public static void FreshStatics()
	{
		foreach (var (field, value) in launch)
			field.SetValue(null, value is Array a ? a.Clone() : value is IList l && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), l) : value);
	}

	/// <summary>Runs host commands (tap, call, set, wait ...) and returns what the screen shows.</summary>
	public string Do(params string[] lines)
	{
		foreach (var line in lines) Program.Execute(line);
		return Program.Screen();
	}

	/// <summary>Whether the screen shows the button and it takes taps (is not marked "(off)").</summary>
	public static bool Enabled(string screen, string button) =>
		System.Text.RegularExpressions.Regex.IsMatch(screen, "^buttons: (.*, )?" + button + @"(,|\r?$)", System.Text.RegularExpressions.RegexOptions.Multiline);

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

	/// <summary>TakeOver, then answers the entry popups: the login bonus, the notices, the limited shop's offer.</summary>
	public string EnterHub(int userId = 1)
	{
		var screen = TakeOver(userId);
		if (screen.Contains("modal ModalLoginBonus")) screen = Do("tap positiveButton");
		if (screen.Contains("modal ModalInformationList")) screen = Do("tap negativeButton");
		if (screen.Contains("modal ModalLimitedShop")) screen = Do("tap negativeButton");
		return screen;
	}

	/// <summary>A new user signs up and plays both tutorial battles and their results as the lessons ask: the hub.</summary>
	public string PlayTutorial(string name = "Hanako")
	{
		SignUp(name);
		PlayTutorialBattle();
		Do("wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 5",
			"tap positiveButton", "wait 2", "tap questButton", "wait 3", "tap positiveButton", "wait 2", "call SelectHelperTableViewController.OnPressCell 0", "wait 3", "tap ButtonStart");
		PlayTutorialBattle();
		return Do("wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3");
	}

	/// <summary>Plays a tutorial battle as its lessons ask: closes each lesson, taps the pieces it lights (the lessons' own
	/// board places), the fire enemy it points at and the second ally's skill, and clears red groups for the fire party.</summary>
	public string PlayTutorialBattle()
	{
		var screen = Do("wait 5");
		for (int step = 0; step < 40 && screen.Contains("--- scene Battle"); step++)
		{
			if (screen.Contains("modal ModalTutorial")) { screen = Do("tap positiveButton", "wait 2"); continue; }
			var ctrl = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.BasePuzzleController>();
			var taps = new List<UnityEngine.Component>();
			taps.AddRange(UnityEngine.Object.FindObjectsOfType<Dorroto.PriveFenClient.PuzzleGame.Enemy>().Where(e => e.EnemyStatusData.attr == Dorroto.PriveFenClient.PuzzleGame.Attribute.FIRE && !e.IsShowTargetMaker()));
			taps.AddRange(new[] { ctrl.pieceObjs[3, 2], ctrl.pieceObjs[2, 1], ctrl.pieceObjs[1, 3] }.Select(g => g.transform));
			taps.AddRange(ctrl.pieceObjs.Cast<UnityEngine.GameObject>().Where(g => g != null && g.GetComponent<Dorroto.PriveFenClient.PuzzleGame.Piece>().colorIndex == 0).Take(3).Select(g => g.transform));
			foreach (var c in taps) if (ctrl != null && c != null) Do("press " + Program.At(c), "release " + Program.At(c));
			if (ctrl != null) Player.Tap(ctrl.GetCharaList()[1].transform.Find("SkillTrigger").gameObject);
			screen = Do("wait 10");
		}
		return screen;
	}

	public void Dispose()
	{
		Player.Quit();
		Server.Stop();
	}
}
