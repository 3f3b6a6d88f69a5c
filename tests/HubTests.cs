using System;
using System.IO;
using System.Linq;
using PriveFen.Server;
using UnityEngine.StandIn;
using Xunit;
using static UnityEngine.Object;

[Collection("Engine")]
public class HubTests
{
	// Runs frames until the condition holds (the server's replies come in real time).
	static bool RunUntil(Func<bool> condition) => Player.RunUntil(() => { System.Threading.Thread.Sleep(2); return condition(); }, 60f);

	[Fact]
	public void HomeQuestButtonOpensTheQuestPage()
	{
		Environment.SetEnvironmentVariable("PRIVEFEN_DATA", Path.Combine(Path.GetTempPath(), "privefen-hub-" + Guid.NewGuid()));
		Player.Reset();
		using var server = new GameServer();
		server.Start();
		Environment.SetEnvironmentVariable("PRIVEFEN_SERVER_URL", server.Url);

		// a signed-up user past the tutorial, who has seen today's login bonus, back from a battle
		Player.LoadFirstScene("Title");
		Player.Step();
		var title = FindObjectOfType<Title>();
		DataManager.user_name = "hub";
		DataManager.UserSignUpResponse = null;
		new Procedures(title).DorrotoGiftUserSignUpRequest(m => { });
		Assert.True(RunUntil(() => DataManager.UserSignUpResponse != null));
		DataManager.IsTutorial = false;
		DataManager.BattleType = Constants.BattleNum.HOME;
		DataManager.login_bonus_datetime = DateTimeOffset.UtcNow.AddHours(-Constants.DATE_LOGIN_BONUS_HOUR).ToUnixTimeSeconds();
		title.OnTappedButtonStart();
		Assert.True(RunUntil(() => FindObjectOfType<Home>() != null));
		Player.Run(1f);	// the page slides in; the buttons answer after that

		FindObjectOfType<Home>().OnTappedHomeButton(Home.HomeButtonNum.QUEST);
		Assert.True(RunUntil(() => FindObjectOfType<Quest>() != null && FindObjectOfType<Home>() == null));
		Assert.DoesNotContain(Player.Errors, e => e.StackTrace.Contains("at Home.") || e.StackTrace.Contains("at Navigation."));
	}
}
