using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class CharaTests
{
	/// <summary>Alice (seeded, tutorial done) takes her account over onto this device, which already showed today's login bonus;
	/// she owns Flare at its max level (evolves with a Gift Egg), a Gift Egg, three Slimes, a Fire Imp and three spheres.</summary>
	static GameRun Alice(out JObject alice)
	{
		var folder = Path.Combine(Path.GetTempPath(), "privefen-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "PlayerPrefs.tsv"), "LOGIN_BONUS\t" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 4 * 3600) + "\n");
		DataManager.IsWelcome = false;	// as in a fresh process (an earlier test may have signed up)
		var run = new GameRun(folder);
		var s = run.Server.Store;
		alice = s.User(1);
		alice["migration_code"] = "12345678";
		s.AddPawn(alice, 1, 20);
		foreach (var id in new[] { 12, 20, 20, 20, 21 }) s.AddPawn(alice, id);
		foreach (var id in new[] { 1, 2, 3 }) s.Grant(alice, "sphere", id, 1);
		run.Do("call Title.OnTappedButtonTakeover", "set userCodeText 100000001", "set takeoverCodeText 12345678", "tap positiveButton", "call ModalCommon.OnClickCloseButton", "wait 2");
		return run;
	}

	static JObject Pawn(GameRun run, int pawnId) => run.Server.Store.Rows("user_pawn").First(p => (int)p["user_id"] == 1 && (int)p["pawn_id"] == pawnId);

	[Fact]
	public void ListSortedByLevelThenDetailAndFavourite()
	{
		using var run = Alice(out _);
		var screen = run.Do("tap ButtonChara", "tap buttonCharaList", "tap ImageWindowSort", "call ModalSelectSort.OnClickToggleSort3 True");
		Assert.Contains("TextSortTitle: レベル", screen);
		Assert.Contains("charaCountText: 8 / 50", screen);
		Assert.Contains("numberText: :20\ntext numberText: :@\ntext numberText: :15", screen.Replace("\r", ""));

		screen = run.Do("call SelectCharaTableViewCell.OnClickedCharaIcon 1");
		Assert.Contains("TextCharacterName: Flare", screen);
		Assert.Contains("Text: お気に入り", screen);

		screen = run.Do("tap favoriteButton");
		Assert.Contains("Text: 解除", screen);
		Assert.True((bool)Pawn(run, 1)["is_favorite"]);
	}
}
