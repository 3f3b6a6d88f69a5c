/*
 * After entering the hub, taps the home quest button and checks that the Quest page replaces the
 * home page.
 */
using Xunit;

public class HubTests
{
	[Fact]
	public void HomeQuestButtonOpensTheQuestPage()
	{
		using var run = new GameRun();
		var screen = run.EnterHub();
		Assert.True(screen.Contains("buttonQuest"), screen);

		screen = run.Do("tap buttonQuest", "wait 2");
		Assert.DoesNotContain("buttonQuest", screen);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<Quest>());
	}
}
