/*
 * Decides and applies one enemy's skill for a turn. DoSkill first asks IsDoSkill whether the enemy
 * may act (not sealed, and the action list allows it), then DecideSkill picks a random skill and
 * stores it both in the skill field and on enemyStatus.skill. DoSkill then runs each effect type
 * the skill contains in a fixed order: attack, with or without debuffs, then attack, defence and
 * damage-reduction buffs on the enemy itself, heals, debuff release, debuff defence and debuff
 * granting. The damaging and granting methods change the allies' statuses, collect targets, damage
 * and debuff lists per hit, and hand them to GameMaster.AddEnemySkillResult. skillDamage keeps the
 * last single damage value dealt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /**
     * 敵スキル計算クラス
     */
    public class EnemySkillCalc
    {
        /** ゲームデータ　*/
        AbstractGameData gameData;

        /** 敵のステータス　*/
        PawnStatusData enemyStatus;

        /** ターゲットの味方のステータス */
        PawnStatusData targetAllyStatus;

        /** 行動リスト */
        ActionListData actionList;

        /** スキルデータ */
        EnemySkillData skill;

        /** 現在のターン数 */
        int currentTurn;

        /** 計算されたスキルダメージ */
        int skillDamage = 0;

        /**
    　　 * 初期化
    　　 */
        public EnemySkillCalc()
        {
        }

        /**
    　　 * 初期化
    　　 */
        public EnemySkillCalc(
            AbstractGameData gameData,
            PawnStatusData enemyStatus,
            PawnStatusData targetAllyStatus,
            int currentTurn
        )
        {
            // The parameterless constructor leaves every field unset, so DoSkill and IsDoSkill
            // need this constructor, because they dereference enemyStatus and actionList. The
            // action list is read from enemyStatus here, once, rather than on each call.
            this.gameData = gameData;
            this.enemyStatus = enemyStatus;
            this.targetAllyStatus = targetAllyStatus;
            this.actionList = enemyStatus.actionList;
            this.currentTurn = currentTurn;
            this.skillDamage = 0;
        }

        /**
         * スキル処理
         * @return true:スキルが発動した false:スキルが発動しない
         */
        public bool DoSkill(
			List<PawnStatusData> allyStatusList,
			List<PawnStatusData> enemyStatusList)
        {
            // Cleared first so that a turn where no skill fires leaves enemyStatus.skill null;
            // DecideSkill sets it again when one does.
            enemyStatus.skill = null;
            if (!IsDoSkill())
            {
                return false;
            }

			// ランダムから実行されるスキルを取得する
			skill = DecideSkill();

            GFTLog.D("EnemySkillCalc DoSkill skillName" + skill.skillName);

			// スキルごと実行処理
			bool isAttackWithDebuff = false;

			// 攻撃+状態異常付与
			if (skill.ExistSkill(EnemySkillType.ATTACK)
                && skill.ExistSkill(EnemySkillType.DEBUFF_GRANTING))
            {
				// The combined path applies both the damage and the debuffs. The flag then stops
				// the plain attack branch and the plain debuff-granting branch below from applying
				// either effect a second time.
				isAttackWithDebuff = true;
				AttackWithDebuffSkill(allyStatusList);
            }

			// 攻撃
			if (skill.ExistSkill(EnemySkillType.ATTACK)
                && !isAttackWithDebuff) {
                AttackSkill(allyStatusList);
            }

            // 攻撃力バフ
            if (skill.ExistSkill(EnemySkillType.STATUS_ATTACK))
            {
                // The buff branches run after the attack branches, so buffs added by this skill
                // are not yet on enemyStatus while this skill's own damage is computed.
                AttackUpSkill();
            }

			// 防御力バフ
			if (skill.ExistSkill(EnemySkillType.STATUS_DEFENCE))
			{
				DefenceUpSkill();
			}

			// 被ダメージ軽減
			if (skill.ExistSkill(EnemySkillType.REDUCTION))
			{
				ReductionDamageSkill();
			}

			// 回復
			if (skill.ExistSkill(EnemySkillType.RECOVERY))
			{
                // Starts as a copy of every enemy. For a SINGLE range the copy is replaced by the
                // acting enemy alone, so a single-target heal never picks another enemy.
                List<PawnStatusData> targetEmemyStatusList = new List<PawnStatusData>(enemyStatusList);
                if (skill.RangeOfSkillType(EnemySkillType.RECOVERY) == Range.SINGLE)
                {
                    targetEmemyStatusList.Clear();
                    targetEmemyStatusList.Add(enemyStatus);
                }
				HealHPSkill(targetEmemyStatusList);
			}

            // デバフ解除
            if (skill.ExistSkill(EnemySkillType.DEBUFF_RELEASE))
            {
                ReleaseAbnormalSkill();
            }

			// デバフ防御
			if (skill.ExistSkill(EnemySkillType.DEBUFF_DEFENCE))
			{
				DefenceAbnormalSkill();
			}
            
			// 状態異常付与
			if (skill.ExistSkill(EnemySkillType.DEBUFF_GRANTING)
			    && !isAttackWithDebuff)
			{
                // For a SINGLE range the target count is capped at the ally count before random
                // selection. For example, a skill count of 3 with 2 allies passes 2 to
                // PawnUtil.GetAliveRandomList, and a count of 1 passes 1.
                List<PawnStatusData> targetAllyStatusList = new List<PawnStatusData>(allyStatusList);
                if (skill.RangeOfSkillType(EnemySkillType.DEBUFF_GRANTING) == Range.SINGLE)
                {
                    targetAllyStatusList.Clear();
                    int targetDebuffGrantingCount = 0;
                    if (skill.TargetCountOfSkillType(EnemySkillType.DEBUFF_GRANTING) > allyStatusList.Count)
                    {
                        targetDebuffGrantingCount = allyStatusList.Count;
                    }
                    else 
                    {
                        targetDebuffGrantingCount = skill.TargetCountOfSkillType(EnemySkillType.DEBUFF_GRANTING);
                    }
                    targetAllyStatusList.AddRange(PawnUtil.GetAliveRandomList(allyStatusList, targetDebuffGrantingCount));
                }
				GrantingAbnormalSkill(targetAllyStatusList);
			}
            
            // True means only that a skill was chosen; it is returned even if the chosen skill
            // contains none of the effect types checked above.
            return true;
        }

        /**
         * 敵がスキル使用を判定する。
         * @return true:発動可能 false:発動不可
         */
        public bool IsDoSkill()
        {
            // 封印状態の場合発動しない
            if (enemyStatus.IsExistDebuffState(DeBuffState.SEALED)) {
                // Sealing blocks skills before the action list is consulted, whatever the enemy's
                // HP or the turn.
                GFTLog.D("IsDoSkill Enemy Sealed");
                return false;
            }

            // 残りHPがスキル設定HP以下であるか
            if (actionList.ShouldInvokeSkill(
                enemyStatus.maxHp,
                enemyStatus.hp,
                currentTurn)) {
                // The decision is delegated entirely to the action list, which receives max HP,
                // current HP and the current turn.
                return true;
            }

            return false;
        }

        /**
         * 敵が発動するスキルを乱数より決める。
         * @return 決められたスキル
         */
        public EnemySkillData DecideSkill()
        {
            // The list must not be empty. UnityEngine.Random.Range with int bounds excludes the
            // upper bound, so with 3 skills the index is 0, 1 or 2, each equally likely, and with
            // 0 skills Range(0, 0) returns 0 and the indexing throws.
            var skillList = actionList.InvokeSkillData();
            GFTLog.D("DecideSkill skillList.Count:" + skillList.Count);

            EnemySkillData to = skillList[UnityEngine.Random.Range(0, skillList.Count)];
            enemyStatus.skill = to;
            return to;
        }

		/**
		 * スキルダメージ量取得
		 */
		public int GetSkillDamage() {
			// This is the last damage value written by any attack method, not a total. For
			// example, hits of 100 and then 80 leave 80 here; heals do not change it.
			return skillDamage;
		}

        /**
         * 攻撃+状態異常付与スキルの処理
         */
		public void AttackWithDebuffSkill(List<PawnStatusData> allyStatusList)
        {
            // 攻撃+状態異常付与
            if (skill.IsSetDamageMagni())
            {
                // The three magnitude checks are independent, so a skill with more than one set
                // runs each kind in turn, and each run records its own results.
                MagniDamageWithDebuffSkill(allyStatusList);
            }
            // 残りHP依存攻撃+状態異常付与
            if (skill.IsSetRemainMagni())
            {
                PerceDamageWithDebuffSkill(allyStatusList, false);
            }
            // 最大HP依存攻撃＋状態異常付与
            if (skill.IsSetMaxMagni())
            {
				PerceDamageWithDebuffSkill(allyStatusList, true);
            }
        }

        /**
         * 攻撃力攻撃+状態異常付与スキルの倍率を発動する。
         */
        public void MagniDamageWithDebuffSkill(List<PawnStatusData> allyStatusList)
        {
			// A full copy of the allies as passed, without filtering; for any range other than
			// SINGLE every one of them is hit on every attack.
			var targetAllyStatusList = new List<PawnStatusData>(allyStatusList);

			// 攻撃範囲に応じてターゲット味方の決定
			var enemyAttackResultList = new List<List<PawnStatusData>>();
            var enemyDamageResultList = new List<List<int>>();
			//状態異常付与
			var enemyDebuffGrantingResultList = new List<List<List<DeBuffState>>>();
            // 攻撃番数の数分ダメージ処理開始
			for (var i = 0; i < skill.attackCount; i++)
			{
				// Inside the hit loop, so a SINGLE-range skill picks fresh random targets for each
				// of the attackCount hits. The count passed is capped at the ally count.
				if (skill.RangeOfSkillType(EnemySkillType.ATTACK) == Range.SINGLE)
				{
					targetAllyStatusList.Clear();
                    int targetAttackCount = 0;
                    if (skill.TargetCountOfSkillType(EnemySkillType.ATTACK) > allyStatusList.Count) 
                    { 
                        targetAttackCount = allyStatusList.Count;
                    } 
                    else 
                    {
                        targetAttackCount = skill.TargetCountOfSkillType(EnemySkillType.ATTACK);
                    }
					targetAllyStatusList.AddRange(PawnUtil.GetAliveRandomList(allyStatusList, targetAttackCount));
                }
				var attackList = new List<PawnStatusData>();
				var damageList = new List<int>();

				//状態異常付与
				var debuffGrantingList = new List<DeBuffState>();
				// debuffGrantingList is created once per hit, outside the target loop, and the
				// same list object is added for every target of that hit. Its entries therefore
				// accumulate across targets; for example, two targets with a nonzero poison rate
				// both refer to one list holding POISON twice.
				var debuffGrantingResultList = new List<List<DeBuffState>>();
                // 攻撃対象の数分ダメージ処理開始
				for (var j = 0; j < targetAllyStatusList.Count; j++)
				{
					var attackStatus = targetAllyStatusList[j];

					// ダメージ処理
					var damage = AtkCalc.CalcMagniDamageSkill(enemyStatus,
													   attackStatus,
													   skill.damageMagni);
					// The raw damage from the attack magnitude is passed through the reduction
					// step, which also takes the leader, the helper and the attacking enemy into
					// account. Only this magnitude path applies that step; the HP-percentage paths
					// do not.
					damage = AtkCalc.CalcAfterReductionDamage(damage,
                                                       attackStatus,
													   gameData.GetLeaderData(),
													   gameData.GetHelperData(),
													   enemyStatus);
                    attackStatus.HitDamage(damage);
                    // Damage is applied before the debuff rolls, and RecoveryWhenDamage runs on
                    // the same target straight after each hit.
                    gameData.GameMaster.RecoveryWhenDamage(attackStatus);

					// ダメージ保持
					skillDamage = damage;

					//状態異常付与
					// 毒状態
					if (skill.grantPoison != 0) {
						// For poison, paralysis, sealing and injury the state is listed whenever
						// its rate is nonzero, whether or not the roll succeeds or the ally
						// accepts it. Only poison carries a magnitude, poisonMagni; the others
						// pass 0.
						debuffGrantingList.Add(DeBuffState.POISON);
						if (GameUtil.IsElectedPercentage(skill.grantPoison))
						{
							var debuffStatus = new DeBuffStatusData(
                                DeBuffState.POISON, Status.NONE, skill.poisonMagni, skill.turnCount, true);
                            if (IsAddDeBuffToAlly(attackStatus, debuffStatus)) {
                                attackStatus.AddDeBuff(debuffStatus);
                            }
						}
					}
					// 麻痺状態
					if (skill.grantParalysis != 0)
					{
                        debuffGrantingList.Add(DeBuffState.PARALYSIS);
						if (GameUtil.IsElectedPercentage(skill.grantParalysis))
						{
							var debuffStatus = new DeBuffStatusData(
                                DeBuffState.PARALYSIS, Status.NONE, 0, skill.turnCount, true);
                            if (IsAddDeBuffToAlly(attackStatus, debuffStatus))
                            {
                                attackStatus.AddDeBuff(debuffStatus);
                            }
						}
					}
					// 封印状態
					if (skill.grantSealing != 0)
					{
                        debuffGrantingList.Add(DeBuffState.SEALED);
						if (GameUtil.IsElectedPercentage(skill.grantSealing))
						{
							var debuffStatus = new DeBuffStatusData(
                                DeBuffState.SEALED, Status.NONE, 0, skill.turnCount, true);
                            if (IsAddDeBuffToAlly(attackStatus, debuffStatus))
                            {
                                attackStatus.AddDeBuff(debuffStatus);
                            }
						}
					}
					// 負傷状態
					if (skill.grantInjury != 0)
					{
                        debuffGrantingList.Add(DeBuffState.INJURY);
						if (GameUtil.IsElectedPercentage(skill.grantInjury))
						{
							var debuffStatus = new DeBuffStatusData(
                                DeBuffState.INJURY, Status.NONE, 0, skill.turnCount, true);
                            if (IsAddDeBuffToAlly(attackStatus, debuffStatus))
                            {
                                attackStatus.AddDeBuff(debuffStatus);
                            }
						}
					}
                    // 病気状態
                    if (skill.grantDisease != 0)
                    {
						// Illness differs from the four states above: it is listed only when the
						// roll succeeds and IsAddDeBuffToAlly accepts it.
						if (GameUtil.IsElectedPercentage(skill.grantDisease))
						{
							var debuffStatus = new DeBuffStatusData(
                                DeBuffState.ILLNESS, Status.NONE, 0, skill.turnCount, true);
                            if (IsAddDeBuffToAlly(attackStatus, debuffStatus))
                            {
                                attackStatus.AddDeBuff(debuffStatus);
                                debuffGrantingList.Add(DeBuffState.ILLNESS);
                            }
						}
                    }

					// ターゲットとダメージ記録する
					attackList.Add(attackStatus);
					damageList.Add(damage);

					//状態異常付与
					debuffGrantingResultList.Add(debuffGrantingList);
				}
				// The result lists are nested by hit and then by target. For example, 2 hits on 3
				// allies give two inner lists of three entries each.
				enemyAttackResultList.Add(attackList);
				enemyDamageResultList.Add(damageList);

				//状態異常付与
				enemyDebuffGrantingResultList.Add(debuffGrantingResultList);
			}

			// 攻撃結果を保存する
			gameData.GameMaster.AddEnemySkillResult(enemyStatus,
                                             enemyAttackResultList,
                                             enemyDamageResultList,
                                             EnemySkillType.ATTACK, true);

			//状態異常付与
			gameData.GameMaster.AddEnemySkillResult(enemyStatus,
                                             enemyAttackResultList,
                                             enemyDebuffGrantingResultList,
                                             EnemySkillType.DEBUFF_GRANTING);
        }

        /**
         * 残りHP依存攻撃・最大HP依存攻撃+状態異常付与スキルの倍率を発動する。
         * @param isMax trueなら最大HP依存スキル false残りHP依存スキル
         */
        public void PerceDamageWithDebuffSkill(
            List<PawnStatusData> allyStatusList,
            bool isMax)
        {
			// Unlike the magnitude variant there is no attackCount loop. Targets are chosen once
			// and each is hit a single time, so the outer result lists always hold exactly one
			// entry.
			var targetAllyStatusList = new List<PawnStatusData>(allyStatusList);
			var enemyAttackResultList = new List<List<PawnStatusData>>();
			var enemyDamageResultList = new List<List<int>>();
			//状態異常付与
			var enemyDebuffGrantingResultList = new List<List<List<DeBuffState>>>();

			// 攻撃範囲に応じてターゲット味方の決定
            if(skill.RangeOfSkillType(EnemySkillType.ATTACK) == Range.SINGLE)
            {
                targetAllyStatusList.Clear();
                int targetAttackCount = 0;
                if (skill.TargetCountOfSkillType(EnemySkillType.ATTACK) > allyStatusList.Count)
                {
                    targetAttackCount = allyStatusList.Count;
                }
                else
                {
                    targetAttackCount = skill.TargetCountOfSkillType(EnemySkillType.ATTACK);
                }
                targetAllyStatusList.AddRange(PawnUtil.GetAliveRandomList(allyStatusList, targetAttackCount));//スキルの対象数
            }

			var attackList = new List<PawnStatusData>();
			var damageList = new List<int>();

            //状態異常付与
			var debuffGrantingList = new List<DeBuffState>();
			var debuffGrantingResultList = new List<List<DeBuffState>>();

            // 攻撃対象の数分探索開始
            for (var i = 0; i < targetAllyStatusList.Count; i++)
            {
				var attackStatus = targetAllyStatusList[i];

				// ダメージ処理
				var damage = 0;
				// The damage comes only from the target's own maximum HP or current HP and the
				// skill's percentage, and no reduction step is applied.
				if (isMax)
				{
					damage = AtkCalc.CalcPerMaxHpDamageSkill(attackStatus,
														   skill.maxMagni);
				}
				else
				{
					damage = AtkCalc.CalcPerNowHpDamageSkill(attackStatus,
														skill.remainMagni);
				}
                attackStatus.HitDamage(damage);
                gameData.GameMaster.RecoveryWhenDamage(attackStatus);

				// ダメージ保持
				skillDamage = damage;

	            // 状態異常付与
				if (skill.grantPoison != 0)
				{
					debuffGrantingList.Add(DeBuffState.POISON);
	                if (GameUtil.IsElectedPercentage(skill.grantPoison))
	                {
	                    var debuffStatus = new DeBuffStatusData(
							DeBuffState.POISON, Status.NONE, skill.poisonMagni, skill.turnCount, true);
	                    if (IsAddDeBuffToAlly(attackStatus, debuffStatus))
	                    {
							attackStatus.AddDeBuff(debuffStatus);
	                    }
	                }
	            }
				if (skill.grantParalysis != 0)
				{
					debuffGrantingList.Add(DeBuffState.PARALYSIS);
					if (GameUtil.IsElectedPercentage(skill.grantParalysis))
					{
						var debuffStatus = new DeBuffStatusData(
							DeBuffState.PARALYSIS, Status.NONE, 0, skill.turnCount, true);
						if (IsAddDeBuffToAlly(attackStatus, debuffStatus))
						{
							attackStatus.AddDeBuff(debuffStatus);
						}
					}
				}
				if (skill.grantSealing != 0)
				{
					debuffGrantingList.Add(DeBuffState.SEALED);
					if (GameUtil.IsElectedPercentage(skill.grantSealing))
					{
						var debuffStatus = new DeBuffStatusData(
							DeBuffState.SEALED, Status.NONE, 0, skill.turnCount, true);
						if (IsAddDeBuffToAlly(attackStatus, debuffStatus))
						{
							attackStatus.AddDeBuff(debuffStatus);
						}
					}
				}
				if (skill.grantInjury != 0)
				{
					debuffGrantingList.Add(DeBuffState.INJURY);
					if (GameUtil.IsElectedPercentage(skill.grantInjury))
					{
						var debuffStatus = new DeBuffStatusData(
							DeBuffState.INJURY, Status.NONE, 0, skill.turnCount, true);
						if (IsAddDeBuffToAlly(attackStatus, debuffStatus))
						{
							attackStatus.AddDeBuff(debuffStatus);
						}
					}
				}
				if (skill.grantDisease != 0)
				{
					if (GameUtil.IsElectedPercentage(skill.grantDisease))
					{
						var debuffStatus = new DeBuffStatusData(
							DeBuffState.ILLNESS, Status.NONE, 0, skill.turnCount, true);
						if (IsAddDeBuffToAlly(attackStatus, debuffStatus))
						{
							attackStatus.AddDeBuff(debuffStatus);
							debuffGrantingList.Add(DeBuffState.ILLNESS);
						}
					}
				}

				// ターゲットとダメージ記録する
				attackList.Add(attackStatus);
				damageList.Add(damage);

				//状態異常付与
				debuffGrantingResultList.Add(debuffGrantingList);
            }
            enemyAttackResultList.Add(attackList);
			enemyDamageResultList.Add(damageList);
			enemyDebuffGrantingResultList.Add(debuffGrantingResultList);

            // 攻撃結果を保存する
			gameData.GameMaster.AddEnemySkillResult(enemyStatus,
                                                    enemyAttackResultList,
                                                    enemyDamageResultList,
                                                    EnemySkillType.ATTACK, true);

			gameData.GameMaster.AddEnemySkillResult(enemyStatus,
													enemyAttackResultList,
                                                    enemyDebuffGrantingResultList,
                                                    EnemySkillType.DEBUFF_GRANTING);
        }

        /**
         * 攻撃力攻撃スキルの倍率を発動する。
         */
        public void AttackSkill(List<PawnStatusData> allyStatusList)
        {
            // Mirrors AttackWithDebuffSkill without any debuff granting. Each magnitude that is
            // set runs independently and records its own ATTACK result.
            if (skill.IsSetDamageMagni())
            {
                MagniDamageSkill(allyStatusList);
            }
            if (skill.IsSetRemainMagni())
            {
                PerceDamageSkill(allyStatusList, false);
            }
            if (skill.IsSetMaxMagni())
            {
                PerceDamageSkill(allyStatusList, true);
            }
        }

        /**
         * 攻撃力攻撃スキルの倍率を発動する。
         */
		public void MagniDamageSkill(List<PawnStatusData> allyStatusList)
        {
			var targetAllyStatusList = new List<PawnStatusData>(allyStatusList);

			// 攻撃範囲に応じてターゲット味方の決定
			var enemyAttackResultList = new List<List<PawnStatusData>>();
			var enemyDamageResultList = new List<List<int>>();
            // 攻撃番数の数分探索かつダメージ処理開始
			for (var i = 0; i < skill.attackCount; i++)
            {
				// The targets are re-chosen at random on every hit for a SINGLE range. For any
				// other range, every ally in the copied list is hit attackCount times.
				if (skill.RangeOfSkillType(EnemySkillType.ATTACK) == Range.SINGLE)
				{
					targetAllyStatusList.Clear();
                    int targetAttackCount = 0;
                    if (skill.TargetCountOfSkillType(EnemySkillType.ATTACK) > allyStatusList.Count)
                    {
                        targetAttackCount = allyStatusList.Count;
                    }
                    else
                    {
                        targetAttackCount = skill.TargetCountOfSkillType(EnemySkillType.ATTACK);
                    }
					targetAllyStatusList.AddRange(PawnUtil.GetAliveRandomList(allyStatusList, targetAttackCount));//スキルの対象数
				}
				var attackList = new List<PawnStatusData>();
				var damageList = new List<int>();

				// 攻撃対象の数分ダメージ処理開始
				for (var j = 0; j < targetAllyStatusList.Count; j++)
				{
					var attackStatus = targetAllyStatusList[j];

					// ダメージ処理	
					var damage = AtkCalc.CalcMagniDamageSkill(enemyStatus,
                                                       attackStatus,
													   skill.damageMagni);
					damage = AtkCalc.CalcAfterReductionDamage(damage,
                                                       attackStatus,
													   gameData.GetLeaderData(),
													   gameData.GetHelperData(),
													   enemyStatus);
                    attackStatus.HitDamage(damage);
                    gameData.GameMaster.RecoveryWhenDamage(attackStatus);

					// ダメージ保持
					skillDamage = damage;

					// ターゲットとダメージ記録する
					attackList.Add(attackStatus);
					damageList.Add(damage);
				}
				enemyAttackResultList.Add(attackList);
				enemyDamageResultList.Add(damageList);
            }

			gameData.GameMaster.AddEnemySkillResult(enemyStatus,
                                             enemyAttackResultList,
                                             enemyDamageResultList,
                                             EnemySkillType.ATTACK, true);
        }

        /**
         * 残りHP依存攻撃かつ最大HP依存攻撃スキルの倍率を発動する。
         * @param isMax trueなら最大HP依存スキル false残りHP依存スキル
         */
        public void PerceDamageSkill(List<PawnStatusData> allyStatusList, bool isMax)
        {
			// A single pass: targets are chosen once, each takes one HP-percentage hit, and one
			// ATTACK result with a single inner list is recorded.
			var targetAllyStatusList = new List<PawnStatusData>(allyStatusList);

			// 攻撃範囲に応じてターゲット味方の決定
			if (skill.RangeOfSkillType(EnemySkillType.ATTACK) == Range.SINGLE)
			{
				targetAllyStatusList.Clear();
                int targetAttackCount = 0;
                if (skill.TargetCountOfSkillType(EnemySkillType.ATTACK) > allyStatusList.Count)
                {
                    targetAttackCount = allyStatusList.Count;
                }
                else
                {
                    targetAttackCount = skill.TargetCountOfSkillType(EnemySkillType.ATTACK);
                }
				targetAllyStatusList.AddRange(PawnUtil.GetAliveRandomList(allyStatusList, targetAttackCount));//スキルの対象数
			}
			var attackList = new List<PawnStatusData>();
			var damageList = new List<int>();

			// 攻撃対象の数分ダメージ処理開始
			for (var i = 0; i < targetAllyStatusList.Count; i++)
			{
				var attackStatus = targetAllyStatusList[i];

				// ダメージ処理
				var damage = 0;
				if (isMax)
				{
					damage = AtkCalc.CalcPerMaxHpDamageSkill(attackStatus,
														   skill.maxMagni);
				}
				else
				{
					damage = AtkCalc.CalcPerNowHpDamageSkill(attackStatus, 
														skill.remainMagni);
				}
                attackStatus.HitDamage(damage);
                gameData.GameMaster.RecoveryWhenDamage(attackStatus);

				// ダメージ保持
				skillDamage = damage;

				// ターゲットとダメージ記録する
				attackList.Add(attackStatus);
				damageList.Add(damage);
			}
			var enemyAttackResultList = new List<List<PawnStatusData>>();
			enemyAttackResultList.Add(attackList);

			var enemyDamageResultList = new List<List<int>>();
			enemyDamageResultList.Add(damageList);

			// 攻撃結果を保存する
			gameData.GameMaster.AddEnemySkillResult(enemyStatus,
													enemyAttackResultList,
													enemyDamageResultList,
													EnemySkillType.ATTACK, true);
        }

        /**
         * 攻撃力バフスキルを発動する。
         */
        public void AttackUpSkill()
        {
            // All three buff methods change only the acting enemy, each adding one BuffStatusData
            // that lasts skill.turnCount turns and takes its strength from the matching skill
            // magnitude.
            var buffStatus = new BuffStatusData(
                BuffState.STATUS_UP, Status.ATTACK, skill.atkUpMagni, skill.turnCount, true);
            enemyStatus.AddBuff(buffStatus);
        }
        
		/**
         * 防御力バフスキルを発動する。
         */
		public void DefenceUpSkill()
		{
			var buffStatus = new BuffStatusData(
				BuffState.STATUS_UP, Status.DEFENCE, skill.defUpMagni, skill.turnCount, true);
			enemyStatus.AddBuff(buffStatus);
		}

        /**
         * 被ダメージ軽減バフスキルを発動する。
         */
		public void ReductionDamageSkill()
		{
			var buffStatus = new BuffStatusData(
				BuffState.DAMAGE_REDUCTION, Status.NONE, skill.mitigateMagni, skill.turnCount, true);
			enemyStatus.AddBuff(buffStatus);
		}

        /**
         * 回復HP回復スキルを発動する。
         */
        public void HealHPSkill(List<PawnStatusData> enemyStatusList)
		{
			var healHpList = new List<PawnStatusData>();
			var healList = new List<int>();

			foreach (var healPawnStatus in enemyStatusList)
			{
				// Dead enemies are skipped and left out of the result. If every target is dead, a
				// result holding one empty inner list is still recorded.
				if (healPawnStatus.IsDead())
                {
					continue;
                }
				var heal = AtkCalc.CalcHealSkill(healPawnStatus, skill.recMagni);
                // The amount comes from the skill's recMagni applied to the target's status, and
                // that same amount is both cured and recorded.
                healPawnStatus.CureHP(heal);

				// ターゲットと回復記録する
				healHpList.Add(healPawnStatus);
				healList.Add(heal);
			}

			var enemyHpHealResultList = new List<List<PawnStatusData>>();
			enemyHpHealResultList.Add(healHpList);

			var enemyHpHealList = new List<List<int>>();
			enemyHpHealList.Add(healList);

			// 回復結果を保存
			gameData.GameMaster.AddEnemySkillResult(enemyStatus,
                                             enemyHpHealResultList,
                                             enemyHpHealList,
                                             EnemySkillType.RECOVERY, false);
		}

        /**
         * 状態異常解除スキルを発動する。
         */
        public void ReleaseAbnormalSkill()
        {
            // Each flag is checked on its own, so one skill may clear several states, and only
            // from the acting enemy.
            if (skill.releasePoison) 
            {
                enemyStatus.ReleaseDeBuff(DeBuffState.POISON, Status.NONE);
            }
            if (skill.releaseParalysis) 
            {
                enemyStatus.ReleaseDeBuff(DeBuffState.PARALYSIS, Status.NONE);
            }
            if (skill.releaseSealing) 
            {
                enemyStatus.ReleaseDeBuff(DeBuffState.SEALED, Status.NONE);
            }
            if (skill.releaseInjury) 
            {
                enemyStatus.ReleaseDeBuff(DeBuffState.INJURY, Status.NONE);
            }
            if (skill.releaseDisease) 
            {
                enemyStatus.ReleaseDeBuff(DeBuffState.ILLNESS, Status.NONE);
            }
        }

        /**
         * 状態異常防御スキルを発動する。
         */
        public void DefenceAbnormalSkill()
        {
            if (skill.defPoison) 
            {
                // Each enabled state gets a defence entry on the acting enemy for skill.turnCount
                // turns, always with the value 1.0f.
                enemyStatus.AddDefenceDeBuff(DeBuffState.POISON, skill.turnCount, 1.0f);
            }
            if (skill.defParalysis) 
            {
                enemyStatus.AddDefenceDeBuff(DeBuffState.PARALYSIS, skill.turnCount, 1.0f);
            }
            if (skill.defSealing) 
            {
                enemyStatus.AddDefenceDeBuff(DeBuffState.SEALED, skill.turnCount, 1.0f);
            }
            if (skill.defInjury) 
            {
                enemyStatus.AddDefenceDeBuff(DeBuffState.INJURY, skill.turnCount, 1.0f);
            }
            if (skill.defDisease) 
            {
                enemyStatus.AddDefenceDeBuff(DeBuffState.ILLNESS, skill.turnCount, 1.0f);
            }
        }

        /**
         * 状態異常付与スキルを発動する。
         */
        public void GrantingAbnormalSkill(List<PawnStatusData> allyStatusList)
        {
            GFTLog.D("EnemySkillAct GrantingAbnormalSkill");
			var statusAllyList = new List<PawnStatusData>();
			// Created once, outside the ally loop, and shared by every recorded ally. Its states
			// accumulate, and once it holds any entry every later ally is recorded too. For
			// example, with a nonzero poison rate and two allies, both are recorded against one
			// list holding POISON twice.
			var debuffGrantingList = new List<DeBuffState>();
			var debuffGrantingResultList = new List<List<DeBuffState>>();

            foreach(var allyStautus in allyStatusList) {
                if (skill.grantPoison != 0)
                {
                    debuffGrantingList.Add(DeBuffState.POISON);
                    if (GameUtil.IsElectedPercentage(skill.grantPoison)) 
                    {
                        var debuffStatus = new DeBuffStatusData(
                            DeBuffState.POISON, Status.NONE, skill.poisonMagni, skill.turnCount, true);
                        if (IsAddDeBuffToAlly(allyStautus, debuffStatus)) 
                        {
                            allyStautus.AddDeBuff(debuffStatus);
                        }
                    }
                }
                if (skill.grantParalysis != 0)
                {
                    debuffGrantingList.Add(DeBuffState.PARALYSIS);
                    if (GameUtil.IsElectedPercentage(skill.grantParalysis)) 
                    {
                        var debuffStatus = new DeBuffStatusData(
                            DeBuffState.PARALYSIS, Status.NONE, 0, skill.turnCount, true);
                        if (IsAddDeBuffToAlly(allyStautus, debuffStatus)) 
                        {
                            allyStautus.AddDeBuff(debuffStatus);
                        }
                    }
                }
                if (skill.grantSealing != 0)
                {
                    debuffGrantingList.Add(DeBuffState.SEALED);
                    if (GameUtil.IsElectedPercentage(skill.grantSealing)) 
                    {
                        var debuffStatus =new DeBuffStatusData(
                            DeBuffState.SEALED, Status.NONE, 0, skill.turnCount, true);
                        if (IsAddDeBuffToAlly(allyStautus, debuffStatus))
                        {
                            allyStautus.AddDeBuff(debuffStatus);
                        }
                    }
                }
                if (skill.grantInjury != 0)
                {
                    debuffGrantingList.Add(DeBuffState.INJURY);
                    if (GameUtil.IsElectedPercentage(skill.grantInjury)) 
                    {
                        var debuffStatus =new DeBuffStatusData(
							DeBuffState.INJURY, Status.NONE, 0, skill.turnCount, true);
                        if (IsAddDeBuffToAlly(allyStautus, debuffStatus))
                        {
							allyStautus.AddDeBuff(debuffStatus);
                        }
                    }
                }
                if (skill.grantDisease != 0)
                {
                    // Here illness is listed whenever its rate is nonzero, as the other states
                    // are, unlike the attack-with-debuff paths, where illness is listed only on
                    // success.
                    debuffGrantingList.Add(DeBuffState.ILLNESS);
                    if (GameUtil.IsElectedPercentage(skill.grantDisease)) 
                    {
                        var debuffStatus = new DeBuffStatusData(
                            DeBuffState.ILLNESS, Status.NONE, 0, skill.turnCount, true);
                        if (IsAddDeBuffToAlly(allyStautus, debuffStatus))
                        {
                            allyStautus.AddDeBuff(debuffStatus);
                        }
                    }
                }
                if(debuffGrantingList.Count != 0 )
                {
                    statusAllyList.Add(allyStautus);
                    debuffGrantingResultList.Add(debuffGrantingList);
                }
            }
            // Nothing is reported when no rate was nonzero for any ally, so a skill with all rates
            // at zero leaves no DEBUFF_GRANTING result.
            if(statusAllyList.Count != 0)
            {
                var enemyDebuffGrantingResultList = new List<List<PawnStatusData>> ();
                enemyDebuffGrantingResultList.Add(statusAllyList);
                gameData.GameMaster.AddEnemySkillResult(enemyStatus,
                                                    enemyDebuffGrantingResultList,
                                                    debuffGrantingResultList,
                                                    EnemySkillType.DEBUFF_GRANTING);
            }
        }

        public bool IsAddDeBuffToAlly(PawnStatusData statusData, DeBuffStatusData debuffData)
        {
            // Every grant path in this class calls AddDeBuff only after this check passes, and the
            // decision is left entirely to the game data.
            return gameData.IsAddDeBuffToAlly(statusData, debuffData);
        }
	}
}
