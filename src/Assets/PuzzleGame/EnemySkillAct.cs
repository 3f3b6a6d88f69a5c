/*
 * Plays an enemy's skill turn in the puzzle battle. DoSkill shows the skill name and starts the
 * pre-skill effect, and one second later DoSkillDelay runs every effect kind the skill data holds.
 * Each visual effect raises the shared effectCount through BeforeStartSkill before it starts, and
 * hands DoneSkill as its completion callback. DoneSkill lowers the count and tells the controller
 * the skill is over once the count reaches zero. Damage and heal amounts arrive precomputed in the
 * SkillResult list: this class only delivers them, staggered by hit, and converts or freezes
 * random board pieces for placement skills.
 */
using UnityEngine;
using System.Collections.Generic;
using static Dorroto.PriveFenClient.PuzzleGame.GameMaster;
using System;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 敵の攻撃を動かすクラス
	/// </summary>
	public class EnemySkillAct
	{
		// ActCharaが呼ばれた時の戦闘コントローラー
		BasePuzzleController ctrl;

		// 攻撃中の敵オブジェクト
		Enemy enemy;

		// ターゲットのキャラデータ
		Character targetChara;

		// 敵の行動リスト
		ActionListData actionList;

		/// <summary>
		/// Status of the acting enemy; it supplies the action list, the skill data and the attack
		/// value used for bomb damage.
		/// </summary>
		PawnStatusData enemyStatus;


		/// <summary>
		/// Only the skill constructor sets these two. On an instance made by the normal-attack
		/// constructor, skill stays null, so DoSkill takes its early exit.
		/// </summary>
		EnemySkillData skill;
		List<SkillResult> skillResultList;

		// 現在のターン数
		int currentTurn;

		/// <summary>
		/// Number of started effects whose DoneSkill has not yet run; when DoneSkill brings it to
		/// zero or below, the skill ends through ctrl.DoneEnemySkill.
		/// </summary>
		int effectCount;


		// 通常攻撃用のコンストラクタ
		public EnemySkillAct (BasePuzzleController ctrl, Enemy enemy, Character targetChara, int currentTurn)
		{
			this.ctrl = ctrl;
			this.enemy = enemy;
			this.targetChara = targetChara;

			enemyStatus = enemy.EnemyStatusData;

			actionList = enemyStatus.actionList;
			this.currentTurn = currentTurn;
		}

		/// <summary>
		/// Skill constructor; targetChara, actionList and currentTurn are left unset here.
		/// </summary>
		public EnemySkillAct (BasePuzzleController ctrl, Enemy enemy, List<SkillResult> skillResultList)
		{
			this.ctrl = ctrl;
			this.enemy = enemy;
			enemyStatus = enemy.EnemyStatusData;

			skill = enemyStatus.skill;
			this.skillResultList = skillResultList;
		}


		public void DoSkill (List<Character> charaList, List<Enemy> enemyList)
		{
			// A missing skill or a non-positive id means there is nothing to cast: the controller
			// is told, and the counter is not touched.
			if (skill == null || skill.id <= 0) {
				ctrl.NotActEnemySkill ();
				return;
			}

			GFTLog.D ("DoSkill Start", true);

			ctrl.ShowSkillText (skill.skillName);
			// This increment is the one balanced by the DoneSkill passed to StartBeforeSkill on
			// the next line.
			BeforeStartSkill ();
			ctrl.StartBeforeSkill (DoneSkill);
			CoroutineCommon.CallWaitForSeconds (1f, () => {
				
				DoSkillDelay (charaList, enemyList);
			});
		}

		public void DoSkillDelay (List<Character> charaList, List<Enemy> enemyList)
		{
			// スキルデータで発動可能なスキルを全部発動させる
			if (skill.ExistSkill(EnemySkillType.ATTACK)) {

				AttackSkill (charaList);
			}

			if (skill.ExistSkill(EnemySkillType.STATUS_ATTACK)) {
				
				AttackUpSkill ();
			}

			if (skill.ExistSkill (EnemySkillType.STATUS_DEFENCE)) {
				DefenceUpSkill ();
			}

			if (skill.ExistSkill (EnemySkillType.REDUCTION)) {
				ReductionDamageSkill ();
			}

			if (skill.ExistSkill (EnemySkillType.RECOVERY)) {
				HealHPSkill (enemyList);
			}

			if (skill.ExistSkill (EnemySkillType.DEBUFF_RELEASE)) {
				ReleaseAbnormalSkill ();
			}

			if (skill.ExistSkill (EnemySkillType.DEBUFF_DEFENCE)) {
				DefenceAbnormalSkill ();
			}

			if (skill.ExistSkill (EnemySkillType.DEBUFF_GRANTING)) {
				GrantingAbnormalSkill (charaList);
			}

			if (skill.ExistSkill (EnemySkillType.PIECE_PLACEMENT)) {

				// A placement count of zero skips that piece type entirely.
				if (skill.jamCount != 0) {
					PlacementJammarPiece ();
				}

				if (skill.bomCount != 0) {
					PlacementBombPiece ();
				}

				if (skill.frzCount != 0) {
					PlacementFreezePiece ();
				}	
			}

		}

		public void BeforeStartSkill ()
		{
			// Must run before each effect starts, so that an effect finishing at once cannot drive
			// the count to zero while later effects are still waiting to be started.
			effectCount++;
		}

		public void DoneSkill ()
		{
			effectCount--;

			if (effectCount <= 0) {
				ctrl.DoneEnemySkill ();
			}
		}



		/// <summary>
		/// 攻撃スキルテーブルの検索
		/// </summary>
		/// <param name="charaList">Chara list.</param>
		public void AttackSkill (List<Character> charaList)
		{
			foreach (SkillResult skillResult in skillResultList) {

				// 攻撃スキルでなければ実行しない
				if (skillResult.skillType != EnemySkillType.ATTACK) {
					continue;
				}

				// Attack results flagged as dealing no damage are skipped.
				if (!skillResult.isDamage) {
					continue;
				}


				// Counts SkillPerTime entries, so every target in entry n is hit n * 0.2 seconds
				// after the first; for example, the third entry starts 0.4 s later.
				int timeIndex = 0;
				foreach (SkillPerTime skillPerTime in skillResult.skillPerTimeList) {

					foreach (SkillPerTarget target in skillPerTime.skillPerTargetList) {

						// targetSlot indexes charaList directly; dead characters are skipped
						// without touching the counter.
						Character targetChara = charaList [target.targetSlot];
						if (targetChara.IsDead ()) {
							continue;
						}

						BeforeStartSkill ();

						// Held in loop locals so each delayed delegate keeps its own target and
						// damage.
						int damage = target.point;

						CoroutineCommon.CallWaitForSeconds (timeIndex * 0.2f, delegate() {
							targetChara.StartSkillDamageEffect (enemyStatus, delegate() {
								// Damage is applied only when the hit effect finishes, and only
								// then is that hit's count released.
								targetChara.HitDamage (damage, false);

								DoneSkill ();
							});
						});
					}

					timeIndex++;
				}
			}
		}

		/// <summary>
		/// 攻撃力強化スキルを使った時の行動
		/// </summary>
		public void AttackUpSkill ()
		{
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_BUFF);

			BeforeStartSkill ();

			enemy.StartStatusUpEffect (DoneSkill);
		}

		/// <summary>
		/// 防御力強化スキル
		/// </summary>
		public void DefenceUpSkill ()
		{
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_BUFF);

			BeforeStartSkill ();

			enemy.StartStatusUpEffect (DoneSkill);
		}

		/// <summary>
		/// 被攻撃ダメージ軽減スキル
		/// </summary>
		public void ReductionDamageSkill ()
		{
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_BUFF);

			BeforeStartSkill ();

			enemy.StartReductionEffect (DoneSkill);
		}

		/// <summary>
		/// HP回復スキル
		/// </summary>
		/// <param name="enemyList">Enemy list.</param>
		public void HealHPSkill (List<Enemy> enemyList)
		{
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_RECOVERY_HP);

			foreach (SkillResult skillResult in skillResultList) {
				if (skillResult.skillType != EnemySkillType.RECOVERY) {
					continue;
				}

				foreach (SkillPerTime skillPerTime in skillResult.skillPerTimeList) {

					foreach (SkillPerTarget target in skillPerTime.skillPerTargetList) {

						GFTLog.D ("HealHPSkill targetSlot:" + target.targetSlot, true);

						// Negative slots are skipped before indexing enemyList.
						if (target.targetSlot < 0) {
							continue;
						}

						// This local shadows the enemy field, so the heal and its effect go to the
						// targeted enemy, not necessarily the caster.
						Enemy enemy = enemyList [target.targetSlot];

						if (enemy.IsDead ()) {
							continue;
						}

						// HP is restored at once; the recovery effect that follows is only the
						// visual, counted like the others.
						enemy.CureHP (target.point);

						BeforeStartSkill ();

						enemy.StartRecoveyEffect (DoneSkill);


						// カウンター用
						ctrl.EnemyHealCounter(enemy, target.point, 0, 0);
					}
				}
			}
		}

		public void ReleaseAbnormalSkill ()
		{
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_RECOVERY_ABNORMAL);

			if (skill.releasePoison) {
			}

			if (skill.releaseParalysis) {
			}

			if (skill.releaseSealing) {
			}

			if (skill.releaseInjury) {
			}
			if (skill.releaseDisease) {
			}

			// One count covers the whole release effect, which plays on the casting enemy.
			BeforeStartSkill ();

			enemy.StartDebuffReleaseEffect (DoneSkill);
		}

		public void DefenceAbnormalSkill ()
		{
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_BUFF);

			if (skill.defPoison) {
			}

			if (skill.defParalysis) {
			}

			if (skill.defSealing) {
			}

			if (skill.defInjury) {
			}
			if (skill.defDisease) {
			}

			BeforeStartSkill ();

			// Shows the same reduction effect as ReductionDamageSkill.
			enemy.StartReductionEffect (DoneSkill);
		}

		public void GrantingAbnormalSkill (List<Character> charaList)
		{	
			foreach (SkillResult skillResult in skillResultList) {

				if (skillResult.skillType != EnemySkillType.DEBUFF_GRANTING) {
					continue;
				}

				int timeIndex = 0;
				foreach (SkillPerTime skillPerTime in skillResult.skillPerTimeList) {

					foreach (SkillPerTarget target in skillPerTime.skillPerTargetList) {

						Character targetChara = charaList [target.targetSlot];
						if (targetChara.IsDead ()) {
							continue;
						}

						foreach (DeBuffState grantingAbnormal in target.grantingAbnormalList) {
							// A copy of the loop variable, so each delayed delegate switches on
							// the value from its own iteration.
							DeBuffState abnormal = grantingAbnormal;
							// One count per debuff: a target given two debuffs adds two, and both
							// effects must call DoneSkill before the skill can end.
							BeforeStartSkill ();

							CoroutineCommon.CallWaitForSeconds (timeIndex * 0.2f, delegate() {
								switch (abnormal) {

								case DeBuffState.POISON:
									targetChara.StartPoisonEffect (DoneSkill);
									break;

								case DeBuffState.PARALYSIS:
									targetChara.StartParalysisEffect (DoneSkill);
									break;

								case DeBuffState.SEALED:
									targetChara.StartRunChainEffect (DoneSkill);
									break;

								case DeBuffState.INJURY:
									targetChara.StartAttackDownEffect (DoneSkill);
									break;

								case DeBuffState.ILLNESS:
									targetChara.StartRecoveryDownEffect (DoneSkill);
									break;
								}

							});
						}

					}

					timeIndex++;
				}
			}
		}

		/// <summary>
		/// ジャマー設置
		/// </summary>
		public void PlacementJammarPiece ()
		{
			for (int i = 0; i < skill.jamCount; i++) {
				// Each call draws again from the eligible pieces and does nothing once none are
				// left.
				ChangeDebufPieceRandom (7);
			}
		}

		/// <summary>
		/// 爆弾設置
		/// </summary>
		public void PlacementBombPiece ()
		{
			// Bomb damage is the enemy's attack times the skill multiplier, rounded; for example,
			// atk 100 and bomMagni 1.25 give 125, which is stored on every bomb this skill places.
			int bombDamege = Mathf.RoundToInt (enemyStatus.atk * skill.bomMagni);
			GFTLog.D ("EnemySkillAct PlacementBombSkill bombDamage:" + bombDamege, true);

			for (int i = 0; i < skill.bomCount; i++) {
				ChangeDebufPieceRandom (8, bombDamege);
			}
		}

		/// <summary>
		/// 凍結設置
		/// </summary>
		public void PlacementFreezePiece ()
		{
			for (int i = 0; i < skill.frzCount; i++) {
				ChangeFreezeRandom ();
			}
		}

		private void ChangeDebufPieceRandom (int colorIndex, int bombDamage = 0)
		{
			// Eligible pieces are those not at color index 7 or 8 and not frozen. An empty list
			// makes the call a no-op that leaves the counter untouched.
			List<Piece> pieceList = GetNotDebufPieceList ();

			if (pieceList.Count <= 0) {
				return;
			}

			int randomIndex = UnityEngine.Random.Range (0, pieceList.Count);

			BeforeStartSkill ();

			pieceList [randomIndex].PlayConvertPieceAnimation ((PieceColor)colorIndex, DoneSkill);
			// Only color index 8, the value PlacementBombPiece passes, carries bomb damage.
			if (colorIndex.Equals (8)) {
				pieceList [randomIndex].bombDamage = bombDamage;
			}
		}

		private List<Piece> GetNotDebufPieceList ()
		{
			List<Piece> randomList = new List<Piece> ();

			// Scans the whole 7 by 6 board (42 cells), reading the controller's piece objects
			// again for each cell.
			for (int x = 0; x < 7; x++) {
				for (int y = 0; y < 6; y++) {

					Piece piece = GameUtil.GetPiece (ctrl.GetPieceObjs () [x, y]); 
					if (piece.colorIndex.Equals (7)) {
						continue;
					}

					if (piece.colorIndex.Equals (8)) {
						continue;
					}

					if (piece.isFreeze) {
						continue;
					}

					randomList.Add (piece);
				}
			}

			return randomList;
		}

		private void ChangeFreezeRandom ()
		{
			List<Piece> pieceList = GetNotFreezePieceList ();

			// With one or no unfrozen piece left nothing is frozen, so this path never freezes the
			// last unfrozen piece.
			if (pieceList.Count <= 1) {
				return;
			}

			int randomIndex = UnityEngine.Random.Range (0, pieceList.Count);
			// Freezing starts no counted effect, so it never holds back DoneEnemySkill.
			pieceList [randomIndex].Freeze ();
		}


		private List<Piece> GetNotFreezePieceList ()
		{
			List<Piece> randomList = new List<Piece> ();

			for (int x = 0; x < 7; x++) {
				for (int y = 0; y < 6; y++) {

					Piece piece = GameUtil.GetPiece (ctrl.GetPieceObjs () [x, y]); 
					// Unlike GetNotDebufPieceList, this list still includes pieces at color index
					// 7 or 8.
					if (piece.isFreeze) {
						continue;
					}

					randomList.Add (piece);
				}
			}


			return randomList;
		}
	}
}
