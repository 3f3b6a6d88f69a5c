/*
 * Plays shop and gacha flows end to end through GameRun, which drives the client with scripted
 * steps (tap, call, wait, set) against its Server object, whose store rows the tests read and
 * edit. Do returns the screen as text, and asserts match names and texts on it, while the server
 * rows confirm that crystals, gold, stamina and characters changed as shown. Hub restarts a player
 * who has finished the tutorial, optionally editing their user row first, so most tests begin on
 * the home page.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class ShopTests
{
	/// <summary>A signed-up player who played the tutorial and has seen today's login bonus, started again: the home page.</summary>
	static GameRun Hub(Action<JObject> user = null)
	{
		// The first run plays the tutorial into its data folder and is disposed before a second
		// run opens the same folder, which is what makes this a restart.
		string folder;
		using (var first = new GameRun())
		{
			folder = first.DataFolder;
			first.PlayTutorial();
		}
		var run = new GameRun(folder);
		// The edit goes to the newest user row before the title is tapped, so the server's answers
		// at login already reflect it.
		user?.Invoke(run.Server.Store.Rows("user").Last());
		Assert.Contains("--- scene Navigation", run.Do("call Title.OnTappedButtonStart", "wait 2"));
		return run;
	}

	/// <summary>
	/// Both helpers read the newest user row on each call, so they see changes the server made
	/// after Hub returned; Crystals sums the free and purchased counts.
	/// </summary>
	static JObject Data(GameRun run) => (JObject)run.Server.Store.Rows("user").Last()["data"];
	static int Crystals(GameRun run) => (int)Data(run)["crystal_free"] + (int)Data(run)["crystal_purchased"];

	[Fact]
	public void GachaRateTableThenElevenDrawnThenTooFewCrystalsForAgainGoesToTheCrystalShop()
	{
		using var run = Hub();
		int pawns = run.Server.Store.Rows("user_pawn").Count();
		var screen = run.Do("tap ButtonGacha", "tap ButtonGachaRate");
		Assert.Contains("rateListText: ★5：5.0% / ★4：15.0% / ★3：80.0%", screen);
		Assert.Contains("TextName: Queen Noctis", screen);

		screen = run.Do("call ModalGachaRateList.OnClickNegativeButton", "tap ButtonRight", "tap positiveButton", "wait 1", "tap BtnTap", "tap BtnTap", "call GachaAnim.OnAllFinished", "wait 3");
		// One draw adds eleven user_pawn rows, and the crystals left are checked both on the
		// server and on the screen.
		Assert.Equal(11, run.Server.Store.Rows("user_pawn").Count() - pawns);
		Assert.Equal(15, Crystals(run));
		Assert.Matches(@"crystalText: 15\r?\n", screen);
		Assert.Matches("TextCharaName: [A-Z]", screen);

		// the cards turn over one by one, a new rare one on a page of its own until tapped on; then "draw again" takes taps
		Assert.Throws<Exception>(() => run.Do("tap groupButton2"));
		// Reveals are paced, so this taps groupButton1 whenever it is enabled and otherwise waits
		// a second, until draw-again is enabled; the 40-step limit keeps a stuck screen from
		// looping forever.
		for (int i = 0; i < 40 && !GameRun.Enabled(screen, "groupButton2"); i++)
			screen = run.Do(GameRun.Enabled(screen, "groupButton1") ? "tap groupButton1" : "wait 1");
		screen = run.Do("tap groupButton2");
		Assert.Contains("クリスタルが不足しています。", screen);
		screen = run.Do("tap positiveButton");
		Assert.Contains("crystalNumText: 100c", screen);
		Assert.Contains("purchasePriceText: 120円", screen);
	}

	[Fact]
	public void EachGachaTabSwitchedByTapShowsItsOwnPrices()
	{
		using var run = new GameRun();
		run.EnterHub();
		var screen = run.Do("tap ButtonGacha", "tap ToggleCenter");
		Assert.Contains("toggle ToggleLeft: off\ntoggle ToggleCenter: on\ntoggle ToggleRight: off", screen.Replace("\r", ""));
		Assert.Contains("payGiftText: ゴールド：500", screen);
		Assert.DoesNotContain("payOneText", screen);
		screen = run.Do("tap ToggleRight");
		Assert.Contains("payOneText: ゴールド：<color=#FFE650>無料</color>", screen);
		Assert.Contains("payTenText: ゴールド：10000", screen);
		Assert.DoesNotContain("payGiftText", screen);
	}

	[Fact]
	public void FullCharacterBoxStopsTheDrawUntilTheBoxIsExpanded()
	{
		// A capacity of 3 makes the first draw fail with the offer to expand the character box.
		using var run = Hub(u => u["data"]["capacity_pawn"] = 3);
		int pawns = run.Server.Store.Rows("user_pawn").Count();
		var screen = run.Do("tap ButtonGacha", "tap ButtonLeft", "tap positiveButton");
		Assert.Contains("ガチャを引くことができません。", screen);
		Assert.Contains("Text: キャラクター枠を拡張", screen);

		screen = run.Do("call ModalOverCapacity.OnClickExtendButton", "tap positiveButton");
		Assert.Contains("現在のキャラ枠：<color=#ffcc00>4/8</color>", screen);
		// After expanding and closing the dialog, the same draw goes through and adds exactly one
		// user_pawn row.
		screen = run.Do("call ModalCommon.OnClickCloseButton", "tap ButtonLeft", "tap positiveButton");
		Assert.Contains("TextCharacterName:", screen);
		Assert.Equal(pawns + 1, run.Server.Store.Rows("user_pawn").Count());
	}

	[Fact]
	public void ShopPurchaseIsCancelledByBillingThenStaminaRecoveredAndBoxExpandedWithCrystals()
	{
		// Sets stamina to 2 and recovered_at to 6000 seconds (20 × 300) ahead of the server clock
		// before login.
		using var run = Hub(u => { u["data"]["stamina"] = 2; u["data"]["recovered_at"] = PriveFen.Server.Store.Now + 20 * 300; });
		var screen = run.Do("tap ButtonShop", "tap ButtonCrystalBuy", "call ShopCrystal.OnClickPurchase crystal_100", "tap positiveButton");
		Assert.Contains("購入がキャンセルされました。", screen);
		// A cancelled purchase leaves crystals at 60; the steps below then cost 5 (60 to 55) for
		// stamina and 1 (55 to 54) for the box.
		Assert.Equal(60, Crystals(run));

		screen = run.Do("call ModalCommon.OnClickCloseButton", "tap ButtonShop", "tap ButtonVitalRecovery", "tap positiveButton");
		Assert.Contains("体力が回復しました。", screen);
		Assert.Equal(55, Crystals(run));
		Assert.Equal((int)Data(run)["stamina_max"], (int)Data(run)["stamina"]);

		screen = run.Do("call ModalCommon.OnClickCloseButton", "tap ButtonCharaExtension", "tap positiveButton");
		Assert.Contains("キャラクター枠を拡張しました。", screen);
		Assert.Equal(5, (int)Data(run)["adjust_pawn"]);
		Assert.Equal(54, Crystals(run));
	}

	[Fact]
	public void APaidPurchaseFinishesAndAddsItsCrystals()
	{
		using var run = new GameRun();
		run.EnterHub();
		AndroidBillingHelper.NextPurchasePaidForTest = true;	// the store stand-in answers paid this once
		var screen = run.Do("tap ButtonShop", "tap ButtonCrystalBuy", "call ShopCrystal.OnClickPurchase crystal_100", "tap positiveButton", "wait 1");
		Assert.Contains("titleText: 購入完了", screen);
		Assert.Contains("crystalText: 200", run.Do("call ModalCommon.OnClickCloseButton", "wait 1"));
		// The 100 bought crystals land in crystal_purchased, while the screen shows the total of
		// 200.
		Assert.Equal(100, (int)run.Server.Store.User(1)["data"]["crystal_purchased"]);
		// a receipt that the billing stand-in did not sign grants nothing
		var forged = new JObject { ["user_id"] = 1, ["purchase_data"] = "{\"productId\":\"crystal_100\"}", ["purchase_signature"] = "crystal_100" };
		// Posts the request straight to Server.Handle, skipping the client, and expects a JSON-RPC
		// error with code -32400 in the reply.
		Assert.Contains("\"code\":-32400", run.Server.Handle(new JObject { ["jsonrpc"] = "2.0", ["id"] = 1, ["method"] = "dorroto.gift.product.purchaseAtGoogleStore", ["params"] = forged }.ToString()));
	}

	[Fact]
	public void ALimitedItemBoughtUpToItsLimitLeavesTheList()
	{
		using var run = new GameRun();
		run.EnterHub();
		// giving up a quest offers the Orb Pack (one a player) beside the Stamina Pack that the entry offered
		var screen = run.Do("call Navigation.OnTappedButtonQuest", "call Quest.OnClickNormalQuestButton", "call SelectChapterTableViewController.OnPressCell 0", "call SelectEpisodeTableViewController.OnPressCell 0",
			"call SelectNormalStageTableViewController.OnPressCell 0", "call ModalSelectQuestLevel.OnClickLevelButton 0", "wait 1", "call SelectHelperTableViewController.OnPressCell 0", "tap ButtonStart", "wait 6",
			"tap menuButton", "tap positiveButton", "call ModalCommon.OnClickPositiveButton", "wait 3", "tap positiveButton");
		Assert.Contains("itemPriceText: 価格：5000ゴールド", screen);
		// Buying cell 1 up to its limit removes it, leaving only the 3000 gold item on the list.
		screen = run.Do("call ShopLimitedTableViewController.OnPressCell 1", "tap positiveButton", "call ModalCommon.OnClickCloseButton");
		Assert.Contains("goldText: 45,000", screen);
		Assert.Contains("itemPriceText: 価格：3000ゴールド", screen);
		Assert.DoesNotContain("5000ゴールド", screen);
	}

	[Fact]
	public void AfterDaysAwayTheLimitedShopPopsUpWithItsCountdownAndItsItemIsBoughtWithGold()
	{
		// Moves signed_at back four days (4 × 86400 seconds), so the next login counts as a return
		// after days away.
		using var run = Hub(u => u["signed_at"] = (long)u["signed_at"] - 4 * 86400);
		var screen = run.Do("wait 1");
		Assert.Contains("modal ModalLimitedShop", screen);
		// The countdown may render as 59 minutes or 1 hour depending on the seconds elapsed, so
		// both forms are accepted.
		Assert.Matches("timeLimitText: 終了まで<color=#FF4B4B>(59分|1時間)", screen);
		Assert.Contains("itemPriceText: 価格：3000ゴールド", screen);

		int stamina = (int)Data(run)["stamina"];
		screen = run.Do("tap positiveButton", "tap purchaseButton");
		Assert.Contains("ゴールドを<color=#FFE650>3000</color>消費して", screen);
		screen = run.Do("tap positiveButton", "call ModalCommon.OnClickCloseButton");
		Assert.Contains("goldText: 7,800", screen);
		Assert.Equal(stamina + 30, (int)Data(run)["stamina"]);
	}

	[Fact]
	public void AdOfferButtonGoesThroughTheAdStandInAndRewardsNothing()
	{
		using var run = new GameRun();
		run.EnterHub();
		// Checks only that the flow shows no error and that crystal_free stays the same.
		var data = run.Server.Store.User(1)["data"];
		int crystals = (int)data["crystal_free"];
		Assert.Contains("ButtonNoahPass", run.Do("tap ButtonShop"));
		var screen = run.Do("tap ButtonNoahPass", "wait 1");
		Assert.DoesNotContain("error:", screen);
		Assert.Equal(crystals, (int)data["crystal_free"]);
	}
}
