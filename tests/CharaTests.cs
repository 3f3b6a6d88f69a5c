/*
 * Exercises the character screens through a scripted GameRun: list and sort, strengthen, limit
 * break, evolve, sell, spheres, party edit and the book. Results are checked against both the
 * screen text and the store's user_pawn rows and user data. Most tests begin with the takeover
 * helper, which seeds pawns and spheres on the server and then signs the device in through the
 * title screen's takeover dialog. Row, Icon and Pawn locate the table cell, icon button or store
 * row that an assertion needs. Gold checks start from 50000: selling brings it to 50100 and then
 * 50400, strengthening to 35000, and evolving to 47000.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class CharaTests : IDisposable
{
	// the game keeps the device's last login bonus day in a static: the next test's new device must not inherit it
	public void Dispose() => DataManager.login_bonus_datetime = 0;

	/// <summary>Alice (seeded, tutorial done) takes her account over onto this device, which already showed today's login bonus;
	/// besides Knight Rosa and Aqua (her party) and Flare at its max level (her favourite; it evolves with a Gift Egg) she is
	/// given a Gift Egg, a Fire Imp, eleven Slimes and three spheres.</summary>
	static GameRun Alice(out JObject alice, Action<JObject> before = null)
	{
		// A fresh temp folder with a random name per run keeps each test's PlayerPrefs file apart
		// from the others.
		var folder = Path.Combine(Path.GetTempPath(), "privefen-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		// PlayerPrefs.tsv holds one key and value per line, separated by a tab. LOGIN_BONUS is set
		// four hours before now.
		File.WriteAllText(Path.Combine(folder, "PlayerPrefs.tsv"), "LOGIN_BONUS\t" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 4 * 3600) + "\n");
		var run = new GameRun(folder);
		var s = run.Server.Store;
		alice = s.User(1);
		// The takeover code stored here is the one typed into the dialog below, so the takeover
		// succeeds.
		alice["migration_code"] = "12345678";
		foreach (var id in new[] { 12, 21 }.Concat(Enumerable.Repeat(20, 11))) s.AddPawn(alice, id);
		foreach (var id in new[] { 1, 2, 3 }) s.Grant(alice, "sphere", id, 1);
		// before runs after the grants but before the takeover, so its changes are already in the
		// data the client loads.
		before?.Invoke(alice);
		var screen = run.Do("call Title.OnTappedButtonTakeover", "set userCodeText 100000001", "set takeoverCodeText 12345678", "tap positiveButton", "call ModalCommon.OnClickCloseButton", "wait 2");
		// The information list and limited shop modals do not always appear, so each is dismissed
		// only when the screen shows it. That leaves the hub ready for the test's first tap.
		if (screen.Contains("modal ModalInformationList")) screen = run.Do("tap negativeButton");
		if (screen.Contains("modal ModalLimitedShop")) run.Do("tap negativeButton");
		return run;
	}

	/// <summary>The active cell of a character table showing the row.</summary>
	static T Row<T>(int row) where T : UnityEngine.Component =>
		UnityEngine.StandIn.Player.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).First(c => c != null && ((dynamic)c).DataIndex == row);

	/// <summary>The character list's icon in the row and column tapped (its prefab wires the icon to the cell).</summary>
	static string Pick(GameRun run, int row, int column) => run.Do($"call SelectCharaTableViewCell#{row}.OnClickedCharaIcon {column}");

	/// <summary>The sphere list's sphere in the first row and the column tapped, as Pick.</summary>
	static string Sphere(GameRun run, int column) => run.Do($"call SelectSphereTableViewCell#0.OnClickedSphere {column}");

	/// <summary>
	/// Finds the icon's Button under charasN/CharaIcon/iconImage in a table cell. Tests read its
	/// interactable flag to see which characters may be chosen.
	/// </summary>
	static UnityEngine.UI.Button Icon(UnityEngine.Component cell, int column) =>
		cell.transform.Find("charas" + column + "/CharaIcon/iconImage").GetComponent<UnityEngine.UI.Button>();

	/// <summary>
	/// Returns the first of user 1's rows with that pawn id. With duplicates such as the Slimes,
	/// only the first row is returned.
	/// </summary>
	static JObject Pawn(GameRun run, int pawnId) => run.Server.Store.Rows("user_pawn").First(p => (int)p["user_id"] == 1 && (int)p["pawn_id"] == pawnId);

	[Fact]
	public void ListSortedByLevelThenDetailAndFavourite()
	{
		using var run = Alice(out _);
		// Opens the list and the sort modal, then turns on the third sort toggle.
		var screen = run.Do("tap ButtonChara", "tap buttonCharaList", "tap ImageWindowSort", "call ModalSelectSort.OnClickToggleSort3 True");
		Assert.Contains("TextSortTitle: レベル", screen);
		Assert.Contains("charaCountText: 16 / 50", screen);
		// Carriage returns are removed so the consecutive numberText lines match in order, which
		// checks the sort order and not just the values.
		Assert.Contains("numberText: :@\ntext numberText: :20\ntext numberText: :15", screen.Replace("\r", ""));

		screen = Pick(run, 0, 0);
		Assert.Contains("TextCharacterName: Flare", screen);
		Assert.Contains("Text: 解除", screen);

		screen = run.Do("tap favoriteButton");
		Assert.Contains("Text: お気に入り", screen);
		// Tapping favourite on a favourite clears the flag, and the store's is_favorite for pawn 1
		// becomes false.
		Assert.False((bool)Pawn(run, 1)["is_favorite"]);
	}

	[Fact]
	public void StrengthenRefusesPartyFavouriteAndAnEleventhMaterialThenLevelsUp()
	{
		using var run = Alice(out var alice);
		run.Do("tap ButtonChara", "tap buttonStrengthen");
		// Chooses the base from row 0, column 3, then opens the first material slot.
		Pick(run, 0, 3);
		var screen = run.Do("call CharaStrengthen.OnTappedMaterialButton 0");
		var first = Row<SelectMaterialCharaTableViewCell>(0);
		Assert.False(Icon(first, 0).interactable);	// Flare, favourite
		Assert.False(Icon(first, 1).interactable);	// Knight Rosa, in the party
		Assert.True(Icon(first, 2).interactable);	// Fire Imp
		// Eleven icons are tapped, but the selection stays at the maximum count, so the last tap
		// is refused.
		foreach (var (row, column) in new[] { (0, 2), (0, 3), (0, 4), (1, 0), (1, 1), (1, 2), (1, 3), (1, 4), (2, 0), (2, 1), (2, 2) })
			screen = run.Do($"call SelectMaterialCharaTableViewCell#{row}.OnClickedCharaIcon {column}");
		Assert.Equal(Constants.MAX_MATERIALS_FOR_STRENGTHEN, DataManager.SelectMaterialCharaList.Count);
		Assert.Contains("expValueText: 1000", screen);
		Assert.Contains("needGoldText: 15000", screen);

		screen = run.Do("call SelectMaterialChara.ClickOkButton");
		Assert.Contains("TextCharaName: Aqua", screen);
		Assert.Contains("TextResultLevel: Lv：15 → <color=#FF78B4>16</color>", screen);

		// The level change is confirmed only after the animation reports it has finished.
		screen = run.Do("call CharaStrengthen.OnClickStrengthen", "tap BtnFinish", "call CharaStrengthenAnim.OnAllFinished");
		Assert.Contains("TextValueBefore: 15\ntext TextValueAfter: <color=#FF78B4>16</color>", screen.Replace("\r", ""));
		Assert.Equal(16, (int)Pawn(run, 2)["level_normal"]);
		// Gold falls from 50000 by the 15000 shown as needed, leaving 35000. Only two Slime rows
		// remain, so the used materials are deleted from the store.
		Assert.Equal(35000, (int)alice["data"]["gold"]);
		Assert.Equal(2, run.Server.Store.Rows("user_pawn").Count(p => (int)p["pawn_id"] == 20));
	}

	[Fact]
	public void AStrengthenReachingTheFullLimitGrantsTheSphereItAnnounces()
	{
		using var run = Alice(out _);
		foreach (var slime in run.Server.Store.Rows("user_pawn").Where(p => (int)p["pawn_id"] == 20)) slime["limit_rate"] = 950;	// eighteen Slimes strengthened into each
		// Both the base and the material are taken from column 4, the Slime position in the first
		// row.
		var screen = run.Do("tap ButtonChara", "tap buttonStrengthen", "call SelectCharaTableViewCell#0.OnClickedCharaIcon 4", "call CharaStrengthen.OnTappedMaterialButton 0",
			"call SelectMaterialCharaTableViewCell#0.OnClickedCharaIcon 4", "call SelectMaterialChara.ClickOkButton");
		Assert.Contains("TextResultLimit: リミット：95.0% → <color=#FF78B4>100.0</color>%", screen);
		screen = run.Do("call CharaStrengthen.OnClickStrengthen", "tap BtnFinish", "call CharaStrengthenAnim.OnAllFinished", "wait 1");
		Assert.Contains("titleText: リミット100%達成!", screen);
		Assert.Contains("Text: <color=#ffcc00>Attack Orb</color>", screen);
		// The announced sphere is added to the three granted ones, so the sphere list counts 4.
		Assert.Contains("sphereCountText: 4 / 30", run.Do("call ModalCommon.OnClickCloseButton", "tap ButtonChara", "tap buttonSphereSell"));
	}

	[Fact]
	public void EvolveIsRefusedWithoutItsMaterialThenEvolvesOnceOwned()
	{
		// This run skips the takeover helper, so the user owns no Gift Egg. Tapping the disabled
		// button makes Do throw an Exception with that message.
		using (var seeded = new GameRun())
		{
			seeded.EnterHub();	// the seed: Alice's Flare evolves with a Gift Egg, which she does not own
			var refused = seeded.Do("tap ButtonChara", "tap buttonEvolution", "call SelectCharaTableViewCell#0.OnClickedCharaIcon 0");
			Assert.Contains("numberText: <color=#FF4B4B>0@</color>", refused);
			Assert.Contains("evolveButton(off)", refused);
			Assert.Equal("evolveButton is not interactable", Assert.Throws<Exception>(() => seeded.Do("tap evolveButton")).Message);
		}
		using var run = Alice(out var alice);	// given one
		var screen = run.Do("tap ButtonChara", "tap buttonEvolution", "call SelectCharaTableViewCell#0.OnClickedCharaIcon 0");
		Assert.Contains("numberText: <color=#FFFFFF>1@</color>", screen);
		Assert.Contains("goldText: 3000", screen);
		screen = run.Do("call CharaEvolution.OnClickEvolution", "tap BtnFinish", "call CharaEvolutionAnim.OnAllFinished");
		Assert.Contains("TextCharaName: Flare Plus", screen);
		// Pawn 11 now belongs to user 1 and pawn 12 no longer exists, so the evolved character
		// takes the pre-evolution one's place. Gold falls from 50000 by the 3000 shown, leaving
		// 47000.
		Assert.Equal(11, (int)Pawn(run, 11)["pawn_id"]);
		Assert.DoesNotContain(run.Server.Store.Rows("user_pawn"), p => (int)p["pawn_id"] == 12);
		Assert.Equal(47000, (int)alice["data"]["gold"]);
	}

	[Fact]
	public void SellCharactersWithTheirPriceConfirmedThenASphere()
	{
		using var run = Alice(out var alice);
		run.Do("tap ButtonChara", "tap buttonCharaSell");
		var first = Row<SelectMaterialCharaTableViewCell>(0);
		Assert.False(Icon(first, 0).interactable);	// Flare, favourite
		Assert.False(Icon(first, 3).interactable);	// Aqua, in the party
		// Two material icons are chosen, and OK opens the sale confirmation with their combined
		// price.
		var screen = run.Do("call SelectMaterialCharaTableViewCell#0.OnClickedCharaIcon 2", "call SelectMaterialCharaTableViewCell#0.OnClickedCharaIcon 4", "call SelectMaterialChara.ClickOkButton");
		Assert.Contains("modal ModalConfirmCharaSell", screen);
		Assert.Contains("goldText: <color=#FFE650>100</color>", screen);
		screen = run.Do("tap positiveButton");
		Assert.Contains("2体のキャラクターとお別れしました。", screen);
		Assert.Equal(50100, (int)alice["data"]["gold"]);
		// The sale adds the 100 shown to 50000, giving 50100, and removes two of the sixteen rows,
		// leaving 14.
		Assert.Equal(14, run.Server.Store.Rows("user_pawn").Count(p => (int)p["user_id"] == 1));

		run.Do("call ModalCommon.OnClickCloseButton", "tap ButtonChara", "tap buttonSphereSell");
		screen = Sphere(run, 0);
		Assert.Contains("explainBodyText: Attack +10%", screen);
		Assert.Contains("goldText: <color=#FFE650>300</color>", screen);
		// The sphere sale adds 300, giving 50400, and the sphere count falls from 3 to 2.
		screen = run.Do("tap positiveButton", "call ModalCommon.OnClickCloseButton");
		Assert.Contains("sphereCountText: 2 / 30", screen);
		Assert.Equal(50400, (int)alice["data"]["gold"]);
	}

	[Fact]
	public void SpheresEquippedReplacedInTheirGroupAndRemoved()
	{
		using var run = Alice(out _);
		run.Do("tap ButtonChara", "tap buttonCharaList");
		Pick(run, 0, 0);
		// Switches the detail to the right tab and opens the first sphere slot.
		run.Do("call CharaDetail.onTappedCharaToggle ToggleRight True", "tap ButtonEquip1");
		var screen = Sphere(run, 0);
		Assert.Contains("TextSphere: Attack +10%\ntext TextSphere: 装備なし", screen.Replace("\r", ""));
		var flare = Pawn(run, 1);
		// Records the first slot's sphere id so that after the swap it can be compared with the
		// second slot's.
		int attack = (int)flare["sphere1_id"];

		run.Do("tap ButtonEquip2");
		// Choosing a sphere of the same category as the one in slot 1 asks for confirmation.
		// Accepting clears slot 1 and fills slot 2 with a different sphere.
		screen = Sphere(run, 1);
		Assert.Contains("同じカテゴリのスフィアを", screen);
		Assert.Contains("currentSphereBodyText: <color=#FFE650>Attack +10%</color>", screen);
		screen = run.Do("tap positiveButton");
		Assert.Contains("TextSphere: 装備なし\ntext TextSphere: HP +10%", screen.Replace("\r", ""));
		Assert.Equal(0, (int)flare["sphere1_id"]);
		Assert.NotEqual(attack, (int)flare["sphere2_id"]);

		run.Do("tap ButtonEquip2");
		// Tapping the equipped sphere's position again removes it, leaving both slots empty.
		screen = Sphere(run, 0);
		Assert.Contains("TextSphere: 装備なし\ntext TextSphere: 装備なし", screen.Replace("\r", ""));
		Assert.Equal(0, (int)flare["sphere2_id"]);
	}

	[Fact]
	public void PartyMemberAddedWithinTheCostLimitIsSavedOnLeaving()
	{
		// The cost limit is set to 20 through before, so it is in the data the takeover loads.
		using var run = Alice(out var alice, a => a["data"]["capacity_cost"] = 20);
		var screen = run.Do("tap ButtonChara", "tap buttonEdit");
		Assert.Contains("partyNumberText: <color=#FFE650>パーティ1</color>\ntext partyCostText: (コスト15/20)", screen.Replace("\r", ""));
		// Opens the third member slot of party 1 for replacement.
		screen = run.Do("call EditPartyPagingScrollViewCell.OnPressCell 2");
		Assert.Contains("TextTitle: パーティ入れ替え", screen);
		var first = UnityEngine.StandIn.Player.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<SelectCharaTableViewCell>()).First(c => c != null && c.DataIndex == 0);
		Assert.False(Icon(first, 0).interactable);	// Flare costs 6, 5 remain
		Assert.True(Icon(first, 4).interactable);	// a Slime costs 3
		// Adding a Slime brings the cost from 15 to 15 + 3 = 18.
		screen = Pick(run, 0, 4);
		Assert.Contains("partyCostText: (コスト18/20)", screen);

		run.Do("tap ButtonBack");
		var team = run.Server.Store.Team(1, 1).Select(t => (int)t["user_pawn"]["pawn_id"]).ToList();
		// Leaving the screen saves party 1 to the store in slot order.
		Assert.Equal(new[] { 6, 2, 20 }, team);
	}

	[Fact]
	public void BookShowsRegisteredCharactersAndSilhouettesThenADetail()
	{
		using var run = Alice(out _);
		var screen = run.Do("tap ButtonChara", "tap buttonBook");
		// The book lists entries in number order and includes characters never owned, which appear
		// as silhouettes.
		Assert.Contains("numberText: n12\ntext numberText: n20\ntext numberText: n21\ntext numberText: n22\ntext numberText: n23", screen.Replace("\r", ""));
		var first = UnityEngine.StandIn.Player.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<CharaBookTableViewCell>()).First(c => c != null && c.DataIndex == 0);
		Assert.True(Icon(first, 2).interactable);	// Fire Imp, owned
		Assert.False(Icon(first, 3).interactable);	// Ice Wolf, never owned: a silhouette
		// Opening the first icon shows its detail in the book view.
		screen = run.Do("call CharaBookTableViewCell.OnClickedCharaIcon 0");
		Assert.Contains("titleText: キャラ図鑑", screen);
		Assert.Contains("TextCharacterName: Gift Egg", screen);
	}
}
