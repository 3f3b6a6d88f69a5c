using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class SharedTests
{
	[Fact]
	public void ModalShowsItsTextsAndClosesWithItsDelegate()
	{
		Player.Reset();
		int called = 0;
		var modal = ModalCommon.ShowConfirmQuestGiveup(new ModalCommonOptions { positiveButtonDelegate = () => called++ });
		Player.Run(1f);
		var texts = modal.GetComponentsInChildren<Text>(true);
		Assert.Contains(texts, t => t.name == "titleText" && t.text == "ギブアップ");
		modal.GetComponentsInChildren<Button>(true).First(b => b.name == "positiveButton").onClick.Invoke();
		Assert.True(Player.RunUntil(() => modal == null, 1f));
		Assert.Equal(1, called);
	}
}
