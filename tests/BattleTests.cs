using System.Collections.Generic;
using System.Reflection;
using Dorroto.PriveFenClient.PuzzleGame;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The battle rules through the game's classes, in the order BasePuzzleController calls them.
// With no server data a quest has 5 fire allies and a fire helper (hp 99/888, atk 25) and 5 floors of 3 water enemies (hp 105, def 9).
[Collection("Engine")]
public class BattleTests : System.IDisposable
{
	// the game's statics go back to a fresh start for the tests that follow
	public void Dispose()
	{
		DataManager.InitResponseVariable();
		DataManager.BattleType = Constants.BattleNum.NONE;
		DataManager.Helper_User = null;
		DataManager.QuestKey = null;
		Player.Reset();
	}

	static QuestGameData NewQuest()
	{
		GameRun.FreshStatics();
		Player.Reset();
		DataManager.InitApplicationSetting();
		DataManager.InitResponseVariable();
		DataManager.IsTutorial = false;
		DataManager.BattleType = Constants.BattleNum.NORMAL;
		DataManager.Helper_User = new User_User_TableJson { code = "HELPER1" };
		return new QuestGameData();
	}

	// the progress save that BasePuzzleController.UpdataPuzzleData makes at READY
	static ProgressionPuzzleData Save(QuestGameData game)
	{
		var save = (ProgressionPuzzleData)ScriptableObject.CreateInstance(typeof(ProgressionPuzzleData));
		save.puzzleData = new PuzzleData();
		game.UpdatePuzzleData(save);
		return save;
	}

	static void Clear(QuestGameData game, PieceColor color, int count)
	{
		var g = new GameObject("Piece");
		g.SetActive(false);
		var piece = g.AddComponent<Piece>();
		piece.colorIndex = (int)color;
		game.AddVanishPiece(piece, count);
		game.LiquidationVanishPiece();
	}

	[Fact]
	public void ClearingAGroupCountsTheComboAndRaisesTheFactorOfItsColour()
	{
		var game = NewQuest();
		Clear(game, PieceColor.FIRE, 3);
		Assert.Equal(1, game.ComboCounter);
		// piece factor 1 + 0.04 x 2, combo factor 1 + 0.08 x 1
		Assert.Equal(1.08 * 1.08, game.GetFacter(AllySlot.SLOT_0), 4);
		// fewer than 3 pieces break the combo; water pieces give fire allies nothing
		Clear(game, PieceColor.WATER, 2);
		Assert.Equal(0, game.ComboCounter);
		Assert.Equal(1.08 * 1.08, game.GetFacter(AllySlot.SLOT_0), 4);
	}

	[Fact]
	public void ATurnDealsAllyDamageWithAttributeAffinity()
	{
		var game = NewQuest();
		var save = Save(game);
		var team = save.allyTeamData;
		team.leaderStatusData = team.mainStatusDataList[0];	// as StartUpAlly sets it from server data (the no-data party has none)
		Clear(game, PieceColor.FIRE, 3);
		var enemies = new List<Enemy>();
		for (int i = 0; i < 3; i++)
		{
			var g = new GameObject("Enemy");
			g.SetActive(false);
			var enemy = g.AddComponent<Enemy>();
			var status = game.GetPawnData((EnemySlot)i);
			status.actionList = new ActionListData();	// as EnemyGroupData makes it for a pool without skills
			// as Enemy.Start does through BasePuzzleController.GetPawnData
			typeof(Enemy).GetField("enemyStatusData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(enemy, status);
			enemies.Add(enemy);
		}
		game.GetPawnData(EnemySlot.SLOT_2).AddDeBuff(new DeBuffStatusData(DeBuffState.PARALYSIS, Status.NONE, 0f, 2));
		game.StartCalc(enemies);
		// fire on water: (25 x 1.1664 x 2 - 9) x 0.5, rounded up
		Assert.Equal(AttrbuteAffinity.UNFAVORABLE, game.GetAttrAffinity(AllySlot.SLOT_0, EnemySlot.SLOT_0));
		var hit = game.GameMaster.allyAttackResultList[0];
		Assert.Equal(25, hit.point);
		Assert.Equal(6, game.GameMaster.allyAttackResultList.Count);
		// 4 hits leave 5 hp, the 5th kills the target, the 6th goes to the next enemy
		Assert.Equal(0, game.GetEnemyNowHP(EnemySlot.SLOT_0));
		Assert.Equal(80, game.GetEnemyNowHP(EnemySlot.SLOT_1));
		Assert.Equal(GameMaster.GameDecision.CONTINUE, game.GameMaster.gameDecision);
		// then the living enemy that is not paralysed attacks
		Assert.Equal(new[] { 1 }, game.GameMaster.enemyAttackResultList.ConvertAll(r => r.attackerSlot));
		save.Delete();
	}

	[Fact]
	public void TheQuestIsWonOnTheLastFloorAndLostWithoutAllies()
	{
		var game = NewQuest();
		for (int i = 0; i < 3; i++)
		{
			Assert.False(game.IsEnemyAllDead());
			game.DecreaseAliveEnemyCount();
		}
		Assert.True(game.IsEnemyAllDead());
		Assert.False(game.IsGameClear());
		for (int i = 0; i < 4; i++)
		{
			game.AddBattleCount();
		}
		Assert.True(game.IsBossFloor());
		Assert.True(game.IsGameClear());
		for (int i = 0; i < 6; i++)
		{
			Assert.False(game.IsGameOver());
			game.DecreaseAliveAllyCount();
		}
		Assert.True(game.IsGameOver());
	}

	[Fact]
	public void AQuestResumesFromItsSavedProgress()
	{
		var game = NewQuest();
		DataManager.QuestKey = "quest-key-1";
		game.AddBattleCount();
		game.CurrentTurn = 4;
		game.GetPawnData(EnemySlot.SLOT_2).HitDamage(30);
		Save(game);
		DataManager.QuestKey = null;
		var resumed = NewQuest();
		resumed.LoadPuzzleData(null);
		Assert.Equal(2, resumed.GetNowBattleCount());
		Assert.Equal(4, resumed.CurrentTurn);
		Assert.Equal(75, resumed.GetEnemyNowHP(EnemySlot.SLOT_2));
		Assert.Equal(99, resumed.GetAllyNowHP(AllySlot.SLOT_5));
		Assert.Equal("quest-key-1", DataManager.QuestKey);
		resumed.PuzzleData.Delete();
		Assert.False(resumed.PuzzleData.Exist());
	}

	[Fact]
	public void AnEnemySkillPatternStartsWhenItsHpConditionFirstHolds()
	{
		// a skill on the 2nd turn under half HP, then every 3rd turn; HP first falls under half on turn 2
		var condition = new EnemySkillCondition(0.5f);
		condition.SetFixTurn(3);
		condition.SetTurns(new List<int> { 2 });
		var skills = "";
		for (int turn = 1; turn <= 9; turn++)
		{
			skills += condition.ShouldInvokeSkill(100, turn >= 2 ? 40 : 100, turn) ? "S" : ".";
		}
		Assert.Equal("..S..S..S", skills);
	}
}
