using Xunit;

public class HubEntryTests
{
	[Fact]
	public void EnteringTheHubShowsLoginBonusNoticesThenTheStatusPanel()
	{
		using var run = new GameRun();
		var screen = run.TakeOver();
		Assert.Contains("modal ModalLoginBonus", screen);
		Assert.Contains("dayTitleText: <color=#FFE650>1日目</color>", screen);

		screen = run.Do("tap positiveButton");
		Assert.Contains("modal ModalInformationList", screen);
		Assert.Contains("titleText: Welcome to PriveFen!", screen);

		screen = run.Do("tap negativeButton");
		Assert.Contains("TextPlayerName: <color=#FFE650>Alice</color>", screen);
		Assert.Contains("vitalInfoText: 44/44", screen);
	}
}
