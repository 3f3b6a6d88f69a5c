/*
 * Turns a leader skill, given either as a table row or as a few explicit arguments, into flat
 * magnitude fields and private flags that battle code can query. The table constructor reads the
 * skill header first, then the condition block (HP band, ally attributes, races, enemy
 * attributes), then each effect block that is present. Each effect setter stores its value and
 * raises a flag, which ExistSkill reports. Table percentages are scaled by 0.01 and the time
 * extension by 0.001. Callers check ExistSkill before reading a magnitude, and use the Contain
 * methods to test whether the skill's condition matches.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    [System.Serializable]
    public class LeaderSkillData
    {
        /// <summary>
        /// Leaves every flag false and every value zero, so ExistSkill returns false for every type
        /// and ContainHP matches only an HP rate of exactly 0.
        /// </summary>
        public LeaderSkillData() {}

        /// <summary>
        /// 一部イベントリーダー・はまるクエストパス用
        /// </summary>
        public LeaderSkillData(LeaderSkillType type, float magni, List<Attribute> attrList, List<Races> raceList, float lower = 0, float upper = 1)
        {
            // The default band of 0 to 1 makes ContainHP accept any fractional HP rate in that
            // range, both ends included.
            conditionLower = lower;
            conditionUpper = upper;
            // Only the attack and recovery status types are handled; with any other type, magni is
            // not stored and every effect flag stays false.
            switch (type)
            {
                case LeaderSkillType.STATUS_ATTACK:
                    atkUpMagni = magni;
                    isAttackUp = true;
                    break;
                case LeaderSkillType.STATUS_RECOVERY:
                    recUpMagni = magni;
                    isRecoveryUp = true;
                    break;
            }
            // Flags are only ever set, never cleared, so duplicate entries change nothing, and an
            // empty list leaves every ally attribute unmatched. Attribute values outside these
            // five cases are ignored.
            foreach (var t in attrList)
            {
                switch (t)
                {
                    case Attribute.FIRE:
                        isFire = true;
                        break;
                    case Attribute.WATER:
                        isWater = true;
                        break;
                    case Attribute.WIND:
                        isWind = true;
                        break;
                    case Attribute.LIGHT:
                        isLight = true;
                        break;
                    case Attribute.DARK:
                        isDark = true;
                        break;
                }
            }
            // As with attributes, an empty race list makes ContainRace false for every race, and
            // unlisted values are ignored.
            foreach (var t in raceList)
            {
                switch (t)
                {
                    case Races.SPIRIT:
                        isSpirit = true;
                        break;
                    case Races.GOD:
                        isGod = true;
                        break;
                    case Races.DEVIL:
                        isDevil = true;
                        break;
                    case Races.DRAGON:
                        isDragon = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills ids, the condition and the effects from one table row through
        /// SetUpLeaderSkillData.
        /// </summary>
        public LeaderSkillData(Game_Pawn_Skill_Leader_TableJson rawSkillData)
        {
            SetUpLeaderSkillData(rawSkillData);
        }
        public int id;
        public string skillName;
        public int skillGroupId;
        public int conditionId;

        /// <summary>
        /// HP band as fractions of full HP; table values of 30 and 100 become 0.3 and 1.0.
        /// </summary>
        public float conditionLower;
        public float conditionUpper;

        /// <summary>
        /// Effect magnitudes hold the table percentage times 0.01, so an attack rate of 150 gives
        /// atkUpMagni 1.5. Each one stays 0 unless its effect block was present.
        /// </summary>
        public float vitUpMagni;

        public float atkUpMagni;

        public float recUpMagni;

        public float mitigateMagni;

        public float recMagni;
        public float occurRecMagni;

        /// <summary>
        /// Holds the table value times 0.001, so 1500 becomes 1.5.
        /// </summary>
        public float timeExtension;

        public float defPoison;
        public float defSealing;
        public float defParalysis;
        public float defInjury;
        public float defDisease;

        /// <summary>
        /// The grant and defence ailment fields are filled only for the ailments the table marks.
        /// The others stay 0.
        /// </summary>
        public float grantPoison;
        public float poisonMagni;
        public float grantSealing;
        public float grantParalysis;
        public float grantInjury;
        public float grantDisease;

        /// <summary>
        /// Copied from the skill-level turn, and only when a debuff-granting block exists.
        /// </summary>
        public int turnCount;

        public int comboCount;
        public float comboMagni;

        public int decreasePiece;
        
        /// <summary>
        /// Effect flags are raised only by the matching setter or by the explicit constructor, and
        /// are read through ExistSkill.
        /// </summary>
        private bool isVitalUp;
        private bool isAttackUp;
        private bool isRecoveryUp;
        private bool isReduction;
        private bool isRecovery;
        private bool isExtension;
        private bool isDefenceDb;
        private bool isGrantDb;
        private bool isCombo;
        private bool isPiece;
        private bool isFire;
        private bool isWater;
        private bool isWind;
        private bool isLight;
        private bool isDark;
        private bool isSpirit;
        private bool isDevil;
        private bool isDragon;
        private bool isGod;

        /// <summary>
        /// Set only from the condition's damage block. The explicit constructor never sets them, so
        /// ContainEnemyAttribute is false for every attribute on skills built that way.
        /// </summary>
        private bool isEnemyFire;
        private bool isEnemyWater;
        private bool isEnemyWind;
        private bool isEnemyLight;
        private bool isEnemyDark;

        /// <summary>
        /// Maps each skill type to its flag. A type without a case returns false.
        /// </summary>
        public bool ExistSkill(LeaderSkillType type)
        {
            switch (type)
            {
                case LeaderSkillType.COMBO:
                    return isCombo;
                case LeaderSkillType.DEBUFF_DEFENCE:
                    return isDefenceDb;
                case LeaderSkillType.DEBUFF_GRANTING:
                    return isGrantDb;
                case LeaderSkillType.EXTENSION:
                    return isExtension;
                case LeaderSkillType.PIECE_DECREASE:
                    return isPiece;
                case LeaderSkillType.RECOVERY:
                    return isRecovery;
                case LeaderSkillType.REDUCTION:
                    return isReduction;
                case LeaderSkillType.STATUS_ATTACK:
                    return isAttackUp;
                case LeaderSkillType.STATUS_RECOVERY:
                    return isRecoveryUp;
                case LeaderSkillType.STATUS_VITALITY:
                    return isVitalUp;
            }

            return false;
        }

        /// <summary>
        /// Reports the ally attribute flags. An attribute without a case returns false.
        /// </summary>
        public bool ContainAllyAttribute(Attribute attr)
        {
            switch (attr)
            {
                case Attribute.DARK:
                    return isDark;
                case Attribute.FIRE:
                    return isFire;
                case Attribute.LIGHT:
                    return isLight;
                case Attribute.WATER:
                    return isWater;
                case Attribute.WIND:
                    return isWind;
            }

            return false;
        }

        public bool ContainRace(Races race)
        {
            switch (race)
            {
                case Races.DEVIL:
                    return isDevil;
                case Races.DRAGON:
                    return isDragon;
                case Races.GOD:
                    return isGod;
                case Races.SPIRIT:
                    return isSpirit;
            }
            return false;
        }

        public bool ContainEnemyAttribute(Attribute attr)
        {
            switch (attr)
            {
                case Attribute.DARK:
                    return isEnemyDark;
                case Attribute.FIRE:
                    return isEnemyFire;
                case Attribute.LIGHT:
                    return isEnemyLight;
                case Attribute.WATER:
                    return isEnemyWater;
                case Attribute.WIND:
                    return isEnemyWind;
            }
            return false;
        }

        /// <summary>
        /// Inclusive on both ends. For example, with a band of 0.5 to 1.0, a rate of 0.5 matches
        /// and 0.49 does not.
        /// </summary>
        public bool ContainHP(float hpRate)
        {
            return conditionLower <= hpRate && conditionUpper >= hpRate;
        }

        private void SetUpLeaderSkillData(Game_Pawn_Skill_Leader_TableJson rawSkillData)
        {
            // Game.Pawn.Skill.Leader.skill
            id = (int) rawSkillData.skill.id;
            skillName = rawSkillData.skill.name;
            skillGroupId = (int) rawSkillData.skill.group_id;
            conditionId = (int) rawSkillData.skill.condition_id;

            // Game.Pawn.Skill.Leader.condition
            if (rawSkillData.condition == null)
            {
                // With no condition block, the HP band stays 0 to 0 and all attribute and race
                // flags stay false. Effects are still loaded below.
                GFTLog.E("rawSkillData.condition Null");
            }
            else
            {
                SetSkillConditionData(rawSkillData.condition.data);   
            }

            // Game.Pawn.Skill.Leader.skill.data
            SetSkillEffectData(rawSkillData.skill.data);
        }

        private void SetSkillConditionData(Skill_condition_DataJson condition)
        {
            // Percent bounds become fractions, so lower 30 gives 0.3, matching the scale ContainHP
            // expects.
            conditionLower = (float) condition.vitality.lower * 0.01f;
            conditionUpper = (float) condition.vitality.upper * 0.01f;

            // Board colours map to attributes: red to fire, blue to water, green to wind, yellow
            // to light and purple to dark. The enemy damage block below uses the same mapping.
            isFire = condition.element.red.Value;
            isWater = condition.element.blue.Value;
            isWind = condition.element.green.Value;
            isLight = condition.element.yellow.Value;
            isDark = condition.element.purple.Value;

            isSpirit = condition.race.spirit.Value;
            // Divine beast maps to God and magical beast maps to Devil.
            isGod = condition.race.divine_beast.Value;
            isDragon = condition.race.dragon.Value;
            isDevil = condition.race.magical_beast.Value;

            //敵属性
            isEnemyFire = condition.damage.red.Value;
            isEnemyWater = condition.damage.blue.Value;
            isEnemyWind = condition.damage.green.Value;
            isEnemyLight = condition.damage.yellow.Value;
            isEnemyDark = condition.damage.purple.Value;
        }

        private void SetSkillEffectData(Skill_DataJson skill)
        {
            // Each effect block is handled on its own and writes its own fields, so several
            // effects can coexist and the order of the checks does not matter.
            var leader = skill.leader_skill;

            // Inside status, only the sub-blocks that are present are applied. A missing one keeps
            // its multiplier at 0 and its flag false.
            if (leader.status != null)
            {
                if (leader.status.attack != null)
                {
                    SkillChangeAttackStatus(leader.status.attack);
                }
            
                if (leader.status.vitality != null)
                {
                    SkillChangeVitalityStatus(leader.status.vitality);
                }
            
                if (leader.status.recovery != null)
                {
                    SkillChangeRecoveryStatus(leader.status.recovery);
                }
            }

            if (leader.reduction != null)
            {
                SkillMitigationDamage(leader.reduction);
            }

            if (leader.recovery != null)
            {
                SkillRecovery(leader.recovery);
            }

            if (leader.extension != null)
            {
                SkillExtendTime(leader.extension);
            }

            if (leader.debuff_defence != null)
            {
                SkillDefenceDebuff(leader.debuff_defence);
            }
            
            if (leader.debuff_granting != null)
            {
                // The turn count comes from the skill level, not from the debuff block.
                SkillGrantDebuff(leader.debuff_granting, (int) skill.turn);
            }

            if (leader.combo != null)
            {
                SkillCombo(leader.combo);
            }

            if (leader.piece_decrease != null)
            {
                SkillPieceDecrease(leader.piece_decrease);
            }
        }

        private void SkillChangeAttackStatus(Skill_Leader_skill_Status_Attack_DataJson skillData)
        {
            atkUpMagni = (float) skillData.rate * 0.01f;

            isAttackUp = true;
        }

        private void SkillChangeVitalityStatus(Skill_Leader_skill_Status_Vitality_DataJson skillData)
        {
            vitUpMagni = (float) skillData.rate * 0.01f;

            isVitalUp = true;
        }

        private void SkillChangeRecoveryStatus(Skill_Leader_skill_Status_Recovery_DataJson skillData)
        {
            recUpMagni = (float) skillData.rate * 0.01f;

            isRecoveryUp = true;
        }

        private void SkillMitigationDamage(Skill_Leader_skill_Reduction_DataJson skillData)
        {
            mitigateMagni = (float) skillData.rate * 0.01f;

            isReduction = true;
        }

        private void SkillRecovery(Skill_Leader_skill_Recovery_DataJson skillData)
        {
            // recMagni comes from recovery_rate and occurRecMagni from rate. Both are scaled by
            // 0.01.
            recMagni = (float) skillData.recovery_rate * 0.01f;
            occurRecMagni = (float) skillData.rate * 0.01f;

            isRecovery = true;
        }

        private void SkillExtendTime(Skill_Leader_skill_Extension_DataJson skillData)
        {
            timeExtension = (float) skillData.value * 0.001f;

            isExtension = true;
        }

        private void SkillDefenceDebuff(Skill_Leader_skill_Debuff_defence_DataJson skillData)
        {
            // One shared rate goes to every ailment the block selects, and unselected ailments
            // stay 0. The flag below is raised even if no ailment is selected.
            if (skillData.type.poison.Value)
            {
                defPoison = (float) skillData.rate * 0.01f;
            }

            if (skillData.type.sealing.Value)
            {
                defSealing = (float) skillData.rate * 0.01f;
            }

            if (skillData.type.paralysis.Value)
            {
                defParalysis = (float) skillData.rate * 0.01f;
            }

            if (skillData.type.injury.Value)
            {
                defInjury = (float) skillData.rate * 0.01f;
            }

            if (skillData.type.disease.Value)
            {
                defDisease = (float) skillData.rate * 0.01f;
            }

            isDefenceDb = true;
        }

        private void SkillGrantDebuff(Skill_Leader_skill_Debuff_granting_DataJson skillData, int turn)
        {
            if (skillData.type.poison.Value)
            {
                grantPoison = (float) skillData.rate * 0.01f;
                // Only poison also stores a second value, poison_rate, scaled into poisonMagni.
                poisonMagni = (float) skillData.poison_rate * 0.01f;
            }

            if (skillData.type.sealing.Value)
            {
                grantSealing = (float) skillData.rate * 0.01f;
            }

            if (skillData.type.paralysis.Value)
            {
                grantParalysis = (float) skillData.rate * 0.01f;
            }

            if (skillData.type.injury.Value)
            {
                grantInjury = (float) skillData.rate * 0.01f;
            }

            if (skillData.type.disease.Value)
            {
                grantDisease = (float) skillData.rate * 0.01f;
            }

            turnCount = turn;

            isGrantDb = true;
        }

        private void SkillCombo(Skill_Leader_skill_Combo_DataJson skillData)
        {
            // The count is cast without scaling, while the rate becomes a fraction; for example, a
            // rate of 120 gives 1.2.
            comboCount = (int) skillData.count;
            comboMagni = (float) skillData.rate * 0.01f;

            isCombo = true;
        }

        private void SkillPieceDecrease(Skill_Leader_skill_Piece_decrease_DataJson skillData)
        {
            // Kept as a plain integer count with no scaling.
            decreasePiece = (int) skillData.value;
            isPiece = true;
        }
    }
}
