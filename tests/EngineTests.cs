using System.Collections;
using Dorroto.PriveFenClient.PuzzleGame;
using UnityEngine;
using UnityEngine.SceneManagement;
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
	public void BattleSceneComesFromTheTableWithItsFieldsFilled()
	{
		Player.Reset();
		Player.LoadFirstScene("Battle");
		var ctrl = Object.FindObjectOfType<BasePuzzleController>();
		Assert.Equal("Battle", SceneManager.GetActiveScene().name);
		Assert.NotNull(ctrl.gameUICamera);
		Assert.Same(ctrl.transform, ctrl.questHeader.transform.parent);
		Assert.Equal(6, Object.FindObjectsOfType<Character>().Length);
	}
}
