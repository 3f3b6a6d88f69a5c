/*
 * These xUnit tests drive a scripted game session through GameRun, whose Do method runs commands
 * such as call, tap, set and wait and returns a text dump of the screen. Tests then look for scene
 * headers, modal names and field text in that dump. Several tests first enter the hub, then change
 * settings on the in-process server's Store.Db so that the next request the client makes hits a
 * maintenance, master-update or forced-update response.
 */
using Xunit;

public class TitleTests
{
	[Fact]
	public void NewUserSignsUpThenSignsInAgainFromSavedPrefs()
	{
		string folder;
		// The first run's DataFolder is kept so that the second GameRun starts from the
		// preferences this sign-up saved.
		using (var run = new GameRun())
		{
			folder = run.DataFolder;
			// No name is set before the second positiveButton tap, so this reaches the empty-name
			// error.
			var screen = run.Do("call Title.OnTappedButtonStart", "tap positiveButton", "tap positiveButton");
			Assert.Contains("ユーザー名が入力されていません。", screen);
			Assert.Matches(@"buttons: ButtonClose\r?\n", screen);	// a close-only dialog: its two buttons stand in the hidden group
			Assert.Contains("modal ModalInputUserName", run.Do("tap ButtonClose"));

			screen = run.Do("set userNameText Hanako", "tap positiveButton", "wait 2", "tap positiveButton");
			Assert.Contains("--- scene Navigation", screen);
			Assert.Contains("TextPlayerName: <color=#FFE650>Hanako</color>", screen);
			Assert.Matches(@"vitalInfoText: \d+/\d+", screen);
		}
		// The same folder is reused, so reaching Navigation without ModalTermOfUse shows that the
		// saved user signs in directly.
		using (var again = new GameRun(folder))
		{
			var screen = again.Do("call Title.OnTappedButtonStart", "wait 2");
			Assert.Contains("--- scene Navigation", screen);
			Assert.DoesNotContain("ModalTermOfUse", screen);
		}
	}

	[Fact]
	public void NameWithAnNgWordIsRefused()
	{
		using var run = new GameRun();
		var screen = run.Do("call Title.OnTappedButtonStart", "tap positiveButton", "set userNameText " + NgWord(run), "tap positiveButton");
		Assert.True(screen.Contains("登録エラー"), screen);
		Assert.Contains("--- scene Title", screen);
	}

	/// <summary>
	/// Reads the first ng_word entry from the server's store, so the test uses whatever word the
	/// store holds.
	/// </summary>
	static string NgWord(GameRun run) => (string)run.Server.Store.T("ng_word")[0];
}

public class TitleErrorTests
{
	[Fact]
	public void WithoutTheServerTheNetworkErrorLeadsBackToTitle()
	{
		using var run = new GameRun();
		Assert.Contains("TextPlayerName", run.EnterHub());
		// The server is stopped only after the hub is reached, so the gift tap is the request that
		// fails.
		run.Server.Stop();
		var screen = run.Do("tap ButtonGift");
		Assert.Contains("通信エラー", screen);
		screen = run.Do("call ModalCommon.OnClickCloseButton", "wait 1");
		Assert.Contains("--- scene Title", screen);
	}

	[Fact]
	public void TakeoverWithAWrongCodeShowsItsError()
	{
		using var run = new GameRun();
		var screen = run.Do("call Title.OnTappedButtonTakeover", "set userCodeText 12345", "set takeoverCodeText WRONG", "tap positiveButton");
		Assert.Contains("ModalCommon", screen);
		Assert.Contains("--- scene Title", screen);
		// The extra wait checks that no delayed move to Navigation follows the error.
		Assert.DoesNotContain("--- scene Navigation", run.Do("wait 2"));
	}
}

public class MaintenanceTests
{
	[Fact]
	public void MaintenanceShowsItsDialogAndReturnsToTitle()
	{
		using var run = new GameRun();
		run.EnterHub();
		run.Server.Store.Db["settings"]["maintenance"] = true;
		var screen = run.Do("tap ButtonGift");
		Assert.Contains("modal ModalCommon", screen);
		Assert.Contains("メンテナンス", screen);
		Assert.Contains("--- scene Title", run.Do("call ModalCommon.OnClickCloseButton", "wait 1"));
	}
}

public class MasterUpdateTests
{
	[Fact]
	public void ChangedMasterDataSendsThePlayerBackToTheTitle()
	{
		using var run = new GameRun();
		run.EnterHub();
		var alice = run.Server.Store.User(1);
		// Setting the update time one past the user's fetch time, for example 100 becomes 101,
		// makes the server's master data newer than the client's.
		run.Server.Store.Db["settings"]["master_updated_at"] = (long)alice["master_fetched_at"] + 1;
		Assert.Contains("データの更新があるため、一度タイトルに戻ります。", run.Do("tap ButtonGacha"));
		Assert.Contains("--- scene Title", run.Do("call ModalCommon.OnClickCloseButton", "wait 1"));
	}
}

public class ForcedUpdateTests
{
	[Fact]
	public void ForcedUpdateShowsTheVersionUpDialog()
	{
		using var run = new GameRun();
		run.EnterHub();
		run.Server.Store.Db["settings"]["force_update"] = true;
		var screen = run.Do("tap ButtonGift");
		Assert.Contains("titleText: アプリバージョンアップ", screen);
		// Unlike the other error dialogs, closing this one leaves the player in Navigation.
		Assert.Contains("--- scene Navigation", run.Do("call ModalCommon.OnClickCloseButton", "wait 1"));
	}
}
