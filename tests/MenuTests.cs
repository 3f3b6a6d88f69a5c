/*
 * Drives the hub's option menu, home buttons, banners and bottom tabs through GameRun, checking
 * both the screen text and the in-process server's store. This shows each change on the client and
 * as the server kept it. Each test builds its own GameRun, which the using statement disposes,
 * stopping the server. The restart test reuses the data folder to see what a second launch keeps.
 * Two smaller classes force a server fault by deleting a setting from the store, and make a bonus
 * quest appear by raising an episode's encounter rate.
 */
using System.Linq;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ProfileChangesNameAndCommentAndRefusesAnEmptyName()
	{
		using var run = new GameRun();
		run.EnterHub();
		// Replace("\r", "") lets the expected "\n" match the screen text whatever line endings it
		// uses.
		Assert.Contains("field nameInput: Alice\nfield commentInput: Hello from Alice!", run.Do("tap buttonOption", "tap ButtonProfile").Replace("\r", ""));
		// The trailing space gives the set command an empty value. The refused save shows a
		// message, and the server's stored name stays as it was.
		var screen = run.Do("set nameInput ", "tap saveButton");
		Assert.Contains("ユーザー名が入力されていません。", screen);
		Assert.Equal("Alice", (string)run.Server.Store.User(1)["name"]);

		// The error modal is closed before the inputs take new values. After the save, the status
		// panel and the store both show the new name, and the comment is stored under the user's
		// data.
		screen = run.Do("call ModalCommon.OnClickCloseButton", "set nameInput Bobby", "set commentInput Hi there", "tap saveButton");
		Assert.Contains("TextPlayerName: <color=#FFE650>Bobby</color>", screen);
		Assert.Contains("ButtonProfile", screen);
		Assert.Equal("Bobby", (string)run.Server.Store.User(1)["name"]);
		Assert.Equal("Hi there", (string)run.Server.Store.User(1)["data"]["comment"]);
	}

	[Fact]
	public void ProfileRefusesACommentWithAnNgWordAndStaysOpen()
	{
		using var run = new GameRun();
		run.EnterHub();
		// A comment holding an NG word is refused with a registration error, and the modal keeps
		// the typed text.
		var screen = run.Do("tap buttonOption", "tap ButtonProfile", "set commentInput buy ngword here", "tap saveButton");
		Assert.Contains("titleText: 登録エラー", screen);
		Assert.Contains("field commentInput: buy ngword here", screen);
		// Neither the server's copy nor DataManager.comment changes, so a refused save touches
		// both sides not at all.
		Assert.Equal("Hello from Alice!", (string)run.Server.Store.User(1)["data"]["comment"]);
		Assert.Equal("Hello from Alice!", DataManager.comment);
	}

	[Fact]
	public void OptionsVolumesAndMuteAreKeptAfterARestart()
	{
		// The folder outlives the first using block, so the second GameRun can point PRIVEFEN_DATA
		// and the server's state file at the same place.
		string folder;
		using (var run = new GameRun())
		{
			folder = run.DataFolder;
			run.EnterHub();
			// The notification toggle reaches the server at once as allow_notification false; the
			// volumes and mute are only checked on screen here.
			var screen = run.Do("tap buttonOption", "tap ButtonOption", "set bgmSlider 0.3", "set seSlider 0.6", "set muteToggle on", "set notificationToggle off");
			Assert.Contains("slider bgmSlider: 0.3\nslider seSlider: 0.6\ntoggle muteToggle: on\ntoggle notificationToggle: off", screen.Replace("\r", ""));
			Assert.False((bool)run.Server.Store.User(1)["allow_notification"]);
		}
		// In the second launch the volumes and mute come back as set; the notification toggle is
		// not checked again.
		using var again = new GameRun(folder);
		again.EnterHub();
		Assert.Contains("slider bgmSlider: 0.3\nslider seSlider: 0.6\ntoggle muteToggle: on", again.Do("tap buttonOption", "tap ButtonOption").Replace("\r", ""));
	}

	[Fact]
	public void TakeoverIssuesACodeAndAWrongCodeShowsItsError()
	{
		using var run = new GameRun();
		run.EnterHub();
		// Issuing a code shows the migration code the server stored for user 1, next to user 1's
		// user code.
		var screen = run.Do("tap buttonOption", "tap ButtonTakeover", "tap issueButton");
		Assert.Contains("migrationCodeText: <color=#FFE650>" + run.Server.Store.User(1)["migration_code"] + "</color>", screen);
		Assert.Contains("userCodeText: <color=#FFE650>100000001</color>", screen);

		// A wrong code for another user leaves the client on the Navigation scene with a mismatch
		// message.
		screen = run.Do("tap positiveButton", "tap inputButton", "set userCodeText 100000002", "set takeoverCodeText 999", "tap positiveButton");
		Assert.Contains("ユーザーIDまたは引き継ぎコードが / 一致しません。", screen);
		Assert.Contains("--- scene Navigation", screen);

		// A real code for user 2 is issued straight through the server's JSON-RPC handler. Taking
		// over with it finishes, closing returns to the Title scene, and DataManager.user_code
		// becomes user 2's.
		var issued = Newtonsoft.Json.Linq.JObject.Parse(run.Server.Handle("{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"dorroto.gift.userMigration.getCode\",\"params\":{\"user_id\":2}}"));
		screen = run.Do("call ModalCommon.OnClickCloseButton", "tap inputButton", "set userCodeText 100000002", "set takeoverCodeText " + issued["result"]["code"], "tap positiveButton");
		Assert.Contains("titleText: 引き継ぎ完了", screen);
		screen = run.Do("call ModalCommon.OnClickCloseButton");
		Assert.StartsWith("--- scene Title", screen.Trim());
		Assert.Equal("100000002", DataManager.user_code);
	}

	[Fact]
	public void MenuHelpTermsPrivacyAndBackToTheTitle()
	{
		using var run = new GameRun();
		run.EnterHub();
		// Terms and privacy open in a web view modal. Help needs a second tap on helpButton.
		// ButtonTitle needs a one-second wait before the Title scene shows.
		var screen = run.Do("tap buttonOption", "tap ButtonAgreement");
		Assert.Contains("titleText: 利用規約", screen);
		Assert.Equal("http://www.app-site.example/term/index.html", UnityEngine.Object.FindObjectOfType<WebViewController>().Url);
		screen = run.Do("tap positiveButton", "tap ButtonPrivacyPolicy");
		Assert.Contains("titleText: プライバシーポリシー", screen);
		screen = run.Do("tap positiveButton", "tap ButtonHelp", "tap helpButton");
		Assert.Contains("titleText: ヘルプ", screen);
		screen = run.Do("tap positiveButton", "tap ButtonHome", "tap buttonOption", "tap ButtonTitle", "wait 1");
		Assert.StartsWith("--- scene Title", screen.Trim());
		Assert.StartsWith("--- scene Title", screen.Trim());
		Assert.StartsWith("--- scene Title", screen.Trim());
	}

	[Fact]
	public void ANoticePageOpensInTheWebView()
	{
		using var run = new GameRun();
		run.EnterHub();
		var screen = run.Do("tap buttonOption", "tap ButtonNews");
		Assert.Contains("titleText: Queen Noctis joins the gacha", screen);
		// The first cell of the news list is notice 2, so its detail's web view URL ends with that
		// id.
		screen = run.Do("call InformationListTableViewController.OnPressCell 0");
		Assert.Contains("modal ModalInformationDetail", screen);
		Assert.Contains("infoTitleText: Queen Noctis joins the gacha", screen);
		Assert.Contains("2026/01/02更新", screen);
		Assert.EndsWith("#id/2", UnityEngine.Object.FindObjectOfType<WebViewController>().Url);
	}

	[Fact]
	public void HomeButtonsAndBannersLeadToTheirPages()
	{
		using var run = new GameRun();
		run.EnterHub();
		// Each home button opens its page, and ButtonHome returns to the home page before the next
		// one.
		var screen = run.Do("tap buttonMission");
		Assert.Contains("allRecieveButton", screen);
		screen = run.Do("tap ButtonHome", "tap buttonInformation");
		Assert.Contains("modal ModalInformationList", screen);
		screen = run.Do("tap negativeButton", "tap buttonPresent");
		Assert.Contains("messageText: Daily login bonus", screen);
		// The current banner shows the welcome notice, and the server records notice 1 as seen.
		screen = run.Do("tap ButtonHome", "call Home.OnTappedBanner");
		Assert.Contains("infoTitleText: Welcome to PriveFen!", screen);
		Assert.Equal(1, (int)run.Server.Store.User(1)["saw_information"][0]);
		run.Do("tap positiveButton");
		// When the current banner is not the one for notice 2, the test steps left once, expecting
		// that step to reach it; that banner opens the gacha page.
		if (UnityEngine.Object.FindObjectOfType<HomeBannerScrollViewController>().CurrentInformationId != 2) UnityEngine.Object.FindObjectOfType<Home>().OnClickLeftArrowButton();
		screen = run.Do("call Home.OnTappedBanner");
		Assert.Contains("tenButtonText: 11回引く", screen);
	}

	[Fact]
	public void BottomTabsSwitchPagesAndBadgesCountRequestsGiftsAndTheShopOffer()
	{
		using var run = new GameRun();
		// A friend request from user 3 to user 1 is submitted straight to the server before
		// entering, so the friend badge has at least one request to count.
		run.Server.Handle("{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"dorroto.gift.friendRequest.submit\",\"params\":{\"user_id_from\":3,\"user_id_to\":1}}");
		var screen = run.EnterHub();
		var store = run.Server.Store;
		// The expected friend count is taken from the store's active requests to user 1, not
		// fixed.
		Assert.Contains("text TextFriendBadge: " + store.Rows("friend_request").Count(r => (int)r["user_id_to"] == 1 && (bool)r["is_active"]), screen);
		Assert.Contains("text TextGiftBadge: 1", screen);	// the seed's unread coupon from Bob
		Assert.Contains("text TextShopBadge: ！", screen);
		// The present and mission badges are compared with the server's badge method. The mission
		// badge is the daily and all-time counts added, so 2 and 1 show 3.
		var badge = Newtonsoft.Json.Linq.JObject.Parse(run.Server.Handle("{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"dorroto.gift.userData.badge\",\"params\":{\"user_id\":1}}"))["result"];
		Assert.Contains("text TextPresentBadge: " + badge["userPresent"], screen);
		Assert.Contains("text TextMissionBadge: " + ((int)badge["mission_day"] + (int)badge["mission_all"]), screen);

		// Each tab's page is recognised by a button only that page shows.
		Assert.Contains("buttonCharaList", run.Do("tap ButtonChara"));
		Assert.Contains("ButtonCrystalBuy", run.Do("tap ButtonShop"));
		Assert.Contains("tenButtonText: 11回引く", run.Do("tap ButtonGacha"));
		Assert.Contains("ButtonFriendList", run.Do("tap ButtonFriend"));
		Assert.Contains("ButtonGiftList", run.Do("tap ButtonGift"));
		Assert.Contains("buttonOption", run.Do("tap ButtonHome"));
	}
}

/// <summary>
/// Shows how the client reports a server-side exception and where it goes afterwards.
/// </summary>
public class UnknownErrorTests
{
	[Fact]
	public void AServerFaultShowsProcCodeAndMessageThenTheTitle()
	{
		using var run = new GameRun();
		run.EnterHub();
		// the seeded gift from Bob, without its own point value, needs the price settings, which are gone
		run.Server.Store.Db["settings"]["prices"].Parent.Remove();
		// Listing the gifts then fails on the server with JSON-RPC code -32603, and the error
		// modal shows the method, the code and the exception name.
		var screen = run.Do("tap ButtonGift", "tap ButtonGiftList");
		Assert.Contains("bodyText: proc:dorroto.gift.userGift.coupon.listUpReceive /  / code:-32603 /  / Internal error: NullReferenceException", screen);
		// Closing that error leads back to the Title scene.
		Assert.Contains("--- scene Title", run.Do("call ModalCommon.OnClickCloseButton", "wait 1"));
	}
}

/// <summary>
/// Plays a normal quest to its end and follows the bonus quest it meets, from the result pages to
/// the event quest list.
/// </summary>
public class BonusQuestTests
{
	[Fact]
	public void ClearingAQuestMeetsTheBonusQuestAndTheHubShowsIt()
	{
		using var run = new GameRun();
		run.EnterHub();
		// Episode 3's encounter rate is raised to 100 so that this clear meets its bonus quest.
		run.Server.Store.Find("episode", 3)["data"]["encounter_rate"] = 100;
		// Opens the first chapter, episode and stage at its first level with the first helper,
		// then starts the battle.
		var screen = run.Do("call Navigation.OnTappedButtonQuest", "call Quest.OnClickNormalQuestButton", "call SelectChapterTableViewController.OnPressCell 0", "call SelectEpisodeTableViewController.OnPressCell 0",
			"call SelectNormalStageTableViewController.OnPressCell 0", "call ModalSelectQuestLevel.OnClickLevelButton 0", "wait 1", "call SelectHelperTableViewController.OnPressCell 0", "tap ButtonStart", "wait 3");
		// Presses three fixed board points each turn, for at most 12 turns, until the Result scene
		// shows.
		for (int turn = 0; turn < 12 && !screen.Contains("--- scene Result"); turn++)
			screen = run.Do("press 375 270", "release 375 270", "press 473 300", "release 473 300", "press 277 300", "release 277 300", "wait 10");
		screen = run.Do("wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3");
		Assert.Contains("modal ModalBonusQuest", screen);
		Assert.Contains("bodyText: <color=#FFE650>ゴールド大量ゲットのチャンス！</color>", screen);
		// The server records bonus episode 3 for user 1 before the popup is answered.
		Assert.NotNull(run.Server.Store.User(1)["bonus_episodes"]["3"]);
		// yes: the event quest list, where the bonus episode is now open
		Assert.Contains("stageNameText: Golden Golems", run.Do("tap positiveButton", "wait 3", "call SelectEventTableViewController.OnPressCell 1", "wait 1"));
		// answered once: back at the title and signed in again, it does not show
		screen = run.Do("tap ButtonHome", "tap buttonOption", "tap ButtonTitle", "wait 1", "call Title.OnTappedButtonStart", "wait 2");
		Assert.StartsWith("--- scene Navigation", screen.Trim());
		Assert.DoesNotContain("modal ModalBonusQuest", screen);
	}
}
