/*
 * Checks the popups a taken-over seeded account meets on entering the hub, in order: login bonus,
 * notice list, limited shop offer, then the home status panel.
 */
using Xunit;

public class HubEntryTests
{
	[Fact]
	public void EnteringTheHubShowsLoginBonusNoticesLimitedOfferThenTheStatusPanel()
	{
		using var run = new GameRun();
		// TakeOver, not EnterHub, because EnterHub would close the popups this test checks.
		var screen = run.TakeOver();
		Assert.True(screen.Contains("modal ModalLoginBonus"), screen);
		Assert.Contains("dayTitleText: <color=#FFE650>1日目</color>", screen);

		screen = run.Do("tap positiveButton");
		Assert.Contains("modal ModalInformationList", screen);
		Assert.Contains("titleText: Welcome to PriveFen!", screen);

		screen = run.Do("tap negativeButton");
		Assert.Contains("modal ModalLimitedShop", screen);

		screen = run.Do("tap negativeButton");
		Assert.Contains("TextPlayerName: <color=#FFE650>Alice</color>", screen);
		Assert.Contains("vitalInfoText: 44/44", screen);
	}
}
