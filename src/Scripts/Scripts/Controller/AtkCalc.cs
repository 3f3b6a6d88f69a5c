using System;
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{

    /// <summary>
    /// Static damage and heal formulas for both sides of a battle. The private constructor keeps it
    /// from being instantiated.
    /// </summary>
    public sealed class AtkCalc
    {
        // When the number of pieces increases by 1
        // Constant added to the entire factor
        private const float BasePieceFactor = 0.04f;
        // When continuously exceeding the set number of combos
        // Constant added to the entire factor
        private const float BaseComboFactor = 0.08f;
        // Decreasing effect
        private const float DebufEffect = 1.0f / 3.0f;
        // Weak health factor
        private const float WeakAttrFactor = 1.5f;
        // Healthy factor
        private const float StrongAttrFactor = 0.5f;
        // Health disadvantaged and advantageous
        private const float DefaultAttrFactor = 1.0f;
        // Weak race factor
        private const float WeakRaceFactor = 1.25f;
        // Race effectiveness
        private const float DefaultRaceFactor = 1.0f;

        // Debug log flag
        private const bool IsDebugLog = false;

        private AtkCalc() { }

        ///<summary>
        ///Calculate piece factors
        ///</summary>
        ///<return>After multiplication, the piece effect is returned</return>
        public static float CalcPieceFactor(int pieceCount)
        {
            // One piece attack factor
            return (1.0f + ((pieceCount - 1) * BasePieceFactor));
        }

        ///<summary>
        ///Calculate Combo Factor
        ///</summary>
        ///<return>After multiplying combo factor, return combo effect</return>
        public static float CalcComboFactor(int comboCount, float raiseAmount)
        {
            // One combo attack factor
            return (1.0f + (comboCount * (BaseComboFactor + raiseAmount)));
        }

        /// <summary>
        /// Calculate the total factor of the attack
        /// </summary>
        /// <param name="pieceCount"></param>
        /// <param name="comboCount"></param>
        /// <param name="raiseAmount"></param>
        /// <returns></returns>
        public static float CalcTotalFactor(int pieceCount, int comboCount, float raiseAmount)
        {
            // The piece factor is 1 + (pieces - 1) * 0.04 and the combo factor is 1 + combos *
            // (0.08 + raiseAmount); the two are multiplied. For 5 pieces and 3 combos with
            // raiseAmount 0.02 this gives 1.16 * 1.3 = 1.508. One piece and no combo give exactly
            // 1.
            float pieceFactor = CalcPieceFactor(pieceCount);
            float comboFactor = CalcComboFactor(comboCount, raiseAmount);
            return pieceFactor * comboFactor;
        }

        /// <summary>
        /// Calc raise amount for empower combo
        /// </summary>
        /// <param name="allyData"></param>
        /// <param name="leaderData"></param>
        /// <param name="helperData"></param>
        /// <param name="comboCount"></param>
        /// <returns></returns>
        public static float CalcComboRaiseAmount(PawnStatusData allyData, PawnStatusData leaderData, PawnStatusData helperData, int comboCount)
        {
            // Adds the combo bonus of every source whose threshold is reached. leaderData and
            // helperData may be null and are then skipped, but allyData must not be null.
            float raiseAmount = 0.0f;
            float leaderRaiseAmount = 0.0f;
            if (leaderData != null)
            {
                if (leaderData.leaderSkill != null)
                {
                    LeaderSkillData leaderSkillData = leaderData.leaderSkill;
                    if (leaderSkillData.ExistSkill(LeaderSkillType.COMBO))
                    {
                        // The threshold is inclusive: a skill with comboCount 4 applies from the
                        // fourth combo on.
                        if (comboCount >= leaderSkillData.comboCount)
                        {
                            leaderRaiseAmount = leaderSkillData.comboMagni;
                            raiseAmount += leaderRaiseAmount;
                        }
                    }
                }
            }

            float helperRaiseAmount = 0.0f;
            if (helperData != null)
            {
                if (helperData.leaderSkill != null)
                {
                    LeaderSkillData helperSkillData = helperData.leaderSkill;
                    if (helperSkillData.ExistSkill(LeaderSkillType.COMBO))
                    {
                        if (comboCount >= helperSkillData.comboCount)
                        {
                            helperRaiseAmount = helperSkillData.comboMagni;
                            raiseAmount += helperRaiseAmount;
                        }
                    }
                }
            }

            float allyRaiseAmount = 0.0f;
            // The ally's own threshold is inclusive as well.
            if (comboCount >= allyData.comboRaiseCount)
            {
                allyRaiseAmount = allyData.comboRaiseAmount;
                raiseAmount += allyRaiseAmount;
            }

            // add combo effect of sphere
            float sphereComboEffect = allyData.GetShphereComboEffect(comboCount);
            // The sphere bonus is added here whatever the combo count.
            raiseAmount += sphereComboEffect;


            return raiseAmount;
        }

        /// <summary>
        /// Calculate combo magnification
        /// </summary>
        /// <returns></returns>
        public static float CalcComboMagni(PawnStatusData leaderChara, PawnStatusData friendChara, int comboCount)
        {
            // Both characters must be non-null. Their magnifications are summed, not multiplied.
            float resultRate = 0f;
            resultRate += leaderChara.GetComboMagni(comboCount);
            resultRate += friendChara.GetComboMagni(comboCount);
            return resultRate;
        }

        /// <summary>
        /// Calculate Buf Debuf effect
        /// </summary>
        /// <param name="upSkillEffect">Buf effect</param>
        /// <param name="downSkillEffect">Debuf effect</param>
        /// <param name="isDebuf">Buf or Debuf</param>
        /// <returns>Result of changes in Buf Debuff effects</returns>
        private static float CalcBufDebuf(float upSkillEffect, float downSkillEffect, bool isDebuf)
        {
            // Not Debuf
            if (!isDebuf)
            {
                // Up and down effects multiply, and a debuff then cuts the product to a third. Up
                // 1.2 and down 0.9 give 1.08, or 0.36 under a debuff.
                return upSkillEffect * downSkillEffect;
            }
            return (upSkillEffect * downSkillEffect) * DebufEffect;

        }

        /// <summary>
        /// Calculate related Buff Debuff effects to ATK
        /// </summary>
        /// <param name="pawnData">Data that is the basis for calculation</param>
        /// <returns>result of change of buff Debuff effect considering whether there is Debuff</returns>
        private static float CalcAtkBufDebuf(PawnStatusData pawnData)
        {
            float upSkillEffect = pawnData.GetUpSkillEffect(Status.ATTACK);
            float downSkillEffect = pawnData.GetDownSkillEffect(Status.ATTACK);
            bool isDebuf = pawnData.IsDebuf(Status.ATTACK);

            return CalcBufDebuf(upSkillEffect, downSkillEffect, isDebuf);
        }

        /// <summary>
        /// Compute Heal and Buff Debuff Effects
        /// </summary>
        /// <param name="pawnData">Data that is the basis for calculation</param>
        /// <returns>result of change of buff Debuff effect considering whether there is Debuff</returns>
        private static float CalcHealBufDebuf(PawnStatusData pawnData)
        {
            float upSkillEffect = pawnData.GetUpSkillEffect(Status.HEAL);
            float downSkillEffect = pawnData.GetDownSkillEffect(Status.HEAL);
            bool isDebuf = pawnData.IsDebuf(Status.HEAL);

            return CalcBufDebuf(upSkillEffect, downSkillEffect, isDebuf);
        }

        /// <summary>
        /// Calculate Def and Buff Debuff Effects
        /// </summary>
        /// <param name="pawnData">Data that is the basis for calculation</param>
        /// <returns>result of change of buff Debuff effect considering whether there is Debuff</returns>
        private static float CalcDefBufDebuf(PawnStatusData pawnData)
        {
            float upSkillEffect = pawnData.GetUpSkillEffect(Status.DEFENCE);
            float downSkillEffect = pawnData.GetDownSkillEffect(Status.DEFENCE);
            bool isDebuf = pawnData.IsDebuf(Status.DEFENCE);

            return CalcBufDebuf(upSkillEffect, downSkillEffect, isDebuf);
        }

        /// <summary>
        /// Base Atk
        /// </summary>
        private static float CalcBaseAtk(int atk, float sphereEffect, float leaderSkillEffect, float friendSkillEffect)
        {
            // These overloads return the unrounded base attack. In the four-argument form the
            // leader and friend effects add, so 1.5 and 1.5 give 3.0 times.
            float baseAtk = atk * sphereEffect * (leaderSkillEffect + friendSkillEffect);
            return baseAtk;
        }

        private static float CalcBaseAtk(int atk, float sphereEffect)
        {
            float baseAtk = atk * sphereEffect;
            return baseAtk;
        }

        private static float CalcBaseAtk(int atk, float sphereEffect, float leaderSkillEffect)
        {
            float baseAtk = atk * sphereEffect * leaderSkillEffect;
            return baseAtk;
        }

        /// <summary>
        /// Calculate base Damage
        /// </summary>
        /// <param name="baseAtk">Base Atk</param>
        /// <param name="atkBufDebuf">Atk Buff and Debuff effect</param>
        /// <param name="factor">attack factor</param>
        /// <param name="enemyDef">Enemy Def</param>
        /// <param name="defBufDebuf">Enemy Def Buff and and Debuff effect</param>
        /// <returns></returns>
        private static float CalcBaseDamage(float baseAtk, float atkBufDebuf, float factor, float enemyDef, float defBufDebuf)
        {
            // A zero or negative factor is treated as 1, so an unset factor does not wipe out the
            // damage.
            if (factor <= 0f)
            {
                factor = 1f;
            }

            float result = (baseAtk * atkBufDebuf) * factor;
            // Attack is doubled before the scaled defence is taken off, and anything at or below
            // zero becomes 1. baseAtk 100, buff 1, factor 1.2 and def 50 give 240 - 50 = 190.
            float afterDef = (result * 2.0f) - (enemyDef * defBufDebuf);
            if (afterDef <= 0)
            {
                afterDef = 1;
            }

            return afterDef;
        }

        /// <summary>
        /// Calc race and health
        /// </summary>
        /// <param name="baseDamage">Damage after Def</param>
        /// <param name="attrFactor">health factor</param>
        /// <param name="raceFactor">race factor</param>
        /// <returns>Damage after health/ race factor calculation</returns>
        private static int CalcDamage(float baseDamage, float attrFactor, float raceFactor)
        {
            // Attribute and race bonuses add to each other rather than multiply. Base 100 with
            // attr 1.5 and race 1.25 gives 100 + 50 + 25 = 175, not 187.5. A resisted attr of 0.5
            // with race 1.25 gives 75.
            float attrDamage = (baseDamage * attrFactor) - baseDamage;
            float raceDamage = (baseDamage * raceFactor) - baseDamage;
            return Mathf.CeilToInt(baseDamage + (attrDamage + raceDamage));
        }
        /// <summary>
        /// Damage Reduction Processing
        /// </summary>
        /// <param name="damage">Damage</param>
        /// <param name="enemyData">Enemy Status</param>
        /// <returns>After reduction damage</returns>
        public static int CalcAfterReductionDamage(int damage, PawnStatusData enemyData)
        {
            // Non-positive input returns 0 before any rate is applied.
            if (damage <= 0)
            {
                return 0;
            }

            int afterDamage = damage;
            float reduceDamageRate = 0f;
            // buff
            if (enemyData.IsExistBuffState(BuffState.DAMAGE_REDUCTION))
            {
                reduceDamageRate = enemyData.GetBuffEffect(BuffState.DAMAGE_REDUCTION);
            }

            // Only the enemy's own reduction buff counts here. Damage 100 with rate 0.3 gives 70,
            // rounded up.
            afterDamage = Mathf.CeilToInt(afterDamage * (1f - reduceDamageRate));

            return afterDamage;
        }

        /// <summary>
        /// Calculate the damage to the enemy
        /// </summary>
        /// <param name="allyData">Ally Status</param>
        /// <param name="leaderData">Leader Status</param>
        /// <param name="friendData">friend status</param>
        /// <param name="enemyData">Enemy Status</param>
        /// <returns></returns>
        public static int CalcDamage(PawnStatusData allyData, PawnStatusData leaderData, PawnStatusData friendData, PawnStatusData enemyData)
        {
            // maxHp must be positive. This ratio feeds the sphere effect, and the same ratio is
            // used for the leader skill HP range check.
            float hpRate = (float)allyData.hp / (float)allyData.maxHp;
            // this is near 1f if current hp is full.
            float atkSphereEffect = allyData.GetSphereEffect(Status.ATTACK, hpRate);

            // Unlike CalcComboRaiseAmount, leaderData and friendData must not be null here,
            // because their leaderSkill is read directly.
            float atkUpDownRate = GetAtkUpDownRate(allyData, leaderData, friendData);

            // Base Atk
            // Base Atk = Char Atk * sphere effect * leader skill rate
            float baseAtk = CalcBaseAtk(allyData.atk, atkSphereEffect, atkUpDownRate);

            // Atk Buff and Debuff Effect
            float atkBufDebuf = CalcAtkBufDebuf(allyData);

            // Enemy Def Buff And Debuff Factor
            float defBufDebuf = CalcDefBufDebuf(enemyData);

            // Base Damage
            float baseDamage = CalcBaseDamage(baseAtk, atkBufDebuf, allyData.factor, enemyData.def, defBufDebuf);

            // health factor
            float attrFactor = SeekAttrFactor(allyData.attr, enemyData.attr);

            // race factor
            float raceFactor = SeekRaceFactor(allyData.race, enemyData.race);

            // Damage
            int attrRaceDamage = CalcDamage(baseDamage, attrFactor, raceFactor);

            // Health Sphere
            float spAttrFactor = allyData.GetSphereAttrEffect(enemyData.attr);

            // Race Sphere
            float spRaceFactor = allyData.GetSphereRaceEffect(enemyData.race);

            // Sphere attribute and race effects multiply the already rounded damage, which is then
            // rounded up again.
            int damage = Mathf.CeilToInt(attrRaceDamage * spAttrFactor * spRaceFactor);

            return damage;
        }

        /// <summary>
        /// Calculate the damage of a skill that multiplies the ally's atk
        /// </summary>
        public static int CalcMagniDamageSkill(PawnStatusData allyData, PawnStatusData leaderData, PawnStatusData friendData, PawnStatusData enemyData, float magni)
        {
            // The raised atk is written to the clone, not to allyData, and is rounded up first:
            // atk 101 with magni 1.5 becomes 152.
            PawnStatusData skillData = (PawnStatusData)allyData.Clone();
            skillData.atk = Mathf.CeilToInt(allyData.atk * magni);
            return CalcDamage(skillData, leaderData, friendData, enemyData);
        }

        /// <summary>
        /// Calculate the damage of an enemy skill that multiplies the enemy's atk
        /// </summary>
        public static int CalcMagniDamageSkill(PawnStatusData enemyData, PawnStatusData allyData, float magni)
        {
            // Enemy skills go through the enemy damage path, which ignores ally defence.
            PawnStatusData skillData = (PawnStatusData)enemyData.Clone();
            skillData.atk = Mathf.CeilToInt(skillData.atk * magni);
            return CalcDamage(skillData, allyData);
        }

        /// <summary>
        /// Damage as a rate of the current hp
        /// </summary>
        public static int CalcPerNowHpDamageSkill(PawnStatusData targetData, float per)
        {
            // per is a fraction of current hp: 0.25 of 400 hp gives 100, rounded up.
            return Mathf.CeilToInt(targetData.hp * per);
        }

        /// <summary>
        /// Damage as a rate of the max hp
        /// </summary>
        public static int CalcPerMaxHpDamageSkill(PawnStatusData targetData, float per)
        {
            // per is a fraction of maxHp, so the result does not fall as the target loses hp.
            return Mathf.CeilToInt(targetData.maxHp * per);
        }

        /// <summary>
        /// Damage of a bomb piece
        /// </summary>
        public static int CalcBombDamage(PawnStatusData enemyData, float per)
        {
            // Bomb damage scales with the enemy's atk, not with any ally stat.
            return Mathf.CeilToInt(enemyData.atk * per);
        }

        /// <summary>
        /// Damage of poison
        /// </summary>
        public static int CalcPoisonDamage(PawnStatusData targetData, float per)
        {
            return Mathf.CeilToInt(targetData.maxHp * per);
        }

        /// <summary>
        /// Find out the factor according to the attribute
        /// </summary>
        /// <param name="attr">Character Attributes</param>
        /// <param name="enemyAttr">enemy attributes</param>
        /// <returns>Attribute factor according to physical relationship</returns>
        private static float SeekAttrFactor(Attribute attr, Attribute enemyAttr)
        {
            // Fire beats wind, wind beats water and water beats fire, with the reverse pairs
            // resisted at 0.5. Light and dark each beat the other and have no resisted case.
            // SeekAttrAffinity and IsAttrWeak repeat this table and must stay in step with it.
            float result = DefaultAttrFactor;

            switch (attr)
            {
                // fire
                case Attribute.FIRE:
                    if (enemyAttr.Equals(Attribute.WIND))
                    {
                        result = WeakAttrFactor;
                    }
                    else if (enemyAttr.Equals(Attribute.WATER))
                    {
                        result = StrongAttrFactor;
                    }
                    break;
                // water
                case Attribute.WATER:
                    if (enemyAttr.Equals(Attribute.FIRE))
                    {
                        result = WeakAttrFactor;
                    }
                    else if (enemyAttr.Equals(Attribute.WIND))
                    {
                        result = StrongAttrFactor;
                    }
                    break;
                // wind
                case Attribute.WIND:
                    if (enemyAttr.Equals(Attribute.WATER))
                    {
                        result = WeakAttrFactor;
                    }
                    else if (enemyAttr.Equals(Attribute.FIRE))
                    {
                        result = StrongAttrFactor;
                    }
                    break;
                // light
                case Attribute.LIGHT:
                    if (enemyAttr.Equals(Attribute.DARK))
                    {
                        result = WeakAttrFactor;
                    }
                    break;
                // dark
                case Attribute.DARK:
                    if (enemyAttr.Equals(Attribute.LIGHT))
                    {
                        result = WeakAttrFactor;
                    }
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Get attribute affinity
        /// </summary>
        /// <param name="attr"></param>
        /// <param name="enemyAttr"></param>
        /// <returns></returns>
        public static AttrbuteAffinity SeekAttrAffinity(Attribute attr, Attribute enemyAttr)
        {
            // Same table as SeekAttrFactor: WEAK where that returns 1.5, and UNFAVORABLE where it
            // returns 0.5.
            AttrbuteAffinity result = AttrbuteAffinity.NORMAL;

            switch (attr)
            {
                // fire
                case Attribute.FIRE:
                    if (enemyAttr.Equals(Attribute.WIND))
                    {
                        result = AttrbuteAffinity.WEAK;
                    }
                    else if (enemyAttr.Equals(Attribute.WATER))
                    {
                        result = AttrbuteAffinity.UNFAVORABLE;
                    }
                    break;
                // water
                case Attribute.WATER:
                    if (enemyAttr.Equals(Attribute.FIRE))
                    {
                        result = AttrbuteAffinity.WEAK;
                    }
                    else if (enemyAttr.Equals(Attribute.WIND))
                    {
                        result = AttrbuteAffinity.UNFAVORABLE;
                    }
                    break;
                // wind
                case Attribute.WIND:
                    if (enemyAttr.Equals(Attribute.WATER))
                    {
                        result = AttrbuteAffinity.WEAK;
                    }
                    else if (enemyAttr.Equals(Attribute.FIRE))
                    {
                        result = AttrbuteAffinity.UNFAVORABLE;
                    }
                    break;
                // light
                case Attribute.LIGHT:
                    if (enemyAttr.Equals(Attribute.DARK))
                    {
                        result = AttrbuteAffinity.WEAK;
                    }
                    break;
                // dark
                case Attribute.DARK:
                    if (enemyAttr.Equals(Attribute.LIGHT))
                    {
                        result = AttrbuteAffinity.WEAK;
                    }
                    break;
                default:
                    result = AttrbuteAffinity.NORMAL;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Compare race factors
        /// </summary>
        /// <param name="race">Character race</param>
        /// <param name="enemyRace">Opponent's race</param>
        /// <returns>Race factor according to the opponent's race</returns>
        private static float SeekRaceFactor(Races race, Races enemyRace)
        {
            // Spirit beats god, god beats dragon, dragon beats devil, and devil beats spirit.
            // There is no resisted race, so the factor is only ever 1 or 1.25. IsRaceWeak must
            // match this table.
            float result = DefaultRaceFactor;

            switch (race)
            {
                // spirit
                case Races.SPIRIT:
                    if (enemyRace.Equals(Races.GOD))
                    {
                        result = WeakRaceFactor;
                    }
                    break;
                // magical_beast
                case Races.DEVIL:
                    if (enemyRace.Equals(Races.SPIRIT))
                    {
                        result = WeakRaceFactor;
                    }
                    break;
                // dragon
                case Races.DRAGON:
                    if (enemyRace.Equals(Races.DEVIL))
                    {
                        result = WeakRaceFactor;
                    }
                    break;
                // divine_beast
                case Races.GOD:
                    if (enemyRace.Equals(Races.DRAGON))
                    {
                        result = WeakRaceFactor;
                    }
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Find out whether it has an advantage against the opponent of the attribute.
        /// </summary>
        /// <param name="attr">Character Attributes</param>
        /// <param name="enemyAttr">enemy attributes</param>
        /// <returns>True if the enemy attribute is weak against the character attribute</returns>
        public static bool IsAttrWeak(Attribute attr, Attribute enemyAttr)
        {
            // True exactly where SeekAttrFactor returns WeakAttrFactor.
            bool result = false;

            switch (attr)
            {
                // red
                case Attribute.FIRE:
                    if (enemyAttr.Equals(Attribute.WIND))
                    {
                        result = true;
                    }
                    break;
                // blue
                case Attribute.WATER:
                    if (enemyAttr.Equals(Attribute.FIRE))
                    {
                        result = true;
                    }
                    break;
                // green
                case Attribute.WIND:
                    if (enemyAttr.Equals(Attribute.WATER))
                    {
                        result = true;
                    }
                    break;
                // yellow
                case Attribute.LIGHT:
                    if (enemyAttr.Equals(Attribute.DARK))
                    {
                        result = true;
                    }
                    break;
                // purple
                case Attribute.DARK:
                    if (enemyAttr.Equals(Attribute.LIGHT))
                    {
                        result = true;
                    }
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Find out whether it has an advantage against the opponent of the race.
        /// </summary>
        /// <param name="race">Character race</param>
        /// <param name="enemyRace">Opponent's race</param>
        /// <returns>True if the enemy race is weak against the character race</returns>
        public static bool IsRaceWeak(Races race, Races enemyRace)
        {
            // True exactly where SeekRaceFactor returns WeakRaceFactor.
            bool result = false;

            switch (race)
            {
                // spirit
                case Races.SPIRIT:
                    if (enemyRace.Equals(Races.GOD))
                    {
                        result = true;
                    }
                    break;
                // devil
                case Races.DEVIL:
                    if (enemyRace.Equals(Races.SPIRIT))
                    {
                        result = true;
                    }
                    break;
                // dragon
                case Races.DRAGON:
                    if (enemyRace.Equals(Races.DEVIL))
                    {
                        result = true;
                    }
                    break;
                // god
                case Races.GOD:
                    if (enemyRace.Equals(Races.DRAGON))
                    {
                        result = true;
                    }
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Calc atk up down rate by leader skill
        /// </summary>
        /// <returns></returns>
        private static float GetAtkUpDownRate(PawnStatusData allyData, PawnStatusData leaderData, PawnStatusData helperData)
        {
            // Starts at 1 and adds atkUpMagni for the leader and for the helper when that skill
            // covers the ally's HP ratio and either its attribute or its race. Two bonuses of 0.5
            // give 2.0. leaderData and helperData must not be null, but their leaderSkill may be.
            float result = 1.0f;
            LeaderSkillData leaderSkill = leaderData.leaderSkill;
            LeaderSkillData helperSkill = helperData.leaderSkill;

            if (leaderSkill != null)
            {
                if (leaderSkill.ExistSkill(LeaderSkillType.STATUS_ATTACK))
                {
                    if (leaderSkill.ContainHP((float)allyData.hp / (float)allyData.maxHp))
                    {
                        if (leaderSkill.ContainAllyAttribute(allyData.attr) || leaderSkill.ContainRace(allyData.race))
                        {
                            result += leaderSkill.atkUpMagni;
                        }
                    }
                }
            }
            if (helperSkill != null)
            {
                if (helperSkill.ExistSkill(LeaderSkillType.STATUS_ATTACK))
                {
                    if (helperSkill.ContainHP((float)allyData.hp / (float)allyData.maxHp))
                    {
                        if (helperSkill.ContainAllyAttribute(allyData.attr) || helperSkill.ContainRace(allyData.race))
                        {
                            result += helperSkill.atkUpMagni;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Get heal up down rate
        /// </summary>
        /// <returns></returns>
        private static float GetHealUpDownRate(PawnStatusData allyData, PawnStatusData leaderData, PawnStatusData helperData)
        {
            // Same rules as GetAtkUpDownRate, using STATUS_RECOVERY and recUpMagni.
            float result = 1.0f;
            LeaderSkillData leaderSkill = leaderData.leaderSkill;
            LeaderSkillData helperSkill = helperData.leaderSkill;

            if (leaderSkill != null)
            {
                if (leaderSkill.ExistSkill(LeaderSkillType.STATUS_RECOVERY))
                {
                    if (leaderSkill.ContainHP((float)allyData.hp / (float)allyData.maxHp))
                    {
                        if (leaderSkill.ContainAllyAttribute(allyData.attr) || leaderSkill.ContainRace(allyData.race))
                        {
                            result += leaderSkill.recUpMagni;
                        }
                    }
                }
            }
            if (helperSkill != null)
            {
                if (helperSkill.ExistSkill(LeaderSkillType.STATUS_RECOVERY))
                {
                    if (helperSkill.ContainHP((float)allyData.hp / (float)allyData.maxHp))
                    {
                        if (helperSkill.ContainAllyAttribute(allyData.attr) || helperSkill.ContainRace(allyData.race))
                        {
                            result += helperSkill.recUpMagni;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Compute Base Healing
        /// </summary>
        /// <returns></returns>
        private static int CalcBaseHeal(int heal, float sphereEffect, float leaderSkillEffect, float friendSkillEffect)
        {
            // Each overload rounds up, so the heal is a whole number before buffs are applied.
            float baseHeal = heal * sphereEffect * (leaderSkillEffect + friendSkillEffect);
            return Mathf.CeilToInt(baseHeal);
        }

        private static int CalcBaseHeal(int heal, float sphereEffect)
        {
            float baseHeal = heal * sphereEffect;
            return Mathf.CeilToInt(baseHeal);
        }

        private static int CalcBaseHeal(int heal, float sphereEffect, float leaderSkillEffect)
        {
            float baseHeal = heal * sphereEffect * leaderSkillEffect;
            return Mathf.CeilToInt(baseHeal);
        }

        /// <summary>
        /// Calculate Healing
        /// </summary>
        /// <returns></returns>
        private static int CalcHeal(int baseHeal, float healBufDebuf, float pieceFactor, float comboFactor)
        {
            // Heal is halved before the factors. baseHeal 300, buff 1, piece 1.16 and combo 1.3
            // give 150 * 1.508 = 226.2, rounded up to 227.
            return Mathf.CeilToInt(((baseHeal / 2.0f) * healBufDebuf) * pieceFactor * comboFactor);
        }

        /// <summary>
        /// Calc heal
        /// </summary>
        /// <param name="allyData"></param>
        /// <param name="leaderData"></param>
        /// <param name="friendData"></param>
        /// <param name="pieceFactor"></param>
        /// <param name="comboFactor"></param>
        /// <returns></returns>
        public static int CalcHeal(PawnStatusData allyData, PawnStatusData leaderData, PawnStatusData friendData, float pieceFactor, float comboFactor)
        {
            // maxHp must be positive. The ratio drives both the sphere effect and the leader skill
            // range.
            float hpRate = (float)allyData.hp / (float)allyData.maxHp;
            float healSphereEffect = allyData.GetSphereEffect(Status.HEAL, hpRate);

            float healUpDownRate = GetHealUpDownRate(allyData, leaderData, friendData);

            // base heal
            int baseHeal = CalcBaseHeal(allyData.heal, healSphereEffect, healUpDownRate);

            // heal buff debuff effect
            float healBufDebuf = CalcHealBufDebuf(allyData);

            // heal damage
            int heal = CalcHeal(baseHeal, healBufDebuf, pieceFactor, comboFactor);

            return heal;
        }

        /// <summary>
        /// Calc heal skill value
        /// </summary>
        /// <param name="allyData"></param>
        /// <param name="leaderData"></param>
        /// <param name="friendData"></param>
        /// <param name="magni"></param>
        /// <returns></returns>
        public static int CalcHealSkill(PawnStatusData allyData, PawnStatusData leaderData, PawnStatusData friendData, float magni)
        {
            // Only the ally's heal stat and magni count; spheres, leader skills and buffs are not
            // applied.
            return Mathf.CeilToInt(allyData.heal * magni);
        }


        public static int CalcHealSkill(PawnStatusData enemyData, float per)
        {
            // per is a fraction of maxHp.
            return Mathf.CeilToInt(enemyData.maxHp * per);
        }

        /// <summary>
        /// Calculate Enemy Base Damage
        /// </summary>
        /// <param name="enemyAtk">Enemy base Atk</param>
        /// <param name="atkBufDebuf">Atk Buf or Debuf effect</param>
        /// <param name="attrFactor">health factor</param>
        /// <param name="raceFactor">racial factors</param>
        /// <returns>Damage after health/ race factor calculation</returns>
        private static int CalcEnemyDamage(int enemyAtk, float atkBufDebuf, float attrFactor, float raceFactor)
        {
            // Enemy attacks are not doubled and ignore ally defence. Attr and race bonuses add as
            // in the ally path, and the result is at least 1. atk 200 with buff 1, attr 1.5 and
            // race 1.25 gives 200 + 100 + 50 = 350.
            float afterEnemyBufDebuf = enemyAtk * atkBufDebuf;
            float attrDamage = (afterEnemyBufDebuf * attrFactor) - afterEnemyBufDebuf;
            float raceDamage = (afterEnemyBufDebuf * raceFactor) - afterEnemyBufDebuf;

            int damage = Mathf.CeilToInt(afterEnemyBufDebuf + attrDamage + raceDamage);
            if (damage <= 0)
            {
                damage = 1;
            }

            return damage;
        }

        /// <summary>
        /// Reduce damage processing
        /// </summary>
        /// <param name="damage">Damage</param>
        /// <param name="allyData">Ally Status</param>
        /// <param name="leaderData">Leader Status</param>
        /// <param name="friendData">Friend Status</param>
        /// <param name="enemyData">Enemy Status</param>
        /// <returns>Post-damage damage</returns>
        public static int CalcAfterReductionDamage(int damage, PawnStatusData allyData, PawnStatusData leaderData, PawnStatusData friendData, PawnStatusData enemyData)
        {
            // Three stages run in this order. Leader, friend and sphere rates are summed and
            // applied once. The ally's reduction buff is applied next. A positive fixed sphere
            // value then replaces the result outright.
            if (damage <= 0)
            {
                return 0;
            }

            int afterDamage = damage;
            float reduceDamageRate = 0f;

            LeaderSkillData leaderSkill = leaderData.leaderSkill;
            LeaderSkillData friendSkill = friendData.leaderSkill;

            if (leaderSkill != null)
            {
                // if leader skill covers the enemy attribute
                if (leaderSkill.ExistSkill(LeaderSkillType.REDUCTION))
                {
                    if (leaderSkill.ContainEnemyAttribute(enemyData.attr))
                    {
                        reduceDamageRate += leaderSkill.mitigateMagni;
                    }
                }
            }

            if (friendSkill != null)
            {
                // if friend skill covers the enemy attribute
                if (friendSkill.ExistSkill(LeaderSkillType.REDUCTION))
                {
                    if (friendSkill.ContainEnemyAttribute(enemyData.attr))
                    {
                        reduceDamageRate += friendSkill.mitigateMagni;
                    }
                }
            }

            // sphere
            reduceDamageRate += allyData.GetSphereReductionRateEffect(enemyData.attr);

            // Rates 0.2 and 0.1 on 1000 damage give 700.
            afterDamage = Mathf.CeilToInt(afterDamage * (1f - reduceDamageRate));

            // buff
            reduceDamageRate = 0f;
            if (allyData.IsExistBuffState(BuffState.DAMAGE_REDUCTION))
            {
                reduceDamageRate += allyData.GetBuffEffect(BuffState.DAMAGE_REDUCTION);
            }

            // The two stages compound: 700 with a 0.5 buff gives 350, so rates of 0.3 and 0.5
            // leave 35 percent rather than 20.
            afterDamage = Mathf.CeilToInt(afterDamage * (1f - reduceDamageRate));

            // sphere of reduce fix
            int reduceDamage = allyData.GetSphereReductionFixEffect(enemyData.attr);
            // The fixed value replaces the damage even when it is larger.
            if (reduceDamage > 0)
            {
                afterDamage = reduceDamage;
            }

            return afterDamage;
        }

        /// <summary>
        /// Calculate damage received from the enemy
        /// </summary>
        /// <param name="enemyData">Enemy status</param>
        /// <param name="allyData">Ally Status</param>
        /// <returns></returns>
        public static int CalcDamage(PawnStatusData enemyData, PawnStatusData allyData)
        {
            // Atk Buff and Debuff Effect
            float atkBufDebuf = CalcAtkBufDebuf(enemyData);

            // health factor
            float attrFactor = SeekAttrFactor(enemyData.attr, allyData.attr);

            // race factor
            float raceFactor = SeekRaceFactor(enemyData.race, allyData.race);

            // Damage
            int damageValue = CalcEnemyDamage(enemyData.atk, atkBufDebuf, attrFactor, raceFactor);

            // Reductions are not applied here; CalcAfterReductionDamage applies them as a separate
            // step.
            return damageValue;
        }
    }
}
