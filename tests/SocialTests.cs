/*
 * Plays friend, present, mission and gift flows end to end through GameRun, checking both the
 * screen text and the server's store rows after each step. Home restarts a player who finished the
 * tutorial, named Hanako in the rows. User finds a user row by name, and Friends checks one
 * direction of a friendship row. AliceGivesBobACoupon runs the seed player's gift gacha and coupon
 * giving, and two tests share it. Some tests call EnterHub with a user number to start as a given
 * account.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class SocialTests
{
	/// <summary>A new player who played the tutorial and comes back the same day: the home page, the day's login bonus
	/// already seen after the tutorial.</summary>
	static GameRun Home()
	{
		string folder;
		using (var first = new GameRun())
		{
			folder = first.DataFolder;
			first.PlayTutorial();
		}
		// The tutorial run is disposed before a second GameRun opens its folder; Home neither
		// edits the user row nor checks which scene it lands on.
		var run = new GameRun(folder);
		run.Do("call Title.OnTappedButtonStart");
		return run;
	}

	static JObject User(GameRun run, string name) => run.Server.Store.Rows("user").First(u => (string)u["name"] == name);
	/// <summary>
	/// Only the row from a to b is checked, so Friends(a, b) and Friends(b, a) can differ.
	/// </summary>
	static bool Friends(GameRun run, string a, string b) => run.Server.Store.Rows("friend").Any(f => (int)f["user_id"] == (int)User(run, a)["id"] && (int)f["user_id_to"] == (int)User(run, b)["id"]);

	[Fact]
	public void FriendsListRemoveRequestsSearchApplyAndSendBp()
	{
		using var run = Home();
		var screen = run.Do("tap ButtonFriend", "tap ButtonFriendList");
		Assert.Contains("nameText: Alice", screen);
		// The list header goes from 2 / 22 to 1 / 22 once Alice is removed, and the server row
		// from Hanako to Alice is gone.
		Assert.Contains("TextBody: 2 / 22", screen);
		screen = run.Do("call FriendListTableViewController.OnPressCell 0", "tap positiveButton", "call ModalCommon.OnClickCloseButton");
		Assert.Contains("TextBody: 1 / 22", screen);
		Assert.False(Friends(run, "Hanako", "Alice"));

		// Approving the first request removes Carol from the list and adds the row from Carol to
		// Hanako.
		screen = run.Do("tap ButtonFriend", "tap ButtonFriendRequest", "call FriendApplyTableViewController.OnPressApproval 0");
		Assert.DoesNotContain("nameText: Carol", screen);
		Assert.True(Friends(run, "Carol", "Hanako"));

		// An ID with no user gives the not-found message, and the next search uses Dave's own code
		// from his row.
		screen = run.Do("tap ButtonFriend", "tap ButtonFriendSearch", "set InputField 999999999", "tap ButtonSearch");
		Assert.Contains("検索したIDのフレンドは存在しませんでした。", screen);
		screen = run.Do("call ModalCommon.OnClickCloseButton", "set InputField " + (string)User(run, "Dave")["code"], "tap ButtonSearch", "tap positiveButton");
		Assert.Contains("フレンド申請しました。", screen);
		screen = run.Do("call ModalCommon.OnClickCloseButton", "tap ButtonCopy");
		Assert.Equal((string)User(run, "Hanako")["code"], UniClipboard.GetText());
		// ToggleRight switches the request page to the requests sent, where Dave shows until his
		// request is cancelled.
		screen = run.Do("call ModalCommon.OnClickCloseButton", "tap ButtonFriend", "tap ButtonFriendRequest", "call FriendApply.OnTappedToggle ToggleRight True");
		Assert.Contains("nameText: Dave", screen);
		screen = run.Do("call FriendApplyTableViewController.OnPressCancel 0");
		Assert.DoesNotContain("nameText: Dave", screen);

		// After pressing cell 0 on the send page, Carol is listed and Bob is not; sending to all
		// then leaves a bp_stock of 1 on both.
		screen = run.Do("tap ButtonFriend", "tap ButtonSendBP", "call FriendListTableViewController.OnPressCell 0");
		Assert.Contains("nameText: Carol", screen);
		Assert.DoesNotContain("nameText: Bob", screen);
		run.Do("call FriendList.OnTappedAllSendButton");
		Assert.Equal(new[] { 1, 1 }, new[] { "Carol", "Bob" }.Select(n => (int)User(run, n)["data"]["bp_stock"]));
	}

	[Fact]
	public void PresentBoxAcceptOneThenAll()
	{
		using var run = Home();
		var screen = run.Do("tap buttonPresent");
		Assert.Contains("messageText: Welcome gift", screen);
		Assert.Contains("titleText: <color=#FFFFFF>Mage Iris</color>", screen);
		// Left recounts Hanako's unaccepted presents from the server on each call, so it shows the
		// effect of every step.
		int Left() => run.Server.Store.Rows("user_present").Count(p => (int)p["user_id"] == (int)User(run, "Hanako")["id"] && !(bool)p["is_accept"]);
		int left = Left();
		screen = run.Do("call PresentTableViewController.OnPressCell 0");
		Assert.Contains("下記のプレゼントを受け取りました。", screen);
		Assert.Equal(left - 1, Left());
		// Accepting one cell lowered the count by exactly one; receiving all then brings it to
		// zero.
		screen = run.Do("call ModalCommon.OnClickCloseButton", "tap allRecieveButton");
		Assert.Contains("<color=#FFE650>Mage Iris</color>", screen);
		screen = run.Do("call ModalCommon.OnClickCloseButton");
		Assert.DoesNotContain("messageText", screen);
		Assert.Equal(0, Left());
	}

	[Fact]
	public void MissionsClaimOneThenAllOfATab()
	{
		using var run = Home();
		var screen = run.Do("tap buttonMission");
		Assert.Contains("descriptionText: Log in today", screen);
		// meanwhile the player has played the gacha and strengthened a character (the other pages' jobs): the list after a claim shows it
		var counters = User(run, "Hanako")["counters"];
		counters["gacha"] = counters["strengthen"] = 1;
		int gold = (int)User(run, "Hanako")["data"]["gold"];
		screen = run.Do("call MissionTableViewController.OnPressCell 0");
		// The claim adds 500 gold, checked on screen and against the gold read before it.
		Assert.Contains("ゴールド</color><color=#FFFFFF>:500", screen);
		Assert.Equal(gold + 500, (int)User(run, "Hanako")["data"]["gold"]);
		screen = run.Do("call ModalCommon.OnClickCloseButton");
		Assert.DoesNotContain("Log in today", screen);
		screen = run.Do("call Mission.OnTappedToggle ToggleRight True", "call Mission.OnPressAllReceiveButton");
		Assert.Contains("報酬受け取り", screen);
		screen = run.Do("call ModalCommon.OnClickCloseButton");
		Assert.Contains("Clear 3 quests", screen);
		Assert.DoesNotContain("Play the gacha", screen);
		Assert.DoesNotContain("Strengthen a character", screen);
		// The sorted accepted ids must be 1, 4 and 5, and the quest mission is still listed, so
		// receive-all took only the completed ones.
		Assert.Equal(new[] { 1, 4, 5 }, User(run, "Hanako")["accepted_missions"].Select(i => (int)i).OrderBy(i => i));
	}

	[Fact]
	public void GiftsOpenUseGiveReturnAndHistories()
	{
		using var run = Home();
		var screen = run.Do("tap ButtonGift");
		Assert.Contains("Text: 1", screen);	// the unread received gift
		screen = run.Do("tap ButtonGiftList", "call GiftList.OnTappedToggle ToggleRight True", "call GiftListTableViewController.OnPressCell 0");
		Assert.Contains("TextContentBase: <color=#FFE650>Alice</color>", screen);
		Assert.Contains("TextReturnGift: ギフトをお返し", screen);
		screen = run.Do("call GiftDetail.OnTappedUseCodeButton", "tap positiveButton");
		Assert.True((bool)run.Server.Store.Rows("user_gift").Single(g => (string)g["message"] == "From Alice")["is_used"]);	// a URL coupon: the page opens its link

		// give the own coupon to a friend, as the return of Alice's gift
		screen = run.Do("call GiftDetail.OnTappedReturnGiftButton", "call GiftReturnTableViewController.OnPressCell 0");
		Assert.Contains("friendNameText: Alice", screen);
		screen = run.Do("tap positiveButton");
		// Giving one coupon earns 1 gift point, shown as the bronze rank with 9 more points needed
		// for silver.
		Assert.Contains("currentRankText: ランク：<color=#FF78B4>ブロンズ(1pt)</color>", screen);
		Assert.Contains("あと9ptで翌月シルバーランク", screen);
		var given = run.Server.Store.Rows("user_gift").Single(g => (string)g["message"] == "Enjoy a coffee");
		Assert.Equal((int)User(run, "Alice")["id"], (int)given["user_id"]);

		screen = run.Do("call GiftResult.OnTappedOkButton", "tap ButtonHistoryGift", "call GiftHistory.OnTappedToggle ToggleCenter True");
		Assert.Contains("獲得ギフトpt：1", screen);
		screen = run.Do("call GiftHistory.OnTappedToggle ToggleRight True");
		Assert.Contains("TextGiftName: <color=#FFE650>Book voucher</color>", screen);
	}

	[Fact]
	public void FriendSearchRefusesOwnAndEmptyIdsAndAnswersAgainAndTheirRequest()
	{
		using var run = Home();
		var screen = run.Do("tap ButtonFriend", "tap ButtonFriendSearch", "set InputField " + (string)User(run, "Hanako")["code"], "tap ButtonSearch");
		Assert.Contains("自分のIDは検索できません。", screen);
		screen = run.Do("call ModalCommon.OnClickCloseButton", "set InputField ", "tap ButtonSearch");
		Assert.Contains("ユーザーIDを入力してください。", screen);

		// Apply closes whatever dialog is open, searches the named user's code, confirms and
		// returns the screen; its first call closes the empty-ID error.
		string Apply(string name) => run.Do("call ModalCommon.OnClickCloseButton", "set InputField " + (string)User(run, name)["code"], "tap ButtonSearch", "tap positiveButton");
		Assert.Contains("フレンド申請しました。", Apply("Dave"));
		Assert.Contains("既に申請中です。", Apply("Dave"));
		Assert.Contains("相手の申請を承認しました。", Apply("Carol"));	// Carol had asked first
		Assert.True(Friends(run, "Hanako", "Carol"));
	}

	/// <summary>Alice (the seed) draws the gift gacha, whose draw comes with a coupon, and gives that coupon to her friend Bob: the gift result page.</summary>
	static string AliceGivesBobACoupon(GameRun run)
	{
		// The steps draw on the centre gacha tab, close the result, open the newest gift and
		// return it to the first friend listed, ending on the page after the giving.
		run.EnterHub();
		return run.Do("tap ButtonGacha", "call Gacha.onTappedGachaToggle ToggleCenter True", "tap ButtonCenter", "tap positiveButton", "wait 1", "tap BtnTap", "tap BtnTap",
			"call GachaAnim.OnAllFinished", "wait 1", "tap ButtonClose", "tap ButtonGift", "tap ButtonGiftList", "call GiftListTableViewController.OnPressCell 0",
			"call GiftDetail.OnTappedReturnGiftButton", "call FriendListTableViewController.OnPressCell 0", "tap positiveButton");
	}

	[Fact]
	public void ACouponGivenToAFriendArrivesUnreadUntilOpened()
	{
		using var run = new GameRun();
		AliceGivesBobACoupon(run);
		// Returns to the title through the option menu so that another account can enter in the
		// same run.
		run.Do("call GiftResult.OnTappedOkButton", "tap ButtonHome", "tap buttonOption", "tap ButtonTitle", "wait 1");
		var screen = run.EnterHub(2);	// Bob takes his account over on this device
		// The badge counts one unread gift and disappears once that gift's detail has been opened.
		Assert.Contains("text TextGiftBadge: 1", screen);
		screen = run.Do("tap ButtonGift", "tap ButtonGiftList", "call GiftList.OnTappedToggle ToggleRight True", "call GiftListTableViewController.OnPressCell 0");
		Assert.Contains("TextContentBase: <color=#FFE650>Alice</color>", screen);
		Assert.DoesNotContain("GiftBadge", run.Do("tap ButtonGift"));
	}

	[Fact]
	public void ACouponGivenWhileNotBoostedStartsTheGiftBoost()
	{
		using var run = new GameRun();
		var screen = AliceGivesBobACoupon(run);
		Assert.Contains("TextBonusDetail: クエストの獲得経験値＆ / 獲得ゴールド<color=#FFE650>1.5倍</color>!", screen);
		Assert.True(DataManager.UserLookupResponse.IsBoostNow);	// the confirm dialog offers the boost no more
	}

	[Fact]
	public void SharingAnInviteHandsTheMessageWithTheIdToTheShareSheet()
	{
		using var run = new GameRun();
		run.EnterHub();
		run.Do("tap ButtonFriend", "tap ButtonFriendSearch");
		// Console output is captured in a StringWriter, and the finally restores the old writer
		// even if the step throws, so later tests write to the real console.
		var log = new System.IO.StringWriter();
		var console = System.Console.Out;
		System.Console.SetOut(log);
		string screen;
		try { screen = run.Do("call FriendSearch.onTappedTweetButton"); }
		finally { System.Console.SetOut(console); }
		// The share goes through without a dialog, and the log must show the share call, the
		// message with the player's ID, and a success callback.
		Assert.DoesNotContain("modal ModalCommon", screen);
		Assert.Contains("SocialWorker share to Twitter: ", log.ToString());
		Assert.Contains("ID「100000001」", log.ToString());
		Assert.Contains("PostTweetCallback = Success", log.ToString());
	}

	[Fact]
	public void AFriendsLeaderOpensOnTheCharacterDetailPage()
	{
		using var run = Home();
		run.Do("tap ButtonFriend", "tap ButtonFriendList");
		// A long press on the first friend's icon opens the detail page after a second, showing
		// Alice and her leader character.
		var screen = run.Do("call FriendListTableViewController.OnLongPressIcon 0", "wait 1");
		Assert.Contains("titleText: フレンド詳細", screen);
		Assert.Contains("TextName: Alice", screen);
		Assert.Contains("TextCharacterName: Knight Rosa", screen);
	}
}
