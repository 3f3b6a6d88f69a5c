using Dorroto.PriveFenClient.PuzzleGame;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class PluginTests
{
	[Fact]
	public void ITweenOnCompleteReachesItsTargetThroughTheFrameLoop()
	{
		Player.Reset();
		var go = new GameObject("FloorText");
		var text = go.AddComponent<Text>();
		go.AddComponent<FloorText>();
		Player.Step();
		var start = go.transform.position;
		go.GetComponent<FloorText>().ShowFloorText(1, 3);
		Player.Run(1.2f);
		Assert.Equal(1f, text.color.a);
		Assert.NotEqual(start, go.transform.position);
		// OnCompleteFadeIn waits 1 s and slides out; OnCompleteFadeOut puts the text back at its start.
		Player.Run(2.5f);
		Assert.Equal(0f, text.color.a);
		Assert.Equal(start, go.transform.position);
		Assert.Null(go.GetComponent<StansAssets.Animation.iTween>());
		Assert.Empty(Player.Errors);
	}
}
