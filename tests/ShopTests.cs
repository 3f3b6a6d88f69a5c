using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class ShopTests
{
	/// <summary>A signed-up player past the tutorial who has seen today's login bonus, started again: the home page.</summary>
	static GameRun Hub(Action<JObject> user = null)
	{
		string folder;
		using (var first = new GameRun())
		{
			folder = first.DataFolder;
			first.Do("call Title.OnTappedButtonStart", "tap positiveButton", "set userNameText Hanako", "tap positiveButton", "wait 2");
			DataManager.TutorialProgress = 100;
			DataManager.login_bonus_datetime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - Constants.DATE_LOGIN_BONUS_HOUR * 3600;
			DataManager.SavePlayerPrefs();
		}
		DataManager.IsWelcome = false;
		var run = new GameRun(folder);
		user?.Invoke((JObject)run.Server.Store.Rows("user").Last());
		Assert.Contains("--- scene Navigation", run.Do("call Title.OnTappedButtonStart", "wait 2"));
		return run;
	}

	static JObject Me(GameRun run) => (JObject)run.Server.Store.Rows("user").Last()["data"];
	static int Crystals(GameRun run) => (int)Me(run)["crystal_free"] + (int)Me(run)["crystal_purchased"];

	[Fact]
	public void GachaRateTableThenElevenDrawnThenTooFewCrystalsForAgainGoesToTheCrystalShop()
	{
		using var run = Hub();
		int pawns = run.Server.Store.Rows("user_pawn").Count();
		var screen = run.Do("tap ButtonGacha", "tap ButtonGachaRate");
		Assert.Contains("rateListText: ★5：5.0% / ★4：15.0% / ★3：80.0%", screen);
		Assert.Contains("TextName: Queen Noctis", screen);

		screen = run.Do("call ModalGachaRateList.OnClickNegativeButton", "tap ButtonRight", "tap positiveButton", "wait 1", "tap BtnTap", "tap BtnTap", "call GachaAnim.OnAllFinished", "wait 3");
		Assert.Equal(11, run.Server.Store.Rows("user_pawn").Count() - pawns);
		Assert.Equal(5, Crystals(run));
		Assert.Matches(@"crystalText: 5\r?\n", screen);
		Assert.Matches("TextCharaName: [A-Z]", screen);

		screen = run.Do("tap groupButton2");
		Assert.Contains("クリスタルが不足しています。", screen);
		screen = run.Do("tap positiveButton");
		Assert.Contains("crystalNumText: 100c", screen);
		Assert.Contains("purchasePriceText: 120円", screen);
	}

	[Fact]
	public void EachGachaTabShowsItsOwnPrices()
	{
		using var run = new GameRun();
		run.EnterHub();
		var screen = run.Do("tap ButtonGacha", "call Gacha.onTappedGachaToggle ToggleCenter True");
		Assert.Contains("payGiftText: ゴールド：500", screen);
		Assert.DoesNotContain("payOneText", screen);
		screen = run.Do("call Gacha.onTappedGachaToggle ToggleRight True");
		Assert.Contains("payTenText: ゴールド：10000", screen);
		Assert.DoesNotContain("payGiftText", screen);
	}

	[Fact]
	public void FullCharacterBoxStopsTheDrawUntilTheBoxIsExpanded()
	{
		using var run = Hub(u => u["data"]["capacity_pawn"] = 3);
		int pawns = run.Server.Store.Rows("user_pawn").Count();
		var screen = run.Do("tap ButtonGacha", "tap ButtonLeft", "tap positiveButton");
		Assert.Contains("ガチャを引くことができません。", screen);
		Assert.Contains("Text: キャラクター枠を拡張", screen);

		screen = run.Do("call ModalOverCapacity.OnClickExtendButton", "tap positiveButton");
		Assert.Contains("現在のキャラ枠：<color=#ffcc00>4/8</color>", screen);
		screen = run.Do("call ModalCommon.OnClickCloseButton", "call ModalCommon.OnClickCloseButton", "tap ButtonLeft", "tap positiveButton");
		Assert.Contains("TextCharacterName:", screen);
		Assert.Equal(pawns + 1, run.Server.Store.Rows("user_pawn").Count());
	}

	[Fact]
	public void ShopPurchaseIsCancelledByBillingThenStaminaRecoveredAndBoxExpandedWithCrystals()
	{
		using var run = Hub(u => { u["data"]["stamina"] = 2; u["data"]["recovered_at"] = PriveFen.Server.Store.Now + 20 * 300; });
		var screen = run.Do("tap ButtonShop", "tap ButtonCrystalBuy", "call ShopCrystal.OnClickPurchase crystal_100", "tap positiveButton");
		Assert.Contains("購入がキャンセルされました。", screen);
		Assert.Equal(50, Crystals(run));

		screen = run.Do("call ModalCommon.OnClickCloseButton", "tap ButtonShop", "tap ButtonVitalRecovery", "tap positiveButton");
		Assert.Contains("体力が回復しました。", screen);
		Assert.Equal(45, Crystals(run));
		Assert.Equal(22, (int)Me(run)["stamina"]);

		screen = run.Do("call ModalCommon.OnClickCloseButton", "call ModalCommon.OnClickCloseButton", "tap ButtonCharaExtension", "tap positiveButton");
		Assert.Contains("キャラクター枠を拡張しました。", screen);
		Assert.Equal(5, (int)Me(run)["adjust_pawn"]);
		Assert.Equal(44, Crystals(run));
	}

	[Fact]
	public void AfterDaysAwayTheLimitedShopPopsUpWithItsCountdownAndItsItemIsBoughtWithGold()
	{
		using var run = Hub(u => u["signed_at"] = (long)u["signed_at"] - 4 * 86400);
		var screen = run.Do("wait 1");
		Assert.Contains("modal ModalLimitedShop", screen);
		Assert.Matches("timeLimitText: 終了まで<color=#FF4B4B>(59分|1時間)", screen);
		Assert.Contains("itemPriceText: 価格：3000ゴールド", screen);

		screen = run.Do("tap positiveButton", "tap purchaseButton");
		Assert.Contains("ゴールドを<color=#FFE650>3000</color>消費して", screen);
		screen = run.Do("tap positiveButton", "call ModalCommon.OnClickCloseButton");
		Assert.Contains("goldText: 7,000", screen);
		Assert.Equal(52, (int)Me(run)["stamina"]);
	}

	[Fact]
	public void AdOfferButtonGoesThroughTheAdStandInAndRewardsNothing()
	{
		using var run = new GameRun();
		run.EnterHub();
		var data = run.Server.Store.User(1)["data"];
		int crystals = (int)data["crystal_free"];
		Assert.Contains("ButtonNoahPass", run.Do("tap ButtonShop"));
		var screen = run.Do("tap ButtonNoahPass", "wait 1");
		Assert.DoesNotContain("error:", screen);
		Assert.Equal(crystals, (int)data["crystal_free"]);
	}
}
