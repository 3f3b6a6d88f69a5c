using System.Collections;
using Dorroto.PriveFenClient.PuzzleGame;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[Collection("Engine")]
public class EngineTests
{
	class Waiter : MonoBehaviour
	{
		public int step;
		IEnumerator Start()
		{
			step = 1;
			yield return null;
			step = 2;
			yield return new WaitForSeconds(1f);
			step = 3;
		}
	}

	[Fact]
	public void FrameLoopRunsACoroutineToTheEnd()
	{
		Player.Reset();
		var w = new GameObject("w").AddComponent<Waiter>();
		Player.Step();
		Assert.Equal(1, w.step);
		Player.Step();
		Assert.Equal(2, w.step);
		Assert.True(Player.RunUntil(() => w.step == 3, 1.1f));
	}

	[Fact]
	public void DestroyedObjectEqualsNullAfterTheFrame()
	{
		Player.Reset();
		var g = new GameObject("g");
		var child = new GameObject("c");
		child.transform.SetParent(g.transform);
		Object.Destroy(g);
		Assert.False(g == null);
		Player.Step();
		Assert.True(g == null && child == null && !g);
	}

	[Fact]
	public void ScenePlaceholderHasItsSerializedFieldsFilled()
	{
		Player.Reset();
		Player.SetPlaceholder("scene:Alert", "BossAlertFrame");
		Player.LoadFirstScene("Alert");
		var frame = Object.FindObjectOfType<BossAlertFrame>();
		var alert = (RectTransform)frame.transform.Find("objGroupAlert1");
		Player.Run(1f);
		Assert.Equal(-30f, alert.anchoredPosition3D.x);
		frame.StopLoop();
		Assert.True(Player.RunUntil(() => !frame.gameObject.activeSelf, 40f));
		Assert.Empty(Player.Errors);
	}
}
