using System.Collections.Generic;
using Dorroto.PriveFenClient.PuzzleGame;
using Dorroto.PriveFenClient.Sdk.Model;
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

	[Fact]
	public void ThrottleFirstLetsOneClickThroughPerWindowOnTheFrameClock()
	{
		Player.Reset();
		// The menu's clicks go to Navigation; its scene set-up (Awake) fails here, and it is disabled so it never starts.
		new GameObject("CanvasNavigation").AddComponent<Navigation>().enabled = false;
		var menu = new GameObject("CanvasMenu");
		menu.SetActive(false);
		foreach (var name in new[] { "ButtonNews", "ButtonProfile", "ButtonOption", "ButtonTakeover", "ButtonHelp", "ButtonAgreement", "ButtonTitle", "ButtonPrivacyPolicy" })
			new GameObject(name, typeof(Button)).transform.SetParent(menu.transform);
		menu.AddComponent<Menu>();
		menu.SetActive(true);
		var agreement = menu.transform.Find("ButtonAgreement").GetComponent<Button>();
		agreement.onClick.Invoke();
		Player.Run(0.3f);
		agreement.onClick.Invoke();
		Player.Run(0.3f);
		agreement.onClick.Invoke();
		Player.Run(1f);
		// Constants.BUTTON_DISABLE_TIME is 500 ms: the second click falls in the first one's window.
		Assert.Equal(2, Object.FindObjectsOfType<ModalWebView>().Length);
	}

	[Fact]
	public void BillingAnswersAPurchaseCancelled()
	{
		Player.Reset();
		var shop = new GameObject("Shop").AddComponent<PriveFenClientBaseBehaviour>();
		var products = new List<Product_TableJson> { new Product_TableJson { iap_code = "crystal_1", account_type = "Android" } };
		bool? initError = null;
		int result = int.MinValue;
		var purchase = new PurchaseManager();
		purchase.InitPurchasingBuilder(shop, products, 0L, e => initError = e, r => result = r);
		Assert.True(Player.RunUntil(() => initError == false, 1f));
		purchase.Buy("crystal_1");
		Assert.True(Player.RunUntil(() => result != int.MinValue, 1f));
		// -1005: the user cancel code PurchaseManager passes on, for which the shop shows "purchase cancelled".
		Assert.Equal(-1005, result);
	}
}
