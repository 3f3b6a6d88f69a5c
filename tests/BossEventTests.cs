/*
 * Drives the boss event from end to end through a GameRun. Each test prepares the fake server's
 * store, either by editing rows or by calling its JSON-RPC methods through Call. It then enters
 * the hub, feeds scripted input steps (tap, call, set, wait, press and release) to Do, and asserts
 * on the returned screen text and on store rows such as encounter, rescue, battlelog and the
 * summaries. ToHelper and ToBattle are pipe-separated scripts, split into steps, so longer flows
 * are built by joining strings. Each test owns its GameRun through using, so it is disposed when
 * the test ends.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class BossEventTests
{
	/// <summary>
	/// From the home screen this opens the event page, chooses the boss challenge and picks the
	/// two-BP option, ending on the helper list. The waits let each scene or modal finish opening
	/// before the next step acts on it.
	/// </summary>
	const string ToHelper = "tap buttonMulti|wait 2|tap ButtonBattleGiftKeeper|wait 1|call ModalBattleBPConfirm.OnClickBP2Button|wait 1";
	/// <summary>
	/// This continues ToHelper by choosing the first helper and starting. The final wait 3 covers
	/// the load into the Battle scene, which tests detect by the "--- scene Battle" marker in the
	/// screen text.
	/// </summary>
	const string ToBattle = ToHelper + "|call SelectHelperTableViewController.OnPressCell 0|wait 1|tap ButtonStart|wait 3";

	/// <summary>
	/// Returns user 1's data object in the server store. Tests read bp, bp_recovered_at, gold and
	/// crystal_free from it, and write bp and bp_recovered_at before entering the hub.
	/// </summary>
	static JObject Data(GameRun run) => (JObject)run.Server.Store.User(1)["data"];

	[Fact]
	public void HomeMultiButtonOpensTheEventPage()
	{
		using var run = new GameRun();
		run.EnterHub();
		var screen = run.Do("tap buttonMulti", "wait 2");
		Assert.Contains("contributionValueText: <color=#FFE650>1800</color>", screen);
		Assert.Contains("rankingValueText: <color=#FF78B4>2位/2人</color>", screen);
		Assert.Contains("remainDaysText: ランキング集計まであと", screen);
		Assert.Contains("ButtonBattleGiftKeeper", screen);
		// the first visit's tutorial, three pages
		Assert.Contains("modal MultiPageTutorial", screen);
		// Each OnClickNext advances the three-page tutorial by one page, so the third call
		// dismisses it.
		Assert.DoesNotContain("modal MultiPageTutorial", run.Do("call MultiPageTutorial.OnClickNext", "call MultiPageTutorial.OnClickNext", "call MultiPageTutorial.OnClickNext"));
		Assert.DoesNotContain("ButtonLog", screen);	// no boss running: the log button stands in the running battle's group
	}

	[Fact]
	public void ChallengeWithTwoBpStartsTheBossBattle()
	{
		using var run = new GameRun();
		run.EnterHub();
		Assert.Contains("helperNameText: Bob", run.Do(ToHelper.Split('|')));
		Assert.Contains("--- scene Battle", run.Do("call SelectHelperTableViewController.OnPressCell 0", "wait 1", "tap ButtonStart", "wait 3"));
		// After the two-BP start the stored bp is 1, and exactly one encounter row belongs to user
		// 1 and is active.
		Assert.Equal(1, (int)Data(run)["bp"]);
		Assert.Single(run.Server.Store.Rows("encounter"), e => (int)e["user_id"] == 1 && (bool)e["is_active"]);
	}

	[Fact]
	public void TooLittleBpIsRecoveredWithCrystals()
	{
		using var run = new GameRun();
		// With bp at 1 and its recovery time 7200 seconds ahead, the two-BP challenge cannot be
		// paid from BP.
		Data(run)["bp"] = 1;
		Data(run)["bp_recovered_at"] = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 7200;
		run.EnterHub();
		// The script ends at ButtonStart with no wait, so the screen still shows the crystal
		// recovery prompt instead of the battle.
		var screen = run.Do((ToHelper + "|call SelectHelperTableViewController.OnPressCell 0|wait 1|tap ButtonStart").Split('|'));
		Assert.Contains("クリスタルでBPを回復させますか？", screen);
		// Accepting the prompt pays in free crystals, so crystal_free drops below 100, and the
		// battle then loads. Stored bp ends at 1, the same as in the plain two-BP start.
		Assert.Contains("--- scene Battle", run.Do("tap positiveButton", "wait 3"));
		Assert.Equal(1, (int)Data(run)["bp"]);
		Assert.True((int)Data(run)["crystal_free"] < 100);
	}

	[Fact]
	public void ClosingTheBpRecoveryShowsTheCrystalsItCost()
	{
		using var run = new GameRun();
		// This spends one BP directly on the server before the hub loads, so the shop's BP
		// recovery has something to restore.
		Call(run, "multiplay.challenge", "{\"user_id\":1,\"battle_point\":\"1\"}");
		run.EnterHub();
		Assert.Contains("BPが回復しました。", run.Do("tap ButtonShop", "tap ButtonBPRecovery", "tap positiveButton"));
		var screen = run.Do("call ModalCommon.OnClickCloseButton");
		Assert.DoesNotContain("modal ModalCommon", screen);
		// The crystal count shown after the recovery dialog closes is the balance left once the
		// recovery is paid.
		Assert.Contains("crystalText: 95", screen);
	}

	[Fact]
	public void AfterTheFirstTurnTheBattleTutorialShowsTwoPagesEachClosedByItsButton()
	{
		using var run = new GameRun();
		run.EnterHub();
		// Two seconds into the battle a request prompt appears, and negativeButton declines it.
		// The press and release at one point make the first turn's input, and wait 10 lets that
		// turn play out before the tutorial appears.
		var screen = run.Do((ToBattle + "|wait 2|tap negativeButton|wait 1|press 375 270|release 375 270|wait 10").Split('|'));
		Assert.Contains("modal MultiPlayTutorial", screen);
		// The first close turns to the second page; the second close dismisses the tutorial.
		Assert.Contains("modal MultiPlayTutorial", run.Do("call MultiPlayTutorial.OnClickClose"));
		Assert.DoesNotContain("modal MultiPlayTutorial", run.Do("call MultiPlayTutorial.OnClickClose"));
	}

	/// <summary>
	/// Builds a JSON-RPC 2.0 request for the method under the dorroto.gift. prefix and passes it
	/// straight to the server's Handle, skipping the client UI. It returns the result member. args
	/// is raw JSON text, so encounter ids taken from earlier results are spliced in unquoted.
	/// </summary>
	static JToken Call(GameRun run, string method, string args) =>
		JObject.Parse(run.Server.Handle("{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"dorroto.gift." + method + "\",\"params\":" + args + "}"))["result"];

	[Fact]
	public void EventPageShowsTheRunningBossAndTheRescueBadge()
	{
		using var run = new GameRun();
		// User 4 challenges a boss, then asks for help using the encounter id from that
		// challenge's result. User 1 then starts its own boss, so the event page shows both a
		// running boss and a pending request.
		var dave = Call(run, "multiplay.challenge", "{\"user_id\":4,\"battle_point\":\"1\"}");
		Call(run, "multiplay.Help", "{\"user_id\":4,\"encounter_id\":" + dave["encounter"]["id"] + "}");
		Call(run, "multiplay.challenge", "{\"user_id\":1,\"battle_point\":\"1\"}");
		run.EnterHub();
		var screen = run.Do("tap buttonMulti", "wait 2");
		Assert.Contains("bossVitalValueText: 55000", screen);
		Assert.Contains("battleRemainTimeText: <color=#FFE650>", screen);
		Assert.Contains("text Text: 1", screen);
		Assert.Contains("ButtonRetry", screen);
	}

	[Fact]
	public void JoinAFriendsRescueRequestGiveUpAndGetBackToTheEventPage()
	{
		using var run = new GameRun();
		var dave = Call(run, "multiplay.challenge", "{\"user_id\":4,\"battle_point\":\"1\"}");
		Call(run, "multiplay.Help", "{\"user_id\":4,\"encounter_id\":" + dave["encounter"]["id"] + "}");
		run.EnterHub();
		var screen = run.Do("tap buttonMulti", "wait 2", "tap ButtonResuqueRequest", "wait 2");
		Assert.Contains("requestPlayerText: Daveさんからの依頼", screen);
		Assert.Contains("battleBossVitalText: 65000", screen);
		// This joins the request with the one-BP option and helper cell 1, then starts the fight.
		screen = run.Do("call ResqueRequestTableViewController.OnPressCell 0", "wait 1", "call ModalBattleBPConfirm.OnClickBP1Button", "wait 1",
			"call SelectHelperTableViewController.OnPressCell 1", "wait 1", "tap ButtonStart", "wait 3");
		Assert.Contains("--- scene Battle", screen);
		// The player count now includes both the owner and the joining user.
		Assert.Contains("playerText: 2/11", screen);
		// User 1's rescue row is marked is_battle once the joined fight starts.
		Assert.True((bool)run.Server.Store.Rows("rescue").Single(r => (int)r["user_id"] == 1)["is_battle"]);
		// the rescuer gives up: the boss survives, its window counts down the battle time, and Next leads back to the event page
		screen = run.Do("wait 1", "call MultiHeader.OnClickMenu", "wait 1", "tap negativeButton", "wait 1", "call ModalCommon.OnClickPositiveButton", "wait 4", "wait 3");
		Assert.Contains("--- scene Result", screen);
		Assert.Contains("TextBattleTime: <color=#C882FF>", screen);
		Assert.DoesNotContain("error:", screen);
		// The result takes two Next pages before it returns to Navigation.
		screen = run.Do("tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3");
		Assert.Contains("--- scene Navigation", screen);
		Assert.Contains("ButtonResuqueRequest", screen);
		// the joined fight is in her battle history under its owner
		Assert.Contains("requestPlayerText: Daveさんからの依頼", run.Do("tap ButtonHistory", "wait 2"));
	}

	[Fact]
	public void ABossWhoseTimeRanOutIsOverAndItsRescueNeitherStartsNorTakesBp()
	{
		using var run = new GameRun();
		// Both users start a boss, and user 4 asks for help, so the request list has one entry to
		// join.
		Call(run, "multiplay.challenge", "{\"user_id\":1,\"battle_point\":\"1\"}");
		var dave = Call(run, "multiplay.challenge", "{\"user_id\":4,\"battle_point\":\"1\"}");
		Call(run, "multiplay.Help", "{\"user_id\":4,\"encounter_id\":" + dave["encounter"]["id"] + "}");
		run.EnterHub();
		Assert.Contains("requestPlayerText: Daveさんからの依頼", run.Do("tap buttonMulti", "wait 2", "tap ButtonResuqueRequest", "wait 2"));
		foreach (var boss in run.Server.Store.Rows("encounter")) boss["end_at"] = PriveFen.Server.Store.Now - 1;	// both bosses' hour runs out meanwhile
		// The join is attempted after both end_at values are already in the past, so the server
		// refuses it.
		var screen = run.Do("call ResqueRequestTableViewController.OnPressCell 0", "wait 1", "call ModalBattleBPConfirm.OnClickBP1Button", "wait 1",
			"call SelectHelperTableViewController.OnPressCell 1", "wait 1", "tap ButtonStart", "wait 3");
		Assert.Contains("titleText: 再挑戦できません", screen);
		Assert.Equal(2, (int)Data(run)["bp"]);	// only her own challenge took one
		// her own boss is over too: the event page offers a new one instead of a retry
		screen = run.Do("call ModalCommon.OnClickCloseButton", "wait 1", "tap ButtonHome", "tap buttonMulti", "wait 2");
		Assert.Contains("ButtonBattleGiftKeeper", screen);
		Assert.DoesNotContain("ButtonRetry", screen);
		// each escape is logged under the boss's owner
		Assert.Equal(new[] { 4, 1 }, run.Server.Store.Rows("battlelog").Where(l => (string)l["data"]["log_type"] == "escape").Select(l => (int)l["data"]["user_id"]));
	}

	[Fact]
	public void WithNoEventHeldTheHubLoadsAndTheEventBannerSaysSo()
	{
		using var run = new GameRun();
		// Turning off raid_event 1 before the hub loads checks that loading still reaches the
		// quest button without the refusal dialog. Only the banner tap reports that no event is
		// running.
		run.Server.Store.Find("raid_event", 1)["is_active"] = false;
		var screen = run.EnterHub();
		Assert.DoesNotContain("再挑戦できません", screen);
		Assert.Contains("buttonQuest", screen);
		Assert.Contains("bodyText: 現在開催されておりません。", run.Do("call Navigation.OntappedMultiBanner"));
	}

	[Fact]
	public void RequestRescueFightAndGiveUpEndAtTheBattleResult()
	{
		using var run = new GameRun();
		run.EnterHub();
		// Two seconds into the battle started by ToBattle, the request prompt is on screen.
		var screen = run.Do((ToBattle + "|wait 2").Split('|'));
		Assert.Contains("titleText: 協力依頼", screen);
		run.Do("tap positiveButton", "wait 1");
		// Accepting creates rescue rows for users 2 and 4. The ids are sorted because the store's
		// row order is not part of the check.
		Assert.Equal(new[] { 2, 4 }, run.Server.Store.Rows("rescue").Select(r => (int)r["user_id"]).OrderBy(i => i));
		// Two press and release pairs make one turn's input, and wait 10 lets that turn resolve.
		screen = run.Do("press 375 270", "release 375 270", "press 473 300", "release 473 300", "wait 10");
		Assert.Contains("turnText: 28ターン", screen);
		Assert.Contains(run.Server.Store.Rows("battlelog"), l => (string)l["data"]["log_type"] == "attack");
		// The two closes dismiss the two-page battle tutorial. The menu's negativeButton then
		// opens the give-up confirmation.
		screen = run.Do("call MultiPlayTutorial.OnClickClose", "call MultiPlayTutorial.OnClickClose", "wait 1", "call MultiHeader.OnClickMenu", "wait 1", "tap negativeButton", "wait 1");
		Assert.Contains("titleText: ギブアップ", screen);
		screen = run.Do("call ModalCommon.OnClickPositiveButton", "wait 4", "wait 3");
		Assert.Contains("--- scene Result", screen);
		Assert.Contains("bossName: Gift Keeper", screen);
		Assert.Contains("currentRank: <color=#FF78B4>2位/2人</color>", screen);
		// Giving up sets the single encounter's subduing status to escape.
		Assert.Equal("escape", (string)run.Server.Store.Rows("encounter").Single()["data"]["status"]["subduing"]);
		// The first Next shows the result tutorial. The second returns to Navigation, where a
		// fresh challenge is offered again.
		Assert.Contains("modal ModalTutorialMultiPlayResult", run.Do("tap ButtonNext", "wait 3"));
		screen = run.Do("tap ButtonNext", "wait 3");
		Assert.Contains("--- scene Navigation", screen);
		Assert.Contains("ButtonBattleGiftKeeper", screen);
	}

	[Fact]
	public void DefeatTheBossForTheSubjugationBonus()
	{
		using var run = new GameRun();
		run.EnterHub();
		// One turn is three press and release pairs and a wait. The trailing pipe lets copies of
		// it be joined directly to the following steps.
		const string turn = "press 375 270|release 375 270|press 473 300|release 473 300|press 277 300|release 277 300|wait 10|";
		// The script declines the request prompt, plays one turn and closes the two tutorial
		// pages, then plays four more turns, five in all. It then closes one more tutorial page,
		// and the tap at 300 300 followed by wait 5 leads into the Result scene.
		var screen = run.Do((ToBattle + "|wait 2|tap negativeButton|wait 1|" + turn + "call MultiPlayTutorial.OnClickClose|call MultiPlayTutorial.OnClickClose|wait 1|"
			+ turn + turn + turn + turn + "call MultiPlayTutorial.OnClickClose|wait 2|press 300 300|release 300 300|wait 5").Split('|'));
		Assert.Contains("--- scene Result", screen);
		var boss = run.Server.Store.Rows("encounter").Single();
		Assert.Equal("win", (string)boss["data"]["status"]["subduing"]);
		Assert.Contains(run.Server.Store.Rows("battlelog"), l => (string)l["data"]["log_type"] == "subjugation");
		Assert.Equal(103, (int)Data(run)["crystal_free"]);
		Assert.Equal(3, (int)run.Server.Store.Rows("raid_event_summary").Single(x => (int)x["user_id"] == 1)["data"]["enemy"]["level"]);
		// Next while the damage counts up shows the final numbers
		Assert.Contains("damage: <color=#ffcc00>" + run.Server.Store.Rows("encounter_summary").Single()["data"]["attack_damage"] + "</color>", run.Do("tap ButtonNext"));
	}

	[Fact]
	public void EventLogRankingHistoryAndRewardPages()
	{
		using var run = new GameRun();
		// User 1's own challenge, made before the hub loads, gives the log, ranking and history
		// pages an entry to show.
		Call(run, "multiplay.challenge", "{\"user_id\":1,\"battle_point\":\"1\"}");
		run.EnterHub();
		var screen = run.Do("tap buttonMulti", "wait 2", "tap ButtonLog", "wait 1");
		Assert.Contains("battleLogText: Aliceさんがボスに遭遇しました", screen);
		// Each page is closed with negativeButton or ButtonBack before the next is opened, so
		// every assertion reads one page.
		screen = run.Do("tap negativeButton", "wait 1", "tap ButtonRanking", "wait 2");
		Assert.Contains("rankingText: <color=#FF78B4>2位/2人</color> / <color=#FFE650>1800pt</color>", screen);
		screen = run.Do("tap ButtonBack", "wait 1", "tap ButtonHistory", "wait 2");
		Assert.Contains("requestPlayerText: 自ら遭遇", screen);
		Assert.Contains("battleBossLevelText: <color=#FF78B4>2</color>", screen);
		screen = run.Do("tap ButtonBack", "wait 1", "tap ButtonRewardList", "wait 2");
		Assert.Contains("battleRewardInfoText: <color=#4BB4FF>1 crystal</color>", screen);
	}

	[Fact]
	public void RetryTheOwnBossSeeTheLogAndAJoiningFriend()
	{
		using var run = new GameRun();
		Call(run, "multiplay.challenge", "{\"user_id\":1,\"battle_point\":\"1\"}");
		run.EnterHub();
		// This retries the running boss with the one-BP option. It then declines the request
		// prompt and opens the battle log from the header.
		var screen = run.Do("tap buttonMulti", "wait 2", "tap ButtonRetry", "wait 1", "call ModalBattleBPConfirm.OnClickBP1Button", "wait 1",
			"call SelectHelperTableViewController.OnPressCell 0", "wait 1", "tap ButtonStart", "wait 3", "wait 2", "tap negativeButton", "wait 1", "call MultiHeader.OnClickLog", "wait 1");
		Assert.Contains("--- scene Battle", screen);
		Assert.Contains("battleLogText: Aliceさんがボスに遭遇しました", screen);
		// The retry reuses the existing encounter instead of creating a second row.
		Assert.Single(run.Server.Store.Rows("encounter"));
		Assert.Contains("playerText: 1/11", run.Do("tap negativeButton"));
		// On the server, user 1 asks for help on encounter 1, and user 4 continues that fight and
		// attacks for 5000. After 31 seconds of waiting, the battle screen counts the second
		// player.
		Call(run, "multiplay.Help", "{\"user_id\":1,\"encounter_id\":1}");
		Call(run, "multiplay.battleContinue", "{\"user_id\":4,\"encounter_id\":1,\"battle_point\":\"1\"}");
		Call(run, "multiplay.Attack", "{\"user_id\":4,\"encounter_id\":1,\"damage\":5000}");
		Assert.Contains("playerText: 2/11", run.Do("wait 31"));
	}
}
