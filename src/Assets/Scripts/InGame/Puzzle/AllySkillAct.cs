/*
 * Carries out one ally's skill in a puzzle battle. The constructor reads the acting character's
 * skill data from the controller. DoSkill then goes through each effect type the skill holds,
 * picks its targets and applies damage, buffs, debuffs, heals, time extension or combo boosts.
 * Game state changes at once, but each visual effect is counted in effectCount: BeforeStartSkill
 * raises it before an effect starts and DoneSkill lowers it from the effect's callback. When the
 * count falls to zero, the character and the controller are told the skill has finished.
 * ChangePiece is a separate entry point that converts pieces and uses the same counter.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Dorroto.PriveFenClient.PuzzleGame {
	public class AllySkillAct {

		private BasePuzzleController ctrl;				// 画面中のパズルコントローラ
		private Character character;
		private Enemy targetEnemy;
		private Character leaderChara;
		private Character helperChara;
		private AllySkillData skill;
		private PawnStatusData allyStatus;
		private PawnStatusData leaderStatus;
		private PawnStatusData helperStatus;

		/// <summary>
		/// Number of running effects plus the count DoSkill holds for itself; only BeforeStartSkill
		/// and DoneSkill change it.
		/// </summary>
		private int effectCount;	// スキルが終了しているか、管理する数値

		/// <summary>
		/// skill is taken from the acting character's status. targetEnemy is used only by SINGLE
		/// range enemy effects, and leaderStatus and helperStatus feed the damage and heal
		/// formulas.
		/// </summary>
		public AllySkillAct (BasePuzzleController ctrl, Character character, Enemy targetEnemy, PawnStatusData leaderStatus, PawnStatusData helperStatus) {
			this.ctrl = ctrl;
			this.character = character;
			this.targetEnemy = targetEnemy;
			this.allyStatus = ctrl.GetPawnData(character);
			this.leaderStatus = leaderStatus;
			this.helperStatus = helperStatus;
			this.skill = allyStatus.allySkill;
		}	

		public void DoSkill (List<Enemy> enemyList, List<Character> charaList) {
			// Holds one count for the whole call. Effects whose callbacks fire while later types
			// are still being applied therefore cannot bring the count to zero and end the skill
			// early.
			BeforeStartSkill ();
			if (skill.ExistSkill(AllySkillType.ATTACK)) {
				// Copies the list so that narrowing to one target with Clear leaves the caller's
				// list unchanged; every effect type below repeats this pattern.
				List<Enemy> targetEnemyList = new List<Enemy>(enemyList);
				// SINGLE range hits only targetEnemy; any other range keeps every enemy in the
				// list.
				if (skill.RangeOfSkillType(AllySkillType.ATTACK) == Range.SINGLE) {
					targetEnemyList.Clear();
					targetEnemyList.Add(targetEnemy);
				}
				// The three damage variants are separate flags. A skill with more than one set
				// hits each target once per variant, in the order multiplier, fixed, percentage.
				if (skill.IsSetDamageMagni()) {
					MagniDamageSkill(targetEnemyList);
				}
				if (skill.IsSetFixedDamage()) {
					FixingDamageSkill(targetEnemyList);
				}
				if (skill.IsSetPerceDamage()) {
					PerceDamageSkill(targetEnemyList);
				}
			}
			if (skill.ExistSkill(AllySkillType.STATUS_ALLY_ATTACK)) {
				GFTLog.D ("ActSkill ExistSkill (AllySkillType.STATUS_ALLY_ATTACK)");
				List<Character> targetCharaList = new List<Character>(charaList);
				if (skill.RangeOfSkillType(AllySkillType.STATUS_ALLY_ATTACK) == Range.SINGLE) {
					targetCharaList.Clear();
					targetCharaList.Add(character);
				}
				AttackUpSkill(targetCharaList);
			}
			if (skill.ExistSkill(AllySkillType.STATUS_ALLY_RECOVERY)) {
				GFTLog.D ("ActSkill ExistSkill (AllySkillType.STATUS_ALLY_RECOVERY)");
				List<Character> targetCharaList = new List<Character>(charaList);
				if (skill.RangeOfSkillType(AllySkillType.STATUS_ALLY_RECOVERY) == Range.SINGLE) {
					targetCharaList.Clear();
					targetCharaList.Add(character);
				}
				RecoveryUpSkill(targetCharaList);
			}
			if (skill.ExistSkill(AllySkillType.STATUS_ENEMY_ATTACK)) {
				GFTLog.D ("ActSkill ExistSkill (AllySkillType.STATUS_ENEMY_ATTACK)");
				List<Enemy> targetEnemyList = new List<Enemy>(enemyList);
				if (skill.RangeOfSkillType(AllySkillType.STATUS_ENEMY_ATTACK) == Range.SINGLE) {
					targetEnemyList.Clear();
					targetEnemyList.Add(targetEnemy);
				}
				AttackDownSkill(targetEnemyList);
			}
			if (skill.ExistSkill(AllySkillType.STATUS_ENEMY_DEFENCE)) {
				GFTLog.D ("ActSkill ExistSkill (AllySkillType.STATUS_ENEMY_DEFENCE)");
				List<Enemy> targetEnemyList = new List<Enemy>(enemyList);
				if (skill.RangeOfSkillType(AllySkillType.STATUS_ENEMY_DEFENCE) == Range.SINGLE) {
					targetEnemyList.Clear();
					targetEnemyList.Add(targetEnemy);
				}
				DefenceDownSkill(targetEnemyList);
			}
			if (skill.ExistSkill(AllySkillType.REDUCTION)) {
				List<Character> targetCharaList = new List<Character>(charaList);
				if (skill.RangeOfSkillType(AllySkillType.REDUCTION) == Range.SINGLE) {
					targetCharaList.Clear();
					targetCharaList.Add(character);
				}
				ReductionDamagSkill(targetCharaList);
			}
			if (skill.ExistSkill(AllySkillType.RECOVERY)) {
				List<Character> targetCharaList = new List<Character>(charaList);
				if (skill.RangeOfSkillType(AllySkillType.RECOVERY) == Range.SINGLE) {
					targetCharaList.Clear();
					// Starts from the acting character and switches only on strictly lower hp, so
					// ties keep the earlier choice. For example, hp 500 for the actor and 300 and
					// 200 in the list picks the one with 200.
					Character minHpChara = character;
					for (int i = 0; i < charaList.Count; i++) {
						if (minHpChara.AllyStatusData.hp > charaList[i].AllyStatusData.hp) {
							minHpChara = charaList[i];
						}
					}
					targetCharaList.Add(minHpChara);
				}
				// Instant heal and heal over turns are separate flags, and both can apply to the
				// same targets.
				if (skill.IsSetRecMagni()) {
					MagniHealSkill(targetCharaList);
				}
				if (skill.IsSetRecTurnMagni()) {
					GraduallyHealSkill(targetCharaList);
				}
			}
			if (skill.ExistSkill(AllySkillType.EXTENSION)) {
				ExtensionTimeSkill();
			}
			if (skill.ExistSkill(AllySkillType.DEBUFF_RELEASE)) {
				List<Character> targetCharaList = new List<Character>(charaList);
				if (skill.RangeOfSkillType(AllySkillType.DEBUFF_RELEASE) == Range.SINGLE) {
					targetCharaList.Clear();
					targetCharaList.Add(character);
				}
				DebuffReleaseSkill(targetCharaList);
			}
			if (skill.ExistSkill(AllySkillType.DEBUFF_DEFENCE)) {
				List<Character> targetCharaList = new List<Character>(charaList);
				if (skill.RangeOfSkillType(AllySkillType.DEBUFF_DEFENCE) == Range.SINGLE) {
					targetCharaList.Clear();
					targetCharaList.Add(character);
				}
				DebuffDefenceSkill(targetCharaList);
			}
			if (skill.ExistSkill(AllySkillType.DEBUFF_GRANTING)) {
				List<Enemy> targetEnemyList = new List<Enemy>(enemyList);
				if (skill.RangeOfSkillType(AllySkillType.DEBUFF_GRANTING) == Range.SINGLE) {
					targetEnemyList.Clear();
					targetEnemyList.Add(targetEnemy);
				}
				DebuffGrantingSkill(targetEnemyList);
			}
			if (skill.ExistSkill (AllySkillType.COMBO)) {
				List<Character> targetCharaList = new List<Character>(charaList);
				// The combo boost has no range check and always goes to every character in the
				// list.
				ComboDamageUpSkill (targetCharaList);
			}
			// Releases the count taken at the start. If every effect callback has already run,
			// this call finishes the skill.
			DoneSkill ();
		}

		// 倍率ダメージスキル
		public void MagniDamageSkill (List<Enemy> enemyList) {
			GFTLog.D ("ActSkill MagniDamageSkill");
			// The final number comes from AtkCalc using the actor, leader and helper stats against
			// the enemy's stats, followed by the enemy's damage reduction.
			float baseDamage = skill.damageMagni;
			int damage = 0;
			for (var i = 0; i < enemyList.Count; i++) {
				Enemy enemy = enemyList [i];
				PawnStatusData enemyStatus = ctrl.GetPawnData(enemy);
				damage = AtkCalc.CalcMagniDamageSkill (allyStatus, leaderStatus, helperStatus, enemyStatus, baseDamage);
				damage = AtkCalc.CalcAfterReductionDamage (damage, enemyStatus);
				// HP drops right away on both the enemy object and its status data. The damage
				// counter display and the skill damage total wait for the effect's callback.
				enemy.HitDamage(damage);
				enemy.EnemyStatusData.HitDamage (damage);
				// Declared inside the loop so each callback keeps its own value, unlike damage,
				// which is shared across iterations.
				int hitDamage = damage;
				BeforeStartSkill ();
				enemy.StartSkillDamageEffect (character, () => {
					ctrl.EnemyDamageCounter (character, enemy, hitDamage, 0, i);
					ctrl.AddSkillDamage (hitDamage);
					DoneSkill ();
				});
			}
		}

		// 固定ダメージスキル
		public void FixingDamageSkill (List<Enemy> enemyList) {
			GFTLog.D ("ActSkill FixingDamageSkill");
			int damage = skill.fixedDamage;
			for (var i = 0; i < enemyList.Count; i++) {
				Enemy enemy = enemyList [i];
				PawnStatusData enemyStatus = ctrl.GetPawnData(enemy);
				// Every target starts from the same skill.fixedDamage and then has its own
				// reduction applied; the value assigned before the loop is always replaced.
				damage = AtkCalc.CalcAfterReductionDamage(skill.fixedDamage, enemyStatus);
				enemy.HitDamage (damage);
				enemy.EnemyStatusData.HitDamage (damage);
				int hitDamage = damage;
				BeforeStartSkill ();
				enemy.StartSkillDamageEffect (character, () => {
					ctrl.EnemyDamageCounter (character, enemy, hitDamage, 0, i);
					ctrl.AddSkillDamage (hitDamage);
					DoneSkill ();
				});
			}
		}

		// ％ダメージスキル
		public void PerceDamageSkill (List<Enemy> enemyList) {
			GFTLog.D ("ActSkill PerceDamageSkill");
			float percent = skill.perceDamage;
			int damage = 0;
			for (var i = 0; i < enemyList.Count; i++) {
				Enemy enemy = enemyList [i];
				PawnStatusData enemyStatus = ctrl.GetPawnData(enemy);
				// Damage is a share of the enemy's current HP from AtkCalc. No reduction step runs
				// here, only the cap below.
				damage = AtkCalc.CalcPerNowHpDamageSkill (enemyStatus, percent);
				// A limitDamage of 0 or less means no cap. For example, a computed 12000 against a
				// limit of 9999 becomes 9999.
				if (enemyStatus.limitDamage > 0 && enemyStatus.limitDamage < damage) {
					damage = enemyStatus.limitDamage;
				}
				enemy.HitDamage (damage);
				enemy.EnemyStatusData.HitDamage (damage);
				int hitDamage = damage;
				BeforeStartSkill ();
				enemy.StartSkillDamageEffect (character, () => {
					ctrl.EnemyDamageCounter (character, enemy, hitDamage, 0, i);
					ctrl.AddSkillDamage (hitDamage);
					DoneSkill ();
				});
			}
		}

		// ATKアップスキル
		public void AttackUpSkill (List<Character> charaList) {
			GFTLog.D ("ActSkill AttackUp");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_BUFF);
			// The sound plays once for the whole call, and each target adds one counted status
			// effect.
			foreach (Character target in charaList) {
				// バフ情報を構築する
				BuffStatusData buffData = new BuffStatusData(BuffState.STATUS_UP, Status.ATTACK, skill.atkUpMagni, skill.turnCount, false);
				// バフ情報をステータスへ登録する
				target.AllyStatusData.AddBuff(buffData);
				BeforeStartSkill ();
				target.StartStatusUpEffect(DoneSkill);
			}
		}

		// 回復力アップスキル
		public void RecoveryUpSkill (List<Character> charaList) {
			GFTLog.D ("ActSkill RecoveryUp");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_BUFF);
			foreach (Character target in charaList) {
				// バフ情報を構築する
				BuffStatusData buffData = new BuffStatusData(BuffState.STATUS_UP, Status.HEAL, skill.recUpMagni, skill.turnCount, false);
				// バフ情報をステータスへ登録する
				target.AllyStatusData.AddBuff(buffData);
				BeforeStartSkill ();
				target.StartStatusUpEffect(DoneSkill);
			}
		}

		// ATKダウンスキル
		public void AttackDownSkill (List<Enemy> enemyList) {
			GFTLog.D ("ActSkill AttackDown");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_DEBUFF);
			foreach (Enemy target in enemyList) {
				// バフ情報を構築する
				DeBuffStatusData debuffData = new DeBuffStatusData(DeBuffState.STATUS_DOWN, Status.ATTACK, skill.atkDownMagni, skill.turnCount, true);
				// バフ情報をステータスへ登録する
				target.EnemyStatusData.AddDeBuff(debuffData);
				BeforeStartSkill ();
				target.StartStatusDownEffect(DoneSkill);
			}
		}

		// DEFダウンスキル
		public void DefenceDownSkill (List<Enemy> enemyList) {
			GFTLog.D ("ActSkill DefenceDown");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_DEBUFF);
			foreach (Enemy target in enemyList) {
				// バフ情報を構築する
				DeBuffStatusData debuffData = new DeBuffStatusData(DeBuffState.STATUS_DOWN, Status.DEFENCE, skill.defDownMagni, skill.turnCount, true);
				// バフ情報をステータスへ登録する
				target.EnemyStatusData.AddDeBuff(debuffData);
				BeforeStartSkill ();
				target.StartStatusDownEffect(DoneSkill);
			}
		}

		// ダメージ軽減スキル
		public void ReductionDamagSkill (List<Character> charaList) {
			GFTLog.D ("ActSkill ReductionDamage");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_BUFF);
			foreach (Character target in charaList) {
				// バフ情報を構築する
				BuffStatusData buffData = new BuffStatusData(BuffState.DAMAGE_REDUCTION, Status.NONE, skill.mitigateMagni, skill.turnCount, false);
				// バフ情報をステータスへ登録する
				target.AllyStatusData.AddBuff(buffData);
				BeforeStartSkill ();
				target.StartReductionEffect(DoneSkill);
			}
		}

		// 倍率回復スキル
		public void MagniHealSkill (List<Character> charaList) {
			GFTLog.D ("ActSkill MagniHealSkill");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_RECOVERY_HP);
			foreach (Character target in charaList) {
				int healValue = AtkCalc.CalcHealSkill (target.AllyStatusData, leaderStatus, helperStatus, skill.recMagni);
				// スキル回復
				target.CureHP(healValue);
				target.AllyStatusData.CureHP(healValue);
				BeforeStartSkill ();
				target.StartRecoveryEffect(DoneSkill);
			}
		}

		// 時間経過回復スキル
		public void GraduallyHealSkill (List<Character> charaList) {
			GFTLog.D ("ActSkill GraduallyHealSkll");
			foreach (Character target in charaList) {
				// 回復バフ情報を構築する
				BuffStatusData buffData = new BuffStatusData(BuffState.GRADUALLY_HEAL, Status.NONE, skill.recTurnMagni, skill.turnCount, false);
				target.AllyStatusData.AddBuff(buffData);
			}
			// No animation plays, so the counter is raised and lowered at once. Because DoSkill
			// holds its own count, this does not finish the skill by itself.
			BeforeStartSkill ();
			DoneSkill ();
		}

		// 時間延長スキル
		public void ExtensionTimeSkill () {
			GFTLog.D ("ActSkill ExtensionSkill");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_EXTENSION_TIME);
			// Adds skill.timeExtention together with skill.turnCount on the controller. The
			// animation then runs on the controller, and its callback ends this counted effect.
			ctrl.AddTime (skill.timeExtention, skill.turnCount);
			BeforeStartSkill ();
			ctrl.StartExtensionTimeEffect(DoneSkill);
		}

		// デバフ解除スキル
		public void DebuffReleaseSkill (List<Character> charaList) {
			GFTLog.D ("ActSkill DebuffReleaseSkill");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_RECOVERY_ABNORMAL);
			foreach (Character target in charaList) {
				// Lists only the debuff states whose release flags are set. All of them are
				// removed in one call per target, and the effect plays even if the list is empty.
				var DebuffStateList = new List<DeBuffState>();
				if (skill.releasePoison) {
					DebuffStateList.Add(DeBuffState.POISON);
				}
				if (skill.releaseParalysis) {
					DebuffStateList.Add(DeBuffState.PARALYSIS);
				}
				if (skill.releaseSealing) {
					DebuffStateList.Add(DeBuffState.SEALED);
				}
				if (skill.releaseInjury) {
					DebuffStateList.Add(DeBuffState.INJURY);
				}
				if (skill.releaseDisease) {
					DebuffStateList.Add(DeBuffState.ILLNESS);
				}
				target.AllyStatusData.ReleaseDeBuff (DebuffStateList);
				BeforeStartSkill ();
				target.StartDebuffReleaseEffect(DoneSkill);
			}
		}

		// デバフ防御スキル
		public void DebuffDefenceSkill (List<Character> charaList) {
			GFTLog.D ("ActSkill DebuffDefenceSkill");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_BUFF);
			foreach (Character target in charaList) {
				if (skill.defPoison) {
					// Each flagged state gets a defence lasting skill.turnCount turns, with 1.0f
					// passed as the rate.
					target.AllyStatusData.AddDefenceDeBuff (DeBuffState.POISON, skill.turnCount, 1.0f);
				}
				if (skill.defParalysis) {
					target.AllyStatusData.AddDefenceDeBuff (DeBuffState.PARALYSIS, skill.turnCount, 1.0f);
				}
				if (skill.defSealing) {
					target.AllyStatusData.AddDefenceDeBuff (DeBuffState.SEALED, skill.turnCount, 1.0f);
				}
				if (skill.defInjury) {
					target.AllyStatusData.AddDefenceDeBuff (DeBuffState.INJURY, skill.turnCount, 1.0f);
				}
				if (skill.defDisease) {
					target.AllyStatusData.AddDefenceDeBuff (DeBuffState.ILLNESS, skill.turnCount, 1.0f);
				}
				BeforeStartSkill ();
				// Each target plays one effect, however many states were protected.
				target.StartReductionEffect(DoneSkill);
			}
		}

		// デバフ付与スキル
		public void DebuffGrantingSkill (List<Enemy> enemyList) {
			GFTLog.D ("ActSkill DebuffGrantingSkill");
			foreach (Enemy target in enemyList) {
				// A zero rate skips this debuff type entirely; any other rate is rolled with
				// GameUtil.IsElectedPercentage.
				if (skill.grantPoisonMagni != 0.0f) {
					GFTLog.D ("skill.grantPoisonMagni" + skill.grantPoisonMagni);
					if (GameUtil.IsElectedPercentage (skill.grantPoisonMagni)) {
						// Only poison carries a strength, poisonMagni; the other debuffs pass
						// 0.0f.
						DeBuffStatusData debuffData = new DeBuffStatusData (DeBuffState.POISON, Status.NONE, skill.poisonMagni, skill.turnCount, false);
						// The controller's game data decides whether this debuff may be added
						// given what the enemy already has. If not, the successful roll has no
						// effect.
						if (IsAddDebuffToEnemy (target.EnemyStatusData, debuffData)) {
							target.EnemyStatusData.AddDeBuff (debuffData);
						}
					}
					// The animation plays whether or not the roll and the check succeeded, so
					// every nonzero rate adds one counted effect per enemy.
					BeforeStartSkill ();
					target.StartPoisonEffect(DoneSkill);
				}
				if (skill.grantParalysisMagni != 0.0f) {
					GFTLog.D ("skill.grantParalysisMagni" + skill.grantParalysisMagni);
					if (GameUtil.IsElectedPercentage (skill.grantParalysisMagni)) {
						DeBuffStatusData debuffData = new DeBuffStatusData (DeBuffState.PARALYSIS, Status.NONE, 0.0f, skill.turnCount, false);
						if (IsAddDebuffToEnemy (target.EnemyStatusData, debuffData)) {
							target.EnemyStatusData.AddDeBuff (debuffData);
						}
					}
					BeforeStartSkill ();
					target.StartParalysisEffect(DoneSkill);
				}
				if (skill.grantSealingMagni != 0.0f) {
					GFTLog.D ("skill.grantSealingMagni" + skill.grantSealingMagni);
					if (GameUtil.IsElectedPercentage (skill.grantSealingMagni)) {
						DeBuffStatusData debuffData = new DeBuffStatusData (DeBuffState.SEALED, Status.NONE, 0.0f, skill.turnCount, false);
						if (IsAddDebuffToEnemy (target.EnemyStatusData, debuffData)) {
							target.EnemyStatusData.AddDeBuff (debuffData);
						}
					}
					BeforeStartSkill ();
					// Sealing plays the run-chain effect, injury the attack-down effect and
					// disease the recovery-down effect.
					target.StartRunChainEffect(DoneSkill);
				}
				if (skill.grantInjuryMagni != 0.0f) {
					GFTLog.D ("skill.grantInjuryMagni" + skill.grantInjuryMagni);
					if (GameUtil.IsElectedPercentage (skill.grantInjuryMagni)) {
						DeBuffStatusData debuffData = new DeBuffStatusData (DeBuffState.INJURY, Status.NONE, 0.0f, skill.turnCount, false);
						if (IsAddDebuffToEnemy (target.EnemyStatusData, debuffData)) {
							target.EnemyStatusData.AddDeBuff (debuffData);
						}
					}
					BeforeStartSkill ();
					target.StartAttackDownEffect(DoneSkill);
				}
				if (skill.grantDiseaseMagni != 0.0f) {
					GFTLog.D ("skill.grantDiseaseMagni" + skill.grantDiseaseMagni);
					if (GameUtil.IsElectedPercentage (skill.grantDiseaseMagni)) {
						DeBuffStatusData debuffData = new DeBuffStatusData (DeBuffState.ILLNESS, Status.NONE, 0.0f, skill.turnCount, false);
						if (IsAddDebuffToEnemy (target.EnemyStatusData, debuffData)) {
							target.EnemyStatusData.AddDeBuff (debuffData);
						}
					}
					BeforeStartSkill ();
					target.StartRecoveryDownEffect(DoneSkill);
				}
			}
		}

		// すでに与えられたデバフと違う種類のデバフかチェック
		public bool IsAddDebuffToEnemy (PawnStatusData statusData, DeBuffStatusData debuffData) {
			return ctrl.GameData.IsAddDeBuffToEnemy (statusData, debuffData);
		}

		// パズル交換スキル
		public void ChangePiece (List<Piece> changeList) {
			GFTLog.D ("ActSkill ChangePiece");
			// The count is pieceCountRate percent of the candidates, rounded by Mathf.RoundToInt.
			// For example, 30 pieces at rate 20 give 6, and 25 pieces at rate 10 give 2.5, which
			// rounds to the even 2.
			int changePieceCnt = Mathf.RoundToInt ((float)changeList.Count * (float)skill.pieceCountRate / 100.0f); // 交換するパズルの個数
			// With nothing to change, a counter pair runs so the skill can still report
			// completion. The method then carries on, but the loops below do nothing.
			if (changePieceCnt == 0) {
				// 交換するパズルが1つもなかったら終わり
				BeforeStartSkill ();
				DoneSkill ();
			}

			List<Piece> selectList = new List<Piece> ();
			for (int i = 0; i < changePieceCnt; i++) {
				// Random.Range with int arguments excludes the upper bound, so selectNum is a
				// valid index. The chosen piece is removed from changeList, the caller's list, so
				// no piece is picked twice. A null entry uses up the iteration without being
				// removed, so fewer pieces may end up selected.
				int selectNum = Random.Range (0, changeList.Count);
				if (changeList [selectNum] != null) {
					selectList.Add (changeList [selectNum]);
					changeList.Remove (changeList [selectNum]);
				}
			}

			// The sound plays once, and only if at least one piece was selected.
			if (selectList.Count != 0) {
				SoundManager.PlaySE (SeNum.BATTLE_SKILL_CHANGE);
			}

			// 変化させる
			foreach (Piece select in selectList) {
				// Each piece counts as one effect, ended by the conversion animation's callback.
				// The piece's freeze is cleared right after its animation starts.
				BeforeStartSkill ();
				select.PlayConvertPieceAnimation (skill.changeColor, DoneSkill);
				select.UnFreeze ();
			}
		}

		public void ComboDamageUpSkill (List<Character> charaList) {
			GFTLog.D ("ActSkill ComboDamageUpSkill");
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_BUFF);
			foreach (Character target in charaList) {
				target.AllyStatusData.AddComboDamageUp (skill.comboCount, skill.comboMagni, skill.turnCount);
			}
			BeforeStartSkill ();
			DoneSkill ();
		}

		// スキルが複数入っているから、カウンタを増やす
		public void BeforeStartSkill () {
			// Must run before the counted effect starts, so a callback that fires at once cannot
			// drive the count to zero first.
			effectCount ++;
		}

		// スキルが終わったから、カウンタを減らす
		public void DoneSkill () {
			effectCount --;
			// Finishes only when the count reaches zero or below. For example, an attack on 3
			// enemies inside DoSkill counts 1 plus 3. If the animations are still running, the
			// closing DoneSkill in DoSkill leaves 3, and the third damage callback brings it to 0
			// and calls character.DoneUseSkill and ctrl.DoneSkill.
			if (effectCount > 0) {
				return;
			}
			character.DoneUseSkill ();
			ctrl.DoneSkill();
		}
	}
}
