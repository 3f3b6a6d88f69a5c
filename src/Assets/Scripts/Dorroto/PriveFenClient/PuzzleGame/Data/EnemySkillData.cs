/*
 * Turns one raw enemy skill record from the server into flat effect values plus a list of
 * per-effect targeting entries. The constructor reads the id fields, then the trigger condition,
 * then each effect block that is present, in a fixed order. Each effect handler stores its
 * magnitudes, mostly as server percentages times 0.01, and appends an EnemySkillTarget while
 * noting that entry's position in the effect's index field. Callers ask ExistSkill about an effect
 * type, then read its target, range and target count through lookup methods that use the same
 * index fields.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// One row per effect present in a skill: which effect it is, who it affects, whether it hits
    /// one or all, and how many targets the server asked for (0 where the effect has no count).
    /// </summary>
    [System.Serializable]
    public class EnemySkillTarget
    {
        public EnemySkillType	type;
        public Target			target;
        public Range			range;
        public int				targetCount;
    }

    /// <summary>
    /// 敵スキル情報
    /// </summary>
    [System.Serializable]
    public class EnemySkillData
    {
        public int id;			// スキルID
        public string skillName;// スキル名
        public int skillGroupId;// スキルグループID
        public int conditionId;	// 発動条件ID

        /// <summary>
        /// Shared by all timed effects: the status, reduction, self debuff and granted debuff
        /// handlers each overwrite it, so the last of these present, in SetSkillEffectData's order,
        /// decides the value.
        /// </summary>
        public int turnCount;			   // 効果の持続ターン数
        /// <summary>
        /// A fraction; for example, 30 from the server becomes 0.3.
        /// </summary>
        public float conditionRate;		 // 発動条件の確率
        public List<int> conditionTurns = new List<int>(); // 発動の条件となるターン数
        public int fixTurn;				 // 一定ターン間隔の間隔数

		public float damageMagni;		// ダメージ
		public float remainMagni;		// 残っているHPの割合分ダメージ
		public float maxMagni;			// 最大HPの割合分ダメージ
		public int attackCount;		 	// 攻撃回数
		public float atkUpMagni;		// 攻撃力上昇率
		public float defUpMagni;		// 防御力上昇率
		public float mitigateMagni;	 	// 軽減率
		public float recMagni;			// HP回復
        public bool releasePoison;	  	// デバフ解除 毒
        public bool releaseSealing;	 	// デバフ解除 封印
        public bool releaseParalysis;	// デバフ解除 麻痺
        public bool releaseInjury;	 	// デバフ解除 負傷
        public bool releaseDisease;	 	// デバフ解除 不調
        public bool defPoison;		 	// デバフ付与 毒
        public bool defSealing;		 	// デバフ付与 封印
        public bool defParalysis;	 	// デバフ付与 麻痺
        public bool defInjury;		 	// デバフ付与 負傷
        public bool defDisease;		 	// デバフ付与 不調
        public float grantPoison;		// 毒の付与率
        public float poisonMagni;	 	// 毒ダメージ
        public float grantSealing;	 	// 封印の付与率
        public float grantParalysis;	// 麻痺の付与率
        public float grantInjury;	 	// 負傷の付与率
        public float grantDisease;	 	// 不調の付与率
        public int jamCount;			// 邪魔駒の数
        public int frzCount;			// 氷駒の数
        public int bomCount;			// 爆弾駒の数
        public float bomMagni;		 	// 爆弾駒の確率

        /// <summary>
        /// Entries follow the call order in SetSkillEffectData: a skill with attack and recovery
        /// blocks gets ATTACK at 0 and RECOVERY at 1.
        /// </summary>
        public List<EnemySkillTarget> targets = new List<EnemySkillTarget>();
        /// <summary>
        /// Scratch values that each handler sets before copying them into its EnemySkillTarget;
        /// after construction they hold whatever the last handler wrote, so per-effect values must
        /// be read from targets.
        /// </summary>
        private Target			target;
        private Range			range;
        private int				targetCount;
        /// <summary>
        /// -1 means the effect is absent; any other value is that effect's position in targets.
        /// </summary>
        private int				indexAtk   = -1;
        private int				indexStAt  = -1;
        private int				indexStDe  = -1;
        private int				indexRdc   = -1;
        private int				indexRcv   = -1;
        private int				indexDbRe  = -1;
        private int				indexDbDe  = -1;
        private int				indexDbGr  = -1;
        private int				indexPie   = -1;

        public EnemySkillData(Game_PoolForBattle_Skill_Skill_info_TableJson rawSkillData)
        {
			SetUpEnemySkillData(rawSkillData);
        }

        public bool ExistSkill(EnemySkillType type)
        {
			// True only when the handler for that type ran and recorded an index.
			return (IndexOfSkillType(type) >= 0) ? true : false;
        }

        public Boolean IsSetDamageMagni()
        {
			// True only when the skill has an attack effect and this magnitude is positive; the
			// remain and max checks below follow the same rule for their own fields.
			if(ExistSkill(EnemySkillType.ATTACK)) {
	            return (this.damageMagni <= 0) ? false : true;
	        }
	        return false;
        }

		public Boolean IsSetRemainMagni()
        {
			if(ExistSkill(EnemySkillType.ATTACK)) {
	            return (this.remainMagni <= 0) ? false : true;
	        }
	        return false;
        }

		public Boolean IsSetMaxMagni()
        {
			if(ExistSkill(EnemySkillType.ATTACK)) {
	            return (this.maxMagni <= 0) ? false : true;
	        }
	        return false;
        }

        public Target TargetOfSkillType(EnemySkillType type)
        {
            // Call ExistSkill first: an absent type gives index -1, and the List indexer then
            // throws ArgumentOutOfRangeException; the two methods below share this rule.
            return targets[IndexOfSkillType(type)].target;
        }

        public Range RangeOfSkillType(EnemySkillType type)
        {
            return targets[IndexOfSkillType(type)].range;
        }

        public int TargetCountOfSkillType(EnemySkillType type) {
            return targets[IndexOfSkillType(type)].targetCount;
        }

		private void SetUpEnemySkillData(Game_PoolForBattle_Skill_Skill_info_TableJson rawSkillData)
        {
            // A null record is reported through GFTLog.E and leaves every field at its default,
            // with targets empty.
            if(rawSkillData == null) { GFTLog.E("rawSkillData Null", true); return; }

            // データが存在するものだけ格納
            if(!rawSkillData.skill.id.HasValue) 				GFTLog.E("rawSkillData.id Null", true);
            else												this.id = rawSkillData.skill.id.Value;
            // As with the id above, a missing value is reported and its field keeps its default;
            // construction goes on either way.
            if(rawSkillData.skill.name == null) 				GFTLog.E("rawSkillData.name Null", true);
            else												this.skillName = rawSkillData.skill.name;
            if(!rawSkillData.skill.group_id.HasValue) 			GFTLog.E("rawSkillData.goup_id Null", true);
            else												this.skillGroupId = rawSkillData.skill.group_id.Value;
            if(!rawSkillData.skill.condition_id.HasValue) 		GFTLog.E("rawSkillData.condition_id Null", true);
            else												this.conditionId = rawSkillData.skill.condition_id.Value;

            // データのセット
            this.SetSkillConditionData(rawSkillData.condition.data.for_enemy);
			// Condition first, then effects; the two steps write separate fields, so their order
			// does not change the result.
			this.SetSkillEffectData(rawSkillData.skill.data);
        }

        private void SetSkillConditionData(Skill_condition_For_enemy_DataJson condition)
        {
            // A server percentage scaled to a fraction; for example, 25 becomes 0.25.
            this.conditionRate = (float)(condition.vitality * 0.01f);

            if(condition.turn != null) {
            	// Without a period, fixTurn stays 0.
            	if(condition.turn.period.HasValue)	{ fixTurn = condition.turn.period.Value; }

            	if (condition.turn.pointing.Count > 0) {
	                for (int i = 0; i < condition.turn.pointing.Count; i++) {
	                    // Bad entries are reported and skipped, so conditionTurns keeps only the
	                    // valid turn numbers, in server order.
	                    if (condition.turn.pointing[i] == null) { GFTLog.E("condition.turn.pointing [" + i + "] null", true); 					continue; }
	                    if (!condition.turn.pointing[i].turn_number.HasValue) { GFTLog.E("condition.turn.pointing [" + i + "].turn_number null", true); continue; }
	                    if (this.conditionTurns == null) { GFTLog.E("conditionTurns null", true); 												continue; }

	                    this.conditionTurns.Add(condition.turn.pointing[i].turn_number.Value);
	                }
            	}
        	}
        }

        private void SetSkillEffectData(Skill_DataJson skill)
        {
            // データ
            if(skill == null || skill.enemy_skill == null) { GFTLog.E("skill null", true); return; }

            var raw  = skill.enemy_skill;
            // One duration shared by every timed effect of this skill.
            var turn = skill.turn.Value;

            // 効果
            if(raw.attack			!= null) { this.SkillDamageToAlly(raw.attack); 					}
            // A status effect is applied only when its rate is present and non-zero; a zero rate
            // adds no STATUS_ATTACK or STATUS_DEFENCE entry.
            if(raw.status != null) {
            	if(raw.status.attack	!= null && raw.status.attack.rate.HasValue && raw.status.attack.rate.Value != 0)		{ this.SkillChangeAttackStatus(raw.status.attack, turn); 		}
            	if(raw.status.defence	!= null && raw.status.defence.rate.HasValue && raw.status.defence.rate.Value != 0)	{ this.SkillChangeDefenceStatus(raw.status.defence, turn); 		}
            }
            // Each block present appends one targets entry, so the order of these calls fixes each
            // effect's index.
            if(raw.reduction 		!= null) { this.SkillMitigationDamage(raw.reduction, turn); 		}
            if(raw.recovery 		!= null) { this.SkillRecovery(raw.recovery); 			    		}
            if(raw.debuff_release 	!= null) { this.SkillReleaseDebuff(raw.debuff_release); 			}
            if(raw.debuff_defence 	!= null) { this.SkillDefenceDebuff(raw.debuff_defence, turn); 	}
            if(raw.debuff_granting 	!= null) { this.SkillGrantDebuff(raw.debuff_granting, turn); 	}
            if(raw.piece_placement	!= null) { this.SkillPiecePlacement(raw.piece_placement); 		}
        }

        /// <summary>
        /// The type string picks which one of the three magnitudes is set; for example,
        /// multiplication with rate 120 gives damageMagni 1.2. Any other type string sets none of
        /// them, yet the attack entry is still recorded.
        /// </summary>
        private void SkillDamageToAlly(Skill_Enemy_skill_Attack_DataJson skillData)
        {
            // attack : 味方攻撃
            if(skillData.type.Equals("multiplication")) { this.damageMagni = (float)(skillData.rate * 0.01f); }
            else if(skillData.type.Equals("remain_hp")) { this.remainMagni = (float)(skillData.rate * 0.01f); }
            else if(skillData.type.Equals("maximum_hp")){ this.maxMagni	  = (float)(skillData.rate * 0.01f); }
            this.attackCount		= skillData.count.Value;
            this.target				= Target.ALLY;
            this.targetCount		= skillData.target_count.Value;
            // A target count of 6 maps to Range.ALL; any other count maps to Range.SINGLE.
            this.range				= (this.targetCount == 6) ? Range.ALL : Range.SINGLE;
            // Taken before Add, so it equals the new entry's position.
            this.indexAtk			= targets.Count;
            this.targets.Add(new EnemySkillTarget{type = EnemySkillType.ATTACK, target = this.target, range = this.range, targetCount = this.targetCount});
        }

        /// <summary>
        /// Self-targeted with no count; the duration goes into the shared turnCount.
        /// </summary>
        private void SkillChangeAttackStatus(Skill_Enemy_skill_Status_Attack_DataJson skillData, int turn)
        {
            // status -> attack : 攻撃力
            this.atkUpMagni		  = (float)(skillData.rate * 0.01f);
            this.target				= Target.SELF;
            this.range				= Range.SINGLE;
            this.indexStAt			= targets.Count;
            this.targets.Add(new EnemySkillTarget{type = EnemySkillType.STATUS_ATTACK, target = this.target, range = this.range, targetCount = 0});
            this.turnCount			= turn;
        }

        private void SkillChangeDefenceStatus(Skill_Enemy_skill_Status_Defence_DataJson skillData, int turn)
        {
            // status -> defence : 防御力
            this.defUpMagni		  = (float)(skillData.rate * 0.01f);
            this.target				= Target.SELF;
            this.range				= Range.SINGLE;
            this.indexStDe			= targets.Count;
            this.targets.Add(new EnemySkillTarget{type = EnemySkillType.STATUS_DEFENCE, target = this.target, range = this.range, targetCount = 0});
            this.turnCount			= turn;
        }

		private void SkillMitigationDamage(Skill_Enemy_skill_Reduction_DataJson skillData, int turn)
        {
            // reduction : 味方のダメージ軽減
            this.mitigateMagni	  = (float)(skillData.rate * 0.01f);
            this.target				= Target.ALLY;
            // Always all allies, with no count.
            this.range				= Range.ALL;
            this.indexRdc			= targets.Count;
            this.targets.Add(new EnemySkillTarget{type = EnemySkillType.REDUCTION, target = this.target, range = this.range, targetCount = 0});
            this.turnCount			= turn;
        }

		private void SkillRecovery(Skill_Enemy_skill_Recovery_DataJson skillData)
        {
            // recovery : HP回復
            this.recMagni		  = (float)(skillData.rate * 0.01f);
            // A range string other than self or all leaves target and range as an earlier handler
            // set them, or at their defaults.
            if(skillData.range.Equals("self")) { this.target = Target.SELF;  this.range = Range.SINGLE; }
            else if(skillData.range.Equals("all")){ this.target = Target.ENEMY; this.range = Range.ALL;	  }
            this.indexRcv			= targets.Count;
            this.targets.Add(new EnemySkillTarget{type = EnemySkillType.RECOVERY, target = this.target, range = this.range, targetCount = 0});
        }

        private void SkillReleaseDebuff(Skill_Enemy_skill_Debuff_release_DataJson skillData)
        {
            // debuff_release : デバフ解除
            this.releasePoison      = skillData.type.poison.Value;
            this.releaseSealing     = skillData.type.sealing.Value;
            this.releaseParalysis   = skillData.type.paralysis.Value;
            this.releaseInjury      = skillData.type.injury.Value;
            this.releaseDisease     = skillData.type.disease.Value;
            this.target				= Target.SELF;
            this.range				= Range.SINGLE;
            this.indexDbRe			= targets.Count;
            this.targets.Add(new EnemySkillTarget{type = EnemySkillType.DEBUFF_RELEASE, target = this.target, range = this.range, targetCount = 0});
        }

		/// <summary>
		/// Same shape as the release handler, but for the def flags, and it also stores the
		/// duration.
		/// </summary>
		private void SkillDefenceDebuff(Skill_Enemy_skill_Debuff_defence_DataJson skillData, int turn)
        {
            // debuff_defence : デバフ付与(自分向き)
            this.defPoison       = skillData.type.poison.Value;
            this.defSealing      = skillData.type.sealing.Value;
            this.defParalysis    = skillData.type.paralysis.Value;
            this.defInjury       = skillData.type.injury.Value;
            this.defDisease      = skillData.type.disease.Value;
            this.target				= Target.SELF;
            this.range				= Range.SINGLE;
            this.indexDbDe			= targets.Count;
            this.targets.Add(new EnemySkillTarget{type = EnemySkillType.DEBUFF_DEFENCE, target = this.target, range = this.range, targetCount = 0});
            this.turnCount			= turn;
        }

        private void SkillGrantDebuff(Skill_Enemy_skill_Debuff_granting_DataJson skillData, int turn)
        {
            // debuff_granting : デバフ付与(味方向き)
            if(skillData.type.poison.Value)   {
            	// One shared rate feeds every enabled debuff type. For example, rate 40 with
            	// poison and sealing on gives grantPoison and grantSealing 0.4 and the other three
            	// 0. Poison also takes its own damage factor from poison_rate.
            	this.grantPoison   = (float)(skillData.rate.Value * 0.01f);
            	this.poisonMagni   = (float)(skillData.poison_rate.Value * 0.01f);
            } else {
            	this.grantPoison   = 0;
            	this.poisonMagni   = 0;
            }

            if(skillData.type.sealing.Value)  {
            	this.grantSealing  = (float)(skillData.rate.Value * 0.01f);
            } else {
            	this.grantSealing  = 0;
            }

            if(skillData.type.paralysis.Value){
            	this.grantParalysis= (float)(skillData.rate.Value * 0.01f);
            } else {
            	this.grantParalysis= 0;
            }

            if(skillData.type.injury.Value) 	{
            	this.grantInjury   = (float)(skillData.rate.Value * 0.01f);
            } else {
            	this.grantInjury   = 0;
            }

            if(skillData.type.disease.Value)	{
            	this.grantDisease  = (float)(skillData.rate.Value * 0.01f);
            } else {
            	this.grantDisease  = 0;
            }
            this.targetCount		= skillData.target_count.Value;
            this.target				= Target.ALLY;
            // Same rule as the attack handler: a count of 6 means all, any other count means
            // single.
            this.range				= (targetCount == 6) ? Range.ALL : Range.SINGLE;
            this.indexDbGr			= targets.Count;
            this.targets.Add(new EnemySkillTarget{type = EnemySkillType.DEBUFF_GRANTING, target = this.target, range = this.range, targetCount = this.targetCount});
            this.turnCount			= turn;
        }

		private void SkillPiecePlacement(Skill_Enemy_skill_Piece_placement_DataJson skillData)
        {
            // piece_placement : 駒配置
            this.jamCount		 = skillData.wall.Value;
            this.frzCount		 = skillData.frozen.Value;
            this.bomCount		 = skillData.bomb.Value;
            this.bomMagni		 = (float)(skillData.rate.Value * 0.01f);
            this.indexPie		 = targets.Count;
            // Fixed SELF target and Range.NONE, and the scratch fields are not written here.
            this.targets.Add(new EnemySkillTarget{type = EnemySkillType.PIECE_PLACEMENT, target = Target.SELF, range = Range.NONE, targetCount = 0});
        }

        /// <summary>
        /// Maps a type to its recorded position; an effect that was never set, or a type with no
        /// case, returns -1.
        /// </summary>
        private int IndexOfSkillType(EnemySkillType type)
        {
            int index = -1;

            switch(type) {
                case EnemySkillType.ATTACK:            index = indexAtk;   break;
                case EnemySkillType.DEBUFF_DEFENCE:    index = indexDbDe;  break;
                case EnemySkillType.DEBUFF_GRANTING:   index = indexDbGr;  break;
                case EnemySkillType.DEBUFF_RELEASE:    index = indexDbRe;  break;
                case EnemySkillType.PIECE_PLACEMENT:   index = indexPie;   break;
                case EnemySkillType.RECOVERY:          index = indexRcv;   break;
                case EnemySkillType.REDUCTION:         index = indexRdc;   break;
                case EnemySkillType.STATUS_ATTACK:     index = indexStAt;  break;
                case EnemySkillType.STATUS_DEFENCE:    index = indexStDe;  break;
            }
            return index;
        }
    }
}
