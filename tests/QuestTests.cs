using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class QuestTests : System.IDisposable
{
	// the game's statics outlive a run in the test process: the next test starts as a fresh app (no login bonus seen, no helper chosen)
	public void Dispose() => FreshApp();
	static void FreshApp()
	{
		DataManager.login_bonus_datetime = 0;
		DataManager.Helper_User = null;
	}

	/// <summary>A user past the tutorial: signs up, plays both tutorial battles, starts again (signs in), closes the login
	/// bonus and the news: the home page.</summary>
	static GameRun Veteran()
	{
		FreshApp();
		string folder;
		using (var first = new GameRun())
		{
			folder = first.DataFolder;
			first.PlayTutorial();
		}
		var run = new GameRun(folder);
		for (var screen = run.Do("call Title.OnTappedButtonStart", "wait 1"); screen.Contains("modal ModalLoginBonus") || screen.Contains("modal ModalInformationList");)
			screen = run.Do("tap positiveButton");
		return run;
	}

	static JObject Me(GameRun run) => run.Server.Store.Rows("user").First(u => (string)u["name"] == "Hanako");

	const string ToStage = "call Quest.OnClickNormalQuestButton|call SelectChapterTableViewController.OnPressCell 0|call SelectEpisodeTableViewController.OnPressCell 0";

	[Fact]
	public void NormalLevelOpensOnlyAfterEasyIsClearedAndEventQuestLeadsToHelpers()
	{
		using var run = Veteran();
		// the tutorial cleared the first stage's easy level: its normal level is open, the hard one waits for normal
		var screen = run.Do(("call Navigation.OnTappedButtonQuest|" + ToStage + "|call SelectNormalStageTableViewController.OnPressCell 0").Split('|'));
		Assert.Contains("modal ModalSelectQuestLevel", screen);
		Assert.Contains("TextLevel: 初級", screen);
		Assert.Contains("TextVitalValue: 3", screen);
		Assert.Contains("TextBattleCountValue: 3", screen);
		Assert.Contains("TextLevel: 中級", screen);
		Assert.DoesNotContain("上級", screen);

		Assert.DoesNotContain("modal ModalSelectQuestLevel", run.Do("tap closeButton"));
		screen = run.Do("call Navigation.OnTappedButtonQuest", "call Quest.OnClickEventQuestButton", "call SelectEventTableViewController.OnPressCell 0");
		Assert.Contains("TextTitleBody: <color=#FFE650>Golem Festival</color>", screen);
		screen = run.Do("call SelectEventStageTableViewController.OnPressCell 0");
		Assert.Contains("helperNameText: Alice", screen);
		Assert.Equal(10000, DataManager.SelectedChapterNo);
	}

	[Fact]
	public void StartIsRefusedForARestrictionAndLowStaminaThenCrystalsRecoverItAndTheBattleStarts()
	{
		using var run = Veteran();
		// stage 2 only lets water characters out: the starter party is refused with the quest's condition
		var screen = run.Do(("call Navigation.OnTappedButtonQuest|" + ToStage + "|call SelectNormalStageTableViewController.OnPressCell 1|call ModalSelectQuestLevel.OnClickLevelButton 0|wait 1|call SelectHelperTableViewController.OnPressCell 0|tap ButtonStart").Split('|'));
		Assert.Contains("水属性のキャラクターのみ出撃できます", screen);
		Assert.Contains("--- scene Navigation", screen);

		var data = (JObject)Me(run)["data"];
		int max = (int)data["stamina_max"];
		data["stamina"] = 1;
		data["recovered_at"] = PriveFen.Server.Store.Now + (max - 1) * 300;	// one point of the most, the rest coming back one a 5 minutes
		int crystals = (int)data["crystal_free"];
		screen = run.Do(("call ModalCommon.OnClickCloseButton|call Navigation.OnTappedButtonQuest|" + ToStage + "|call SelectNormalStageTableViewController.OnPressCell 0|call ModalSelectQuestLevel.OnClickLevelButton 0|wait 1|call SelectHelperTableViewController.OnPressCell 0|tap ButtonStart").Split('|'));
		Assert.Contains("modal ModalCommon", screen);
		Assert.Contains("--- scene Navigation", screen);

		screen = run.Do("tap positiveButton", "wait 2");
		Assert.Contains("--- scene Battle", screen);
		Assert.Contains("floorText: バトル 1/3", screen);
		Assert.True((int)data["crystal_free"] < crystals);
		Assert.Equal(max - 3, (int)data["stamina"]);
	}

	[Fact]
	public void AQuestIsPlayedOnTheBoardToItsResultPagesAndBackToTheHub()
	{
		using var run = Veteran();
		int gold = (int)Me(run)["data"]["gold"];
		var screen = run.Do(("call Navigation.OnTappedButtonQuest|" + ToStage + "|call SelectNormalStageTableViewController.OnPressCell 0|call ModalSelectQuestLevel.OnClickLevelButton 0|wait 1|call SelectHelperTableViewController.OnPressCell 3|tap ButtonStart|wait 3").Split('|'));
		Assert.Contains("floorText: バトル 1/3", screen);
		// press and release on three pieces of the bottom rows (each clears its same-colour group), then the turn resolves
		string header = screen;
		for (int turn = 0; turn < 12 && !screen.Contains("--- scene Result"); turn++)
			if ((screen = run.Do("press 375 270", "release 375 270", "press 473 300", "release 473 300", "press 277 300", "release 277 300", "wait 8")).Contains("--- scene Battle")) header = screen;
		Assert.Contains("--- scene Result", screen);
		Assert.Contains("TextQuestName: Forest Path", screen);
		Assert.Contains("itemText: 1", header);	// the dropped character, counted in the battle's header
		Assert.Contains("experience: <color=#ffcc00>100</color>", run.Do("wait 3"));
		Assert.Contains("levelText:", run.Do("tap ButtonNext", "wait 3"));
		// the dropped Gift Egg is one the starter party holds: the bonus page opens no new-character page
		Assert.DoesNotContain("TextCharacterName", run.Do("tap ButtonNext", "wait 3"));
		screen = run.Do("tap ButtonNext", "wait 3");
		Assert.Contains("TextHelperName: Dave", screen);
		Assert.Contains("bodyText: フレンド申請しました。", run.Do("tap ButtonRequestFriend"));
		int dave = (int)run.Server.Store.Rows("user").First(u => (string)u["name"] == "Dave")["id"];
		Assert.Contains(run.Server.Store.Rows("friend_request"), r => (int)r["user_id_from"] == (int)Me(run)["id"] && (int)r["user_id_to"] == dave);
		Assert.Contains("--- scene Navigation", run.Do("call ModalCommon.OnClickCloseButton", "wait 2"));
		Assert.True((int)Me(run)["data"]["gold"] > gold);
		Assert.Equal("easy", (string)Me(run)["cleared"]["1"][0]);
	}

	[Fact]
	public void GameOverContinuesWithACrystalThenThePauseMenuSetsTheVolumeAndGivesUp()
	{
		using var run = Veteran();
		var data = (JObject)Me(run)["data"];
		int crystals = (int)data["crystal_free"];
		var screen = run.Do(ToFortress.Split('|'));
		var ctrl = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.BasePuzzleController>();
		var helper = ctrl.GetCharaList()[5].AllyStatusData;
		for (int turn = 0; turn < 6 && !screen.Contains("modal ModalConfirmContinue"); turn++)
			screen = run.Do("press 375 270", "release 375 270", "wait 10");
		Assert.Contains("bodyText: コンティニューしますか？", screen);

		screen = run.Do("tap positiveButton", "wait 2");
		Assert.DoesNotContain("modal ModalConfirmContinue", screen);
		Assert.Equal(crystals - 1, (int)data["crystal_free"]);
		// the helper comes back as it started, its leader skill's HP boost not taken twice
		Assert.Equal(helper.maxHp, ctrl.GetCharaList()[5].AllyStatusData.maxHp);

		// revived, the party faces the golem again: the pause menu sets the music volume and gives up
		screen = run.Do("tap menuButton");
		Assert.Contains("modal ModalQuestGameMenu", screen);
		Assert.Contains("battleCountText: 1 / 1", screen);
		run.Do("call ModalQuestGameMenu.OnBGMSlide 0.25");
		Assert.Equal(0.25f, SoundManager.Instance.Volume.bgmVolume);
		screen = run.Do("tap positiveButton");
		Assert.Contains("titleText: ギブアップ", screen);
		screen = run.Do("call ModalCommon.OnClickPositiveButton", "wait 3");
		Assert.Contains("--- scene Navigation", screen);
		Assert.Empty(run.Server.Store.Rows("quest_play"));
	}

	[Fact]
	public void GameOverWithoutCrystalsOffersTheCrystalShopThenGivesUp()
	{
		using var run = Veteran();
		// the gacha's eleven and then three more take all sixty crystals
		run.Do("tap ButtonGacha", "tap ButtonRight", "tap positiveButton", "wait 1", "tap BtnTap", "tap BtnTap", "call GachaAnim.OnAllFinished", "wait 3", "tap ButtonHome");
		for (int draw = 0; draw < 3; draw++)
			run.Do("tap ButtonGacha", "tap ButtonLeft", "tap positiveButton", "wait 1", "tap BtnTap", "tap BtnTap", "call GachaAnim.OnAllFinished", "wait 3", "tap ButtonHome");
		Assert.Equal(0, (int)Me(run)["data"]["crystal_free"]);
		var screen = run.Do(ToFortress.Split('|'));
		for (int turn = 0; turn < 6 && !screen.Contains("modal ModalConfirmContinue"); turn++)
			screen = run.Do("press 375 270", "release 375 270", "wait 10");
		Assert.Contains("titleText: クリスタル不足", run.Do("tap positiveButton", "wait 2"));
		screen = run.Do("tap positiveButton", "wait 2");
		Assert.Contains("modal ModalCrystalShop", screen);
		Assert.Contains("purchasePriceText: 120円", screen);
		screen = run.Do("tap negativeButton", "wait 2", "tap negativeButton", "wait 2");
		Assert.Contains("titleText: ギブアップ", screen);
		Assert.Contains("--- scene Navigation", run.Do("tap positiveButton", "wait 4"));
		Assert.Equal(0, (int)Me(run)["data"]["crystal_free"]);
	}

	[Fact]
	public void AnEnemySkillPlacesWallsFrozenPiecesAndABombOnTheBoard()
	{
		using var run = Veteran();
		foreach (var enemy in run.Server.Store.Rows("pool", "pool_id", 1)) { enemy["skill"] = JArray.Parse("[{\"id\":9}]"); enemy["vitality"] = 99999; }	// Frost Trap every other turn
		var screen = run.Do(ToBattle.Split('|'));
		var ctrl = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.BasePuzzleController>();
		System.Collections.Generic.List<Dorroto.PriveFenClient.PuzzleGame.Piece> Board() => ctrl.pieceObjs.Cast<UnityEngine.GameObject>().Where(g => g != null).Select(g => g.GetComponent<Dorroto.PriveFenClient.PuzzleGame.Piece>()).ToList();
		Assert.DoesNotContain(Board(), p => p.colorIndex >= 7 || p.isFreeze);
		for (int turn = 0; turn < 2; turn++) run.Do("press 375 270", "release 375 270", "wait 12");
		var board = Board();
		Assert.Equal(4, board.Count(p => p.colorIndex == 7));	// two walls from each of the floor's two enemies
		Assert.Equal(2, board.Count(p => p.colorIndex == 8));
		Assert.Equal(4, board.Count(p => p.isFreeze));
	}

	[Fact]
	public void AnInterruptedQuestIsResumedAfterARestart()
	{
		string folder;
		using (var run = Veteran())
		{
			folder = run.DataFolder;
			run.Do(("call Navigation.OnTappedButtonQuest|" + ToStage + "|call SelectNormalStageTableViewController.OnPressCell 0|call ModalSelectQuestLevel.OnClickLevelButton 0|wait 1|call SelectHelperTableViewController.OnPressCell 0|tap ButtonStart|wait 3").Split('|'));
			Assert.Contains("--- scene Battle", run.Do("press 375 270", "release 375 270", "wait 10"));
		}
		FreshApp();
		using var again = new GameRun(folder);
		var screen = again.Do("call Title.OnTappedButtonStart", "wait 2");
		Assert.Contains("titleText: クエスト再開", screen);
		Assert.Contains("--- scene Battle", again.Do("tap positiveButton", "wait 2"));
		Assert.Single(again.Server.Store.Rows("quest_play"));
	}

	[Fact]
	public void AnInterruptedEventQuestWhoseEventIsOverIsNotResumed()
	{
		string folder;
		using (var run = Veteran())
		{
			folder = run.DataFolder;
			run.Do("call Navigation.OnTappedButtonQuest", "call Quest.OnClickEventQuestButton", "call SelectEventTableViewController.OnPressCell 0", "call SelectEventStageTableViewController.OnPressCell 0", "call SelectHelperTableViewController.OnPressCell 0", "tap ButtonStart", "wait 3");
			Assert.Contains("--- scene Battle", run.Do("press 375 270", "release 375 270", "wait 10"));
		}
		FreshApp();
		using var again = new GameRun(folder);
		again.Server.Store.Remove("episode", e => (int)e["id"] == 2);	// Golem Festival is over: the quest list no longer holds it
		var screen = again.Do("call Title.OnTappedButtonStart", "wait 2");
		Assert.Contains("bodyText: 対象クエストの開催期間が終了したため / 再開することができません。", screen);
		Assert.Contains("--- scene Navigation", again.Do("call ModalCommon.OnClickCloseButton", "wait 2"));
	}

	[Fact]
	public void ANewUserPlaysBothTutorialBattlesFromTheWelcomeAndEndsInTheHub()
	{
		FreshApp();
		using var run = new GameRun();
		run.SignUp();
		// stage 1 (attack, heal, combo) with the leader lent as the helper, then its results
		Assert.Contains("--- scene Result", run.PlayTutorialBattle());
		var screen = run.Do("wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 5");
		Assert.Contains("mainText: 良い調子だね！", screen);
		Assert.Contains("playerRankText: 2", screen);	// the rank-up its result page congratulates on
		Assert.Equal(50, (int)Me(run)["tutorial_progress"]);
		// stage 2 (miracle piece, attributes, skill) from the tutorial quest with a chosen helper
		run.Do("tap positiveButton", "wait 2", "tap questButton", "wait 3", "tap positiveButton", "wait 2", "call SelectHelperTableViewController.OnPressCell 0", "wait 3", "tap ButtonStart");
		Assert.Equal(Constants.TutorialNum.STAGE_2, DataManager.TutorialNum);
		Assert.Contains("TextQuestName: Golem Cave", run.PlayTutorialBattle());
		screen = run.Do("wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3", "tap ButtonNext", "wait 3");
		Assert.Contains("mainText: お疲れさま！", screen);
		// the tutorial is over: the hub greets with the login bonus instead of another lesson battle
		Assert.Contains("modal ModalLoginBonus", run.Do("tap ButtonNext", "wait 3"));
		Assert.Equal(100, (int)Me(run)["tutorial_progress"]);
		Assert.False(DataManager.IsTutorial);
	}

	const string ToBattle = "call Navigation.OnTappedButtonQuest|" + ToStage + "|call SelectNormalStageTableViewController.OnPressCell 0|call ModalSelectQuestLevel.OnClickLevelButton 0|wait 1|call SelectHelperTableViewController.OnPressCell 0|tap ButtonStart|wait 6";
	// the seed's Golem Fortress (after Forest Path and Golem Cave, which the tutorial cleared): its golem fells a character a turn
	const string ToFortress = "call Navigation.OnTappedButtonQuest|" + ToStage + "|call SelectNormalStageTableViewController.OnPressCell 2|call ModalSelectQuestLevel.OnClickLevelButton 0|wait 1|call SelectHelperTableViewController.OnPressCell 0|tap ButtonStart|wait 6";

	[Fact]
	public void ADragOffTheBoardClearsNothingAndADragOntoAnotherPieceClearsThatOnesGroup()
	{
		using var run = Veteran();
		run.Do(ToBattle.Split('|'));
		var pieces = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.BasePuzzleController>().pieceObjs;
		UnityEngine.GameObject pressed = pieces[3, 0], dropped = pieces[4, 0];
		run.Do("press 375 270", "drag 375 1300", "release 375 1300", "wait 1");
		Assert.Same(pressed, pieces[3, 0]);
		Assert.Same(dropped, pieces[4, 0]);
		run.Do("press 375 270", "drag 473 324", "release 473 324", "wait 1");
		Assert.NotSame(dropped, pieces[4, 0]);
	}

	[Fact]
	public void ThreeGroupsAreClearedWithinOneTurn()
	{
		using var run = Veteran();
		run.Do(ToBattle.Split('|'));
		var pieces = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.BasePuzzleController>().pieceObjs;
		var tapped = new[] { pieces[3, 0], pieces[4, 0], pieces[2, 0] };
		run.Do("press 375 270", "release 375 270", "press 473 300", "release 473 300", "press 277 300", "release 277 300");
		// the turn's time gauge, started by the first group, still shows most of its five seconds
		Assert.True(UnityEngine.GameObject.Find("imageTimeAmount").GetComponent<UnityEngine.UI.Image>().fillAmount > 0.8f);
		Assert.DoesNotContain(pieces[3, 0], tapped);
		Assert.DoesNotContain(pieces[4, 0], tapped);
		Assert.DoesNotContain(pieces[2, 0], tapped);
	}

	[Fact]
	public void TappingAnEnemyMarksItAsTheTargetAndASecondTapUnmarksIt()
	{
		using var run = Veteran();
		run.Do(ToBattle.Split('|'));
		var enemies = UnityEngine.Object.FindObjectsOfType<Dorroto.PriveFenClient.PuzzleGame.Enemy>();
		run.Do("press " + Program.At(enemies[1]), "release " + Program.At(enemies[1]));
		Assert.True(enemies[1].IsShowTargetMaker());
		Assert.False(enemies[0].IsShowTargetMaker());
		// a second tap on it takes the marker off again (the target goes back to the first enemy)
		run.Do("press " + Program.At(enemies[1]), "release " + Program.At(enemies[1]));
		Assert.False(enemies[1].IsShowTargetMaker());
	}

	/// <summary>The first party member with its skill gauge full (a skill needs one piece in this test), the board ready again.</summary>
	static Dorroto.PriveFenClient.PuzzleGame.Character SkillReady(GameRun run)
	{
		foreach (var skill in run.Server.Store.Rows("skill")) skill["data"]["piece_count"] = 1;
		run.Do(ToBattle.Split('|'));
		var ally = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.Character>();
		var ctrl = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.BasePuzzleController>();
		for (int turn = 0; turn < 8 && !ally.IsSkillMax(); turn++)
			run.Do("press 375 270", "release 375 270", "wait 10");
		for (int w = 0; w < 15 && !ctrl.IsOperatable(); w++) run.Do("wait 1");
		return ally;
	}

	[Fact]
	public void AFullSkillGaugeFiresTheAllysSkillWhenTapped()
	{
		using var run = Veteran();
		var ally = SkillReady(run);
		Assert.True(ally.IsSkillMax());
		run.Do("tap characters0/SkillTrigger", "wait 5");
		Assert.False(ally.IsSkillMax());
	}

	[Fact]
	public void AnAllysHealSkillHealsThePartyAndAnEnemySealsASkill()
	{
		using var run = new GameRun();
		run.EnterHub();
		run.Do(ToBattle.Split('|'));
		var ctrl = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.BasePuzzleController>();
		var party = ctrl.GetCharaList();
		// the floor's enemies hit the helper, then a blue group fills Aqua's gauge (Healing Rain, 3 pieces)
		run.Do("press 375 270", "release 375 270", "wait 10");
		var blue = ctrl.pieceObjs.Cast<UnityEngine.GameObject>().First(g => g != null && g.GetComponent<Dorroto.PriveFenClient.PuzzleGame.Piece>().colorIndex == 1);
		run.Do("press " + Program.At(blue.transform), "release " + Program.At(blue.transform), "wait 10");
		Assert.True(party[5].AllyStatusData.hp < party[5].AllyStatusData.maxHp);
		for (int w = 0; w < 15 && !ctrl.IsOperatable(); w++) run.Do("wait 1");
		run.Do("tap characters1/SkillTrigger");
		Assert.Contains("damageText: 672", run.Do("wait 0.5"));
		Assert.Equal(party[5].AllyStatusData.maxHp, party[5].AllyStatusData.hp);
		// a later floor's Slime seals an ally's skill with Chain Bind
		var screen = "";
		for (int turn = 0; turn < 4 && !screen.Contains("skillText: Chain Bind"); turn++) screen = run.Do("press 375 270", "release 375 270", "wait 10");
		Assert.Contains("skillText: Chain Bind！", screen);
		Assert.DoesNotContain("error:", screen + run.Do("wait 2"));
	}

	[Fact]
	public void AHelpersSkillOnAllEnemiesShowsAndCountsEachOnesOwnDamage()
	{
		using var run = new GameRun();
		run.EnterHub();
		foreach (var skill in run.Server.Store.Rows("skill")) skill["data"]["piece_count"] = 1;
		run.Do(ToBattle.Split('|'));
		var ctrl = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.BasePuzzleController>();
		var helper = ctrl.GetCharaList()[5];
		for (int turn = 0; turn < 8 && !helper.IsSkillMax(); turn++) run.Do("press 375 270", "release 375 270", "wait 10");
		for (int w = 0; w < 15 && !ctrl.IsOperatable(); w++) run.Do("wait 1");
		// Mage Iris's Tidal Wave hits the blue Ice Wolf and the green Slime, each for its own damage
		var screen = run.Do("tap characters5/SkillTrigger", "wait 2.5");
		var shown = screen.Split('\n').Where(l => l.StartsWith("text damageText")).Select(l => int.Parse(l.Split(": ")[1])).ToList();
		Assert.Equal(2, shown.Count);
		Assert.NotEqual(shown[0], shown[1]);
		Assert.Equal(shown.Sum(), ctrl.GameData.GetSkillDamage());
	}

	[Fact]
	public void ALongPressOnAnAllyShowsItsSkillDetailUntilReleased()
	{
		using var run = Veteran();
		run.Do(ToBattle.Split('|'));
		var trigger = UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.Character>().transform.Find("SkillTrigger").GetComponent<Dorroto.PriveFenClient.PuzzleGame.LongTap>();
		// the event system's pointer down and up on the ally's skill trigger (the stand-in's pointer reaches 2D colliders only)
		var press = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
		trigger.OnPointerDown(press);
		var screen = run.Do("wait 1");
		Assert.Contains("textCharaName: Flare", screen);
		Assert.Contains("textSkillDescription: Blaze Slash: 3 times attack to single", screen);
		Assert.Contains("textSkillRemainingCount: 発動まであと30ピース", screen);
		trigger.OnPointerUp(press);
		Assert.DoesNotContain("textCharaName", run.Do("wait 1"));
		Assert.True(UnityEngine.Object.FindObjectOfType<Dorroto.PriveFenClient.PuzzleGame.BasePuzzleController>().IsOperatable());
	}
}
