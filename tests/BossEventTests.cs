using System.Linq;
using Xunit;

public class BossEventTests
{
	[Fact]
	public void HomeMultiButtonOpensTheEventPage()
	{
		using var run = new GameRun();
		run.EnterHub();
		var screen = run.Do("tap buttonMulti", "wait 2");
		Assert.Contains("contributionValueText: <color=#FFE650>1800</color>", screen);
		Assert.Contains("rankingValueText: <color=#FF78B4>2位/2人</color>", screen);
		Assert.Contains("remainDaysText: ランキング集計まであと", screen);
		Assert.Contains("ButtonBattleGiftKeeper", screen);
	}

	[Fact]
	public void Explore()
	{
		using var run = new GameRun();
		var log = new System.Text.StringBuilder();
		run.EnterHub();
		foreach (var l in new[] { "tap buttonMulti", "wait 2", "show", "tap ButtonBattleGiftKeeper", "wait 1", "call ModalBattleBPConfirm.OnClickBP2Button", "wait 2" }) log.AppendLine(l + "\n" + run.Do(l));
		System.IO.File.WriteAllText("/tmp/j10-explore.txt", log.ToString());
	}
}
