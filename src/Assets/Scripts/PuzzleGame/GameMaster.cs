/*
 * Works out one turn of a battle between an ally team and a group of enemies, and keeps what
 * happened so callers can show it. StartCalc runs the phases in a fixed order: allies attack, ally
 * poison and gradual heal settle, dead main allies are swapped, enemies attack or use skills,
 * swaps run again, enemy poison and heal settle, and the turn's damage is stored in the game data.
 * Each phase writes into public result lists, which the Get methods later search by slot. The
 * fields attackerSlot and targetSlot are shared scratch values that the target finders write as a
 * side effect, so each result must be built right after its target is picked.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class GameMaster
    {
        /// <summary>
        /// Outcome of the turn; every phase but the swaps and CalcEnd returns at once unless this
        /// is still CONTINUE.
        /// </summary>
        public enum GameDecision
        {
            CONTINUE,
            WIN,
            LOSE,
        }

        /// <summary>
        /// One ally or enemy normal attack: who hit, which slot was hit and the damage dealt.
        /// </summary>
        public struct AttackResult
        {
            public int attackerSlot, targetSlot, point;
            public DeBuffState grantingAbnormal;

            /// <summary>
            /// Leaves grantingAbnormal as NONE; the getters use this constructor with target -1 and
            /// point 0 to mean that no attack was recorded.
            /// </summary>
            public AttackResult(int attackerSlot, int targetSlot, int point)
            {
                this.attackerSlot = attackerSlot;
                this.targetSlot = targetSlot;
                this.point = point;
                this.grantingAbnormal = DeBuffState.NONE;
            }

            public AttackResult(int attackerSlot, int targetSlot, int point, DeBuffState debuff)
            {
                this.attackerSlot = attackerSlot;
                this.targetSlot = targetSlot;
                this.point = point;
                this.grantingAbnormal = debuff;
            }
        }

        /// <summary>
        /// One target of one hit of an enemy skill, with the amount and the abnormal states the hit
        /// gives.
        /// </summary>
        public struct SkillPerTarget
        {
            public int targetSlot, point;
            public List<DeBuffState> grantingAbnormalList;

            public SkillPerTarget(int targetSlot, int point)
            {
                this.targetSlot = targetSlot;
                this.point = point;
                grantingAbnormalList = new List<DeBuffState>();
            }

            /// <summary>
            /// Makes a new list from the one passed in, so later changes to the caller's list do
            /// not reach this struct; the object initializers in AddEnemySkillResult skip this
            /// constructor and keep the caller's list.
            /// </summary>
            public SkillPerTarget(int targetSlot, int point, List<DeBuffState> grantingAbnormalList)
            {
                this.targetSlot = targetSlot;
                this.point = point;
                this.grantingAbnormalList = new List<DeBuffState>(grantingAbnormalList);
            }
        }

        /// <summary>
        /// Amount of poison damage or healing applied to one slot.
        /// </summary>
        public struct BuffDebuffResult
        {
            public int targetSlot, point;

            public BuffDebuffResult(int targetSlot, int point)
            {
                this.targetSlot = targetSlot;
                this.point = point;
            }
        }

        /// <summary>
        /// All targets reached by one hit of a skill.
        /// </summary>
        public struct SkillPerTime
        {
            public List<SkillPerTarget> skillPerTargetList;
        }

        /// <summary>
        /// Full record of one enemy skill use; isDamage says whether targetSlot values index allies
        /// (true) or enemies (false).
        /// </summary>
        public struct SkillResult
        {
            public int attackerSlot;
            public EnemySkillType skillType;
            public List<SkillPerTime> skillPerTimeList;
            public bool isDamage;
        }

        #region data

        AbstractGameData gameData;
        /// <summary>
        /// Owns the main and sub ally members; ally deaths, swaps and the LOSE check are decided
        /// through it.
        /// </summary>
        AllyTeamData allyTeamData;

        /// <summary>
        /// Set to allyTeamData.mainStatusDataList in StartCalc, so it is that same list and not a
        /// copy; changes made through allyTeamData show here.
        /// </summary>
        List<PawnStatusData> allyList;
        EnemyAllData enemyAllData;
        /// <summary>
        /// Status data of the Enemy objects passed to StartCalc, in their order, so an index here
        /// is an enemy slot number.
        /// </summary>
        List<PawnStatusData> enemyList;

        public GameDecision gameDecision;

        /// <summary>
        /// Filled during StartCalc and read through the Get methods; every list below is rebuilt
        /// empty at the start of each turn.
        /// </summary>
        public List<AttackResult> allyAttackResultList;

        public List<BuffDebuffResult> allyPoisonDamageList;

        public List<BuffDebuffResult> allyGraduallyHealList;

        public List<BuffDebuffResult> allyRecoveryWhenDamageList;

        public List<AttackResult> enemyAttackResultList;

        public List<SkillResult> enemySkillResultList;

        public List<BuffDebuffResult> enemyPoisonDamageList;

        public List<BuffDebuffResult> enemyGraduallyHealList;

        #endregion

        #region local value

        /// <summary>
        /// Scratch slots for the result being built; GetTargetEnemy and GetTargetAlly overwrite
        /// targetSlot as they choose a target.
        /// </summary>
        int attackerSlot, targetSlot;

        #endregion

        /// <summary>
        /// Sets up the same empty state as InitGameMaster, so the getters return their zero
        /// defaults if called before StartCalc.
        /// </summary>
        public GameMaster(AbstractGameData gameData, AllyTeamData allyTeamData, EnemyAllData enemyAllData)
        {
            this.gameData = gameData;
            this.allyTeamData = allyTeamData;
            this.allyList = new List<PawnStatusData>();

            this.enemyAllData = enemyAllData;
            this.enemyList = new List<PawnStatusData>();

            this.gameDecision = GameDecision.CONTINUE;

            this.allyAttackResultList = new List<AttackResult>();
            this.allyPoisonDamageList = new List<BuffDebuffResult>();
            this.allyGraduallyHealList = new List<BuffDebuffResult>();
            this.allyRecoveryWhenDamageList = new List<BuffDebuffResult>();

            this.enemyAttackResultList = new List<AttackResult>();
            this.enemySkillResultList = new List<SkillResult>();
            this.enemyPoisonDamageList = new List<BuffDebuffResult>();
            this.enemyGraduallyHealList = new List<BuffDebuffResult>();
        }

        /// <summary>
        /// Call once per turn. The enemy list must be in slot order, because slot numbers in every
        /// result are indexes into it.
        /// </summary>
        public void StartCalc(List<Enemy> enemyList)
        {
            // Clears the results of the last turn; without it the enemy list would grow by one
            // copy of each enemy every turn.
            InitGameMaster();

            // 初期化
            allyList = allyTeamData.mainStatusDataList;
            foreach (Enemy enemy in enemyList)
            {
                this.enemyList.Add(enemy.EnemyStatusData);
            }
            // Slot the enemy group for the current battle marks as the preferred target of the
            // allies.
            int targetSlotNum = (int)enemyAllData.GetEnemyGroupForBattleCount(gameData.NowBattleCount).targetEnemySlot;

            // 味方が敵にダメージ
            CalcToEnemyDamage(targetSlotNum);
            // 味方が蓄積ダメージと蓄積回復
            LiquidateAllyPoisonAndHeal();
            // 交代処理
            SwapStatus();
            // 敵が味方にダメージ
            CalcToAllyDamage();
            // 交代処理
            SwapStatus();
            // 敵が蓄積ダメージと蓄積回復
            LiquidateEnemyPoisonAndHeal();
            // ターンの与ダメージ記録
            CalcEnd();
        }

        /// <summary>
        /// Gives each result list a new instance rather than clearing the old one, so a caller
        /// still holding last turn's list keeps its contents.
        /// </summary>
        void InitGameMaster()
        {
            allyList = new List<PawnStatusData>();
            enemyList = new List<PawnStatusData>();

            gameDecision = GameDecision.CONTINUE;

            allyAttackResultList = new List<AttackResult>();
            allyPoisonDamageList = new List<BuffDebuffResult>();
            allyGraduallyHealList = new List<BuffDebuffResult>();
            allyRecoveryWhenDamageList = new List<BuffDebuffResult>();

            enemyAttackResultList = new List<AttackResult>();
            enemySkillResultList = new List<SkillResult>();
            enemyPoisonDamageList = new List<BuffDebuffResult>();
            enemyGraduallyHealList = new List<BuffDebuffResult>();
        }

        /// <summary>
        /// Each living ally that can attack hits one enemy, once per turn. Allies with maxHp or
        /// factor at or below zero never attack.
        /// </summary>
        void CalcToEnemyDamage(int targetSlotNum)
        {
            if (gameDecision != GameDecision.CONTINUE)
            {
                return;
            }

            // Stored in the field so that a fallback target chosen by GetTargetEnemy carries over
            // to the next ally in the loop.
            targetSlot = targetSlotNum;
            for (int i = 0; i < allyList.Count; i++)
            {
                // This variable points at the element of allyList, so damage and effects applied
                // through it change that ally.
                PawnStatusData allyStatusCopy = allyList[i];

                // 攻撃しない
                if (allyStatusCopy.maxHp <= 0)
                {
                    continue;
                }
                // 死んでいたら攻撃しない
                if (allyStatusCopy.IsDead())
                {
                    continue;
                }
                if (allyStatusCopy.factor <= 0)
                {
                    continue;
                }

                attackerSlot = i;
                PawnStatusData targetEnemyPawnStatus = new PawnStatusData();
                // A preferred slot past the end of the enemy list is ignored, and the first living
                // enemy is taken instead.
                if (targetSlotNum < enemyList.Count)
                {
                    targetEnemyPawnStatus = GetTargetEnemy(targetSlot);
                }
                else
                {
                    targetEnemyPawnStatus = GetTargetEnemy();
                }
                // GetTargetEnemy(int) already falls back when the slot is dead, so this second
                // check only repeats the search.
                if (targetEnemyPawnStatus != null && targetEnemyPawnStatus.IsDead())
                {
                    targetEnemyPawnStatus = GetTargetEnemy();
                }
                // No living enemy is left: the turn is marked as won, but the ally still strikes
                // the enemy at the last stored slot and the loop goes on for the remaining allies.
                if (targetEnemyPawnStatus == null)
                {
                    gameDecision = GameDecision.WIN;
                    targetEnemyPawnStatus = enemyList[targetSlot];
                }

                // Raw damage uses the attacker, the leader and the helper data against the target;
                // the second call then applies the target's own reduction.
                int damage = AtkCalc.CalcDamage(allyStatusCopy, gameData.GetLeaderData(), gameData.GetHelperData(), targetEnemyPawnStatus);
                damage = AtkCalc.CalcAfterReductionDamage(damage, targetEnemyPawnStatus);
                targetEnemyPawnStatus.HitDamage(damage);

                allyAttackResultList.Add(new AttackResult() { attackerSlot = attackerSlot, targetSlot = targetSlot, point = damage });
                // Debuffs are granted only on a hit that did damage, so a hit of 0 or less gives
                // no abnormal state.
                if (damage > 0)
                {
                    GrantAbnormalAfterAttack(allyStatusCopy, targetEnemyPawnStatus);
                }
            }

            if (IsEnemyAllDead())
            {
                gameDecision = GameDecision.WIN;
            }
        }

        /// <summary>
        /// Asks the game data which debuffs this ally adds on attack, then adds each one the enemy
        /// may take, one check per debuff.
        /// </summary>
        void GrantAbnormalAfterAttack(PawnStatusData allyData, PawnStatusData enemyData)
        {
            List<DeBuffStatusData> add = gameData.GetAddDeBuffListToEnemyDuringAttack(allyData);
            foreach (DeBuffStatusData debuff in add)
            {
                if (gameData.IsAddDeBuffToEnemy(enemyData, debuff))
                {
                    enemyData.AddDeBuff(debuff);
                }
            }
        }

        /// <summary>
        /// Settles poison and gradual heal for each living ally after the ally attack phase.
        /// </summary>
        void LiquidateAllyPoisonAndHeal()
        {
            if (gameDecision != GameDecision.CONTINUE)
            {
                return;
            }

            for (int i = 0; i < allyList.Count; i++)
            {
                PawnStatusData allyStatusCopy = allyList[i];

                if (allyStatusCopy.IsDead())
                {
                    continue;
                }

                targetSlot = i;

                if (allyStatusCopy.IsExistDebuffState(DeBuffState.POISON))
                {
                    // The amount is read and recorded before HitPoisonDamage applies it, so the
                    // record shows the poison of this turn.
                    int poisonDamage = allyStatusCopy.GetPoisonDamage();
                    allyPoisonDamageList.Add(new BuffDebuffResult() { targetSlot = targetSlot, point = poisonDamage });
                    allyStatusCopy.HitPoisonDamage();
                }

                // Unlike the enemy version, this runs for each living ally with no buff check, so
                // an entry is recorded even when the amount is 0.
                int graduallyHeal = allyStatusCopy.GetGraduallyHeal();
                allyGraduallyHealList.Add(new BuffDebuffResult() { targetSlot = targetSlot, point = graduallyHeal });
                allyStatusCopy.CureGraduallyHeal();
            }
            // Uses allyTeamData rather than allyList, so the team decides whether anyone counts as
            // still alive.
            if (!allyTeamData.ExistAliveAlly())
            {
                gameDecision = GameDecision.LOSE;
            }
        }

        /// <summary>
        /// For each main slot whose member is dead, swaps in a sub member while allyTeamData still
        /// has one. isSwap is cleared on every main slot first, then set on the object read before
        /// ChangeMainStatusData runs. Called after each damage phase so the next phase sees the
        /// swapped team.
        /// </summary>
        void SwapStatus()
        {
            for (int i = 0; i < allyList.Count; i++)
            {
                PawnStatusData mainStatusData = allyList[i];
                mainStatusData.isSwap = false;
                if (mainStatusData.IsDead() && allyTeamData.ExistSubMember())
                {
                    allyTeamData.ChangeMainStatusData((AllySlot)i);
                    mainStatusData.isSwap = true;
                }
            }
        }

        /// <summary>
        /// Each enemy that is alive and not paralyzed acts once: it either uses a skill or makes a
        /// normal attack on one random living ally.
        /// </summary>
        void CalcToAllyDamage()
        {
            if (gameDecision != GameDecision.CONTINUE)
            {
                return;
            }

            for (int i = 0; i < enemyList.Count; i++)
            {
                PawnStatusData enemyStatus = enemyList[i];

                // 死んでいたら攻撃しない
                if (enemyStatus.IsDead() || enemyStatus.IsExistDebuffState(DeBuffState.PARALYSIS))
                {
                    continue;
                }

                attackerSlot = i;

                PawnStatusData targetAllyPawnStatus = GetTargetAlly();
                // No target was found, so the turn ends as a loss and the enemies left in the loop
                // do not act.
                if (targetAllyPawnStatus == null)
                {
                    gameDecision = GameDecision.LOSE;
                    return;
                }

                // Built per enemy with the chosen target and the current turn, so the skill choice
                // can depend on the turn number.
                EnemySkillCalc skillCalc = new EnemySkillCalc(gameData, enemyStatus, targetAllyPawnStatus, gameData.CurrentTurn);

                int damage = 0;

                // When DoSkill returns true, no normal attack is applied or recorded here for this
                // enemy.
                if (!skillCalc.DoSkill(allyList, enemyList))
                {
                    // Same two steps as the ally attack, but here the leader and helper data are
                    // used in the reduction step on the ally side.
                    damage = AtkCalc.CalcDamage(enemyStatus, targetAllyPawnStatus);

                    damage = AtkCalc.CalcAfterReductionDamage(damage, targetAllyPawnStatus, gameData.GetLeaderData(), gameData.GetHelperData(), enemyStatus);

                    targetAllyPawnStatus.HitDamage(damage);

                    // targetSlot was set by GetTargetAlly just above, so it is the slot of the
                    // ally that was hit.
                    enemyAttackResultList.Add(new AttackResult() { attackerSlot = attackerSlot, targetSlot = targetSlot, point = damage });
                }

                // ダメージ時回復系
                RecoveryWhenDamage(targetAllyPawnStatus);
            }
            if (!allyTeamData.ExistAliveAlly())
            {
                gameDecision = GameDecision.LOSE;
            }
        }

        /// <summary>
        /// Heals an ally that was just targeted, using the ally's heal stat times a team-wide
        /// factor plus an ally-specific factor. For example, heal 200 with factors 0.1 and 0.05
        /// gives 200 * 0.15 = 30 HP. Dead allies get nothing and no record.
        /// </summary>
        public void RecoveryWhenDamage(PawnStatusData allyStatus)
        {
            if (allyStatus.IsDead())
            {
                return;
            }

            float heal = gameData.GetRecoverySizeWhenDamage();

            heal += gameData.GetRecoverySizeWhenDamage(allyStatus);

            int total = Mathf.RoundToInt(allyStatus.heal * heal);

            // An entry is added even when the total is 0; the slot is -1 if the ally is not in
            // allyList.
            allyRecoveryWhenDamageList.Add(new BuffDebuffResult() { targetSlot = GetAllySlotNumFromPawnData(allyStatus), point = total });

            allyStatus.CureHP(total);
        }

        /// <summary>
        /// Settles poison and gradual heal for each living enemy after the enemy attack phase, then
        /// checks for a win.
        /// </summary>
        void LiquidateEnemyPoisonAndHeal()
        {
            if (gameDecision != GameDecision.CONTINUE)
            {
                return;
            }

            for (int i = 0; i < enemyList.Count; i++)
            {
                PawnStatusData enemyStatusCopy = enemyList[i];

                if (enemyStatusCopy.IsDead())
                {
                    continue;
                }

                targetSlot = i;

                if (enemyStatusCopy.IsExistDebuffState(DeBuffState.POISON))
                {
                    int poisonDamage = enemyStatusCopy.GetPoisonDamage();
                    enemyPoisonDamageList.Add(new BuffDebuffResult() { targetSlot = targetSlot, point = poisonDamage });
                    enemyStatusCopy.HitPoisonDamage();
                }

                // Enemies heal only while they hold the GRADUALLY_HEAL buff, so enemies without it
                // get no heal entry.
                if (enemyStatusCopy.IsExistBuffState(BuffState.GRADUALLY_HEAL))
                {
                    int graduallyHeal = enemyStatusCopy.GetGraduallyHeal();
                    enemyGraduallyHealList.Add(new BuffDebuffResult() { targetSlot = targetSlot, point = graduallyHeal });
                    enemyStatusCopy.CureGraduallyHeal();
                }
            }
            if (IsEnemyAllDead())
            {
                gameDecision = GameDecision.WIN;
            }
        }

        /// <summary>
        /// Runs even after the game is decided, so every turn adds one total to TurnDamageList.
        /// </summary>
        void CalcEnd()
        {
            // Ally normal attack damage plus enemy poison of this turn; skill damage kept by
            // gameData is added on the next line.
            int total = GetTotalDamageToEnemy();

            gameData.TurnDamageList.Add(total + gameData.GetSkillDamage());

            // Cleared after it is used so the skill damage of this turn is not counted again next
            // turn.
            gameData.ResetSkillDamage();
        }

        /// <summary>
        /// Stores one enemy skill use with an amount per target. Outer lists are per hit and inner
        /// lists per target, and pointListList must have the same shape as targetStatusListList.
        /// For example, targets [[A0, A2], [A1]] with points [[50, 40], [30]] give two hits: slots
        /// 0 and 2 take 50 and 40, then slot 1 takes 30.
        /// </summary>
        public void AddEnemySkillResult(PawnStatusData enemyStatus, List<List<PawnStatusData>> targetStatusListList,
                                    List<List<int>> pointListList, EnemySkillType type, bool isDamage = true)
        {
            int attackerSlot = GetEnemySlotNumFromPawnData(enemyStatus);

            List<List<int>> targetSlotLl = new List<List<int>>();

            // Damage skills hit allies, so targets are mapped to ally slots; other skills are
            // mapped to enemy slots.
            if (isDamage)
            {
                targetSlotLl = ConvertAllyStatusToAllySlotNum(targetStatusListList);
            }
            else
            {
                targetSlotLl = ConvertEnemyStatusToEnemySlotNum(targetStatusListList);
            }

            List<SkillPerTime> skillPerTimeList = new List<SkillPerTime>();

            for (int i = 0; i < targetSlotLl.Count; i++)
            {
                List<int> targetSlotList = targetSlotLl[i];

                List<int> pointList = pointListList[i];

                List<SkillPerTarget> skillPerTargetList = new List<SkillPerTarget>();
                for (int j = 0; j < targetSlotList.Count; j++)
                {
                    skillPerTargetList.Add(new SkillPerTarget() { targetSlot = targetSlotList[j], point = pointList[j], grantingAbnormalList = new List<DeBuffState>() });
                }
                skillPerTimeList.Add(new SkillPerTime() { skillPerTargetList = skillPerTargetList });
            }
            enemySkillResultList.Add(new SkillResult() { attackerSlot = attackerSlot, skillPerTimeList = skillPerTimeList, isDamage = isDamage, skillType = type });
        }

        /// <summary>
        /// Stores a skill that only gives debuffs to allies, with point 0 for each target.
        /// </summary>
        public void AddEnemySkillResult(PawnStatusData enemyStatus, List<List<PawnStatusData>> targetStatusListList, List<List<DeBuffState>> debuffListList, EnemySkillType type)
        {
            int attackerSlot = GetEnemySlotNumFromPawnData(enemyStatus);

            List<List<int>> targetSlotLl = ConvertAllyStatusToAllySlotNum(targetStatusListList);

            List<SkillPerTime> skillPerTimeList = new List<SkillPerTime>();

            for (int i = 0; i < targetSlotLl.Count; i++)
            {
                List<int> targetSlotList = targetSlotLl[i];

                List<SkillPerTarget> skillPerTargetList = new List<SkillPerTarget>();
                for (int j = 0; j < targetSlotList.Count; j++)
                {
                    // The debuff list is picked by the target index j, not by the hit index i, so
                    // target j gets debuffListList[j] in every hit; the list is stored as given,
                    // without a copy.
                    skillPerTargetList.Add(new SkillPerTarget() { targetSlot = targetSlotList[j], point = 0, grantingAbnormalList = debuffListList[j] });
                }
                skillPerTimeList.Add(new SkillPerTime() { skillPerTargetList = skillPerTargetList });
            }
            enemySkillResultList.Add(new SkillResult() { attackerSlot = attackerSlot, skillPerTimeList = skillPerTimeList, isDamage = true, skillType = type });
        }

        /// <summary>
        /// Like the overload above, but the debuffs are given per hit and per target, so
        /// debuffListListList[i][j] belongs to target j of hit i.
        /// </summary>
        public void AddEnemySkillResult(PawnStatusData enemyStatus, List<List<PawnStatusData>> targetStatusListList, List<List<List<DeBuffState>>> debuffListListList, EnemySkillType type)
        {
            int attackerSlot = GetEnemySlotNumFromPawnData(enemyStatus);

            List<List<int>> targetSlotLl = ConvertAllyStatusToAllySlotNum(targetStatusListList);

            List<SkillPerTime> skillPerTimeList = new List<SkillPerTime>();

            for (int i = 0; i < targetSlotLl.Count; i++)
            {
                List<int> targetSlotList = targetSlotLl[i];

                List<List<DeBuffState>> debuffListList = debuffListListList[i];

                List<SkillPerTarget> skillPerTargetList = new List<SkillPerTarget>();
                for (int j = 0; j < targetSlotList.Count; j++)
                {
                    skillPerTargetList.Add(new SkillPerTarget() { targetSlot = targetSlotList[j], point = 0, grantingAbnormalList = debuffListList[j] });
                }
                skillPerTimeList.Add(new SkillPerTime() { skillPerTargetList = skillPerTargetList });
            }
            enemySkillResultList.Add(new SkillResult() { attackerSlot = attackerSlot, skillPerTimeList = skillPerTimeList, isDamage = true, skillType = type });
        }

        /// <summary>
        /// Keeps the nested shape of the input; a status not found in allyList becomes -1.
        /// </summary>
        public List<List<int>> ConvertAllyStatusToAllySlotNum(List<List<PawnStatusData>> pawnStatusListList)
        {
            List<List<int>> slotNumListList = new List<List<int>>();
            foreach (List<PawnStatusData> pawnStatusList in pawnStatusListList)
            {
                List<int> slotNumList = new List<int>();
                foreach (PawnStatusData pawnStatus in pawnStatusList)
                {
                    slotNumList.Add(GetAllySlotNumFromPawnData(pawnStatus));
                }
                slotNumListList.Add(slotNumList);
            }
            return slotNumListList;
        }

        /// <summary>
        /// Same mapping as the ally version but against enemyList; unmatched statuses also become
        /// -1.
        /// </summary>
        public List<List<int>> ConvertEnemyStatusToEnemySlotNum(List<List<PawnStatusData>> pawnStatusListList)
        {
            List<List<int>> slotNumListList = new List<List<int>>();
            foreach (List<PawnStatusData> pawnStatusList in pawnStatusListList)
            {
                List<int> slotNumList = new List<int>();
                foreach (PawnStatusData pawnStatus in pawnStatusList)
                {
                    slotNumList.Add(GetEnemySlotNumFromPawnData(pawnStatus));
                }
                slotNumListList.Add(slotNumList);
            }
            return slotNumListList;
        }

        public GameDecision GetGameDecision()
        {
            return this.gameDecision;
        }

        public bool IsGameEnd()
        {
            return gameDecision != GameDecision.CONTINUE;
        }

        /// <summary>
        /// Returns the first attack by this ally; an ally attacks at most once a turn, so there is
        /// at most one. With none, target is -1 and point 0.
        /// </summary>
        public AttackResult GetToEnemyDamage(int allySlotNum)
        {
            foreach (AttackResult result in allyAttackResultList)
            {
                if (result.attackerSlot == allySlotNum)
                {
                    return result;
                }
            }
            return new AttackResult(allySlotNum, -1, 0);
        }

        /// <summary>
        /// Returns the first match for the slot, or a zero result when the ally had no poison this
        /// turn.
        /// </summary>
        public BuffDebuffResult GetAllyPoisonDamage(int allySlotNum)
        {
            foreach (BuffDebuffResult result in allyPoisonDamageList)
            {
                if (result.targetSlot == allySlotNum)
                {
                    return result;
                }
            }
            return new BuffDebuffResult(allySlotNum, 0);
        }

        /// <summary>
        /// Each living ally gets an entry in LiquidateAllyPoisonAndHeal, so the zero default only
        /// covers allies that were dead or a turn that ended early.
        /// </summary>
        public BuffDebuffResult GetAllyGraduallyHeal(int allySlotNum)
        {
            foreach (BuffDebuffResult result in allyGraduallyHealList)
            {
                if (result.targetSlot == allySlotNum)
                {
                    return result;
                }
            }
            return new BuffDebuffResult(allySlotNum, 0);
        }

        /// <summary>
        /// An ally targeted by more than one enemy has several entries; only the first one is
        /// returned.
        /// </summary>
        public BuffDebuffResult GetAllyRecoveryWhenDamage(int allySlotNum)
        {
            foreach (BuffDebuffResult result in allyRecoveryWhenDamageList)
            {
                if (result.targetSlot == allySlotNum)
                {
                    return result;
                }
            }
            return new BuffDebuffResult(allySlotNum, 0);
        }

        /// <summary>
        /// Returns the enemy's normal attack, or target -1 and point 0 when it used a skill,
        /// skipped its turn or the phase did not run.
        /// </summary>
        public AttackResult GetFromEnemyDamage(int enemySlotNum)
        {
            foreach (AttackResult result in enemyAttackResultList)
            {
                if (result.attackerSlot == enemySlotNum)
                {
                    return result;
                }
            }
            return new AttackResult(enemySlotNum, -1, 0);
        }

        /// <summary>
        /// Collects every skill record of this enemy, in the order they were added; empty if it
        /// used none.
        /// </summary>
        public List<SkillResult> GetEnemySkillResultList(int enemySlotNum)
        {
            List<SkillResult> skillResultList = new List<SkillResult>();
            foreach (SkillResult result in enemySkillResultList)
            {
                if (result.attackerSlot == enemySlotNum)
                {
                    skillResultList.Add(result);
                }
            }
            return skillResultList;
        }

        public BuffDebuffResult GetEnemyPoisonDamage(int enemySlotNum)
        {
            foreach (BuffDebuffResult result in enemyPoisonDamageList)
            {
                if (result.targetSlot == enemySlotNum)
                {
                    return result;
                }
            }
            return new BuffDebuffResult(enemySlotNum, 0);
        }

        public BuffDebuffResult GetEnemyGraduallyHeal(int enemySlotNum)
        {
            foreach (BuffDebuffResult result in enemyGraduallyHealList)
            {
                if (result.targetSlot == enemySlotNum)
                {
                    return result;
                }
            }
            return new BuffDebuffResult(enemySlotNum, 0);
        }

        /// <summary>
        /// Ally normal attacks plus enemy poison; skill damage held by gameData is not counted
        /// here.
        /// </summary>
        public int GetTotalDamageToEnemy()
        {
            int total = 0;
            foreach (AttackResult result in allyAttackResultList)
            {
                total += result.point;
            }

            foreach (BuffDebuffResult result in enemyPoisonDamageList)
            {
                total += result.point;
            }

            return total;
        }

        /// <summary>
        /// Enemy normal attacks plus ally poison; enemy skill amounts in enemySkillResultList are
        /// not counted.
        /// </summary>
        public int GetTotalDamageFromEnemy()
        {
            int total = 0;
            foreach (AttackResult result in enemyAttackResultList)
            {
                total += result.point;
            }

            foreach (BuffDebuffResult result in allyPoisonDamageList)
            {
                total += result.point;
            }

            return total;
        }

        /// <summary>
        /// Picks the first living enemy in slot order and writes its slot to targetSlot; returns
        /// null and leaves targetSlot as it was when all are dead.
        /// </summary>
        PawnStatusData GetTargetEnemy()
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                PawnStatusData pawnStatus = enemyList[i];
                if (!pawnStatus.IsDead())
                {
                    targetSlot = i;
                    return pawnStatus;
                }
            }
            return null;
        }

        /// <summary>
        /// No bounds check here; the caller makes sure slotNum is below enemyList.Count before
        /// calling. targetSlot changes only when the fallback runs.
        /// </summary>
        PawnStatusData GetTargetEnemy(int slotNum)
        {
            PawnStatusData pawnStatus = enemyList[slotNum];
            if (pawnStatus.IsDead())
            {
                pawnStatus = GetTargetEnemy();
            }
            return pawnStatus;
        }

        /// <summary>
        /// Picks a living ally at random from the team's alive list, then finds its index in
        /// allyList to set targetSlot.
        /// </summary>
        PawnStatusData GetTargetAlly()
        {
            List<PawnStatusData> aliveList = allyTeamData.GetAliveList();
            if (aliveList.Count <= 0)
            {
                return null;
            }
            // Random.Range with int arguments excludes the upper bound, so the index is always
            // valid for the alive list.
            PawnStatusData target = aliveList[Random.Range(0, aliveList.Count)];
            for (int i = 0; i < allyList.Count; i++)
            {
                if (allyList[i].Equals(target))
                {
                    targetSlot = i;
                    return target;
                }
            }
            // Reached when the chosen ally is not one of the main slots; the caller treats this
            // like no ally left.
            return null;
        }

        /// <summary>
        /// Linear search by Equals; -1 when the status is not one of the main allies.
        /// </summary>
        int GetAllySlotNumFromPawnData(PawnStatusData allyStatus)
        {
            for (int i = 0; i < allyList.Count; i++)
            {
                if (allyList[i].Equals(allyStatus))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Linear search by Equals over the enemy slots; -1 when the status is not one of them.
        /// </summary>
        int GetEnemySlotNumFromPawnData(PawnStatusData enemyStatus)
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (enemyList[i].Equals(enemyStatus))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// True for an empty enemy list as well, since no living enemy is found.
        /// </summary>
        bool IsEnemyAllDead()
        {
            foreach (PawnStatusData pawnStatus in enemyList)
            {
                if (!pawnStatus.IsDead())
                {
                    return false;
                }
            }
            return true;
        }

        bool IsAllyAllDead()
        {
            foreach (PawnStatusData pawnStatus in allyList)
            {
                if (!pawnStatus.IsDead())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
