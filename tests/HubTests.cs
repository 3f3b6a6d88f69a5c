using Xunit;

public class HubTests
{
	[Fact]
	public void HomeQuestButtonOpensTheQuestPage()
	{
		using var run = new GameRun();
		// the hub's first page comes from BattleType, as when it is entered from a battle's result (sign-in does not set it yet)
		DataManager.BattleType = Constants.BattleNum.HOME;
		var screen = run.TakeOver();
		if (screen.Contains("modal ModalLoginBonus")) screen = run.Do("tap positiveButton");	// the day's first entry shows the bonus,
		if (screen.Contains("modal ModalInformationList")) screen = run.Do("tap negativeButton");	// then the notices
		Assert.True(screen.Contains("buttonQuest"), screen);

		screen = run.Do("tap buttonQuest", "wait 2");
		Assert.DoesNotContain("buttonQuest", screen);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<Quest>());
		DataManager.BattleType = Constants.BattleNum.NONE;	// DataManager is static: later runs start afresh
		DataManager.login_bonus_datetime = 0;
	}
}
