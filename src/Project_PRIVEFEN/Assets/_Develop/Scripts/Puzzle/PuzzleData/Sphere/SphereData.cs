/*
 * Holds one sphere's passive effects, built from a Game_Sphere_TableJson row and queried during
 * puzzle battles. SetUpSphereData walks each optional block of the row. For each effect found, a
 * private builder converts the table's percentages to fractions, appends an entry to the matching
 * typed list and raises that category's private flag. The Set* methods add entries from code in
 * the same way. Getters check the flag, filter their list by type, target or attribute, then sum
 * or pick values. Some of them roll chances through GameUtil.IsElectedPercentage, so repeated
 * calls can return different results. Entries only accumulate: nothing here clears a list or
 * resets a flag.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	[System.Serializable]
	public class SphereData
	{
		#region enum
		/// <summary>
		/// One damage bonus. combo is the minimum combo count for COMBO entries and stays 0 for
		/// entries built as element or race bonuses.
		/// </summary>
		[System.Serializable]
		public struct DamageUp
		{
			public DamageUpType type;
			public int combo;
			public float efficacySize;

			/// <summary>
			/// Returns a multiplier that is 1.0 when nothing applies, unlike GetDamageUpEffect,
			/// which sums bonuses from 0. Example with type COMBO, combo 5 and efficacySize 0.2:
			/// comboCount 4 gives 1.0, comboCount 5 gives 0.2. Any type other than COMBO gives 1.0.
			/// </summary>
			public float GetEffect(int comboCount)
			{
				float ret = 1.0f;

				if (this.type != DamageUpType.COMBO){ return ret; }
				if (comboCount >= this.combo){ ret = this.efficacySize; }

				return ret;
			}
		}

		/// <summary>
		/// Percentage reduction per attribute. targetAttr and efficacySize are parallel lists:
		/// index i of one belongs with index i of the other, so both must always be appended
		/// together. reductionRate is the chance, as a fraction, passed to the roll.
		/// </summary>
		[System.Serializable]
		public struct DamageReductionRate
		{
			public DamageType type;
			public List<Attribute> targetAttr;
			public float reductionRate;
			public List<float> efficacySize;

			/// <summary>
			/// Linear search; the first matching attribute wins, and an attribute that is not
			/// listed gives 0.
			/// </summary>
			public float GetContainAttrEffect(Attribute attr)
			{
				for (var i = 0; i < this.targetAttr.Count; i++)
				{
					if (this.targetAttr[i] == attr) { return this.efficacySize[i]; }
				}

				return default;
			}
		}
		
		/// <summary>
		/// Flat reduction per attribute. targetAttr and reductionValue are parallel lists, kept the
		/// same way as in DamageReductionRate.
		/// </summary>
		[System.Serializable]
		public struct DamageReductionFix
		{
			public DamageType type;
			public List<Attribute> targetAttr;
			public float reductionRate;
			public List<int> reductionValue;

			/// <summary>
			/// The first match wins; a missing attribute gives 0.
			/// </summary>
			public int GetContainAttrEffect(Attribute attr)
			{
				for (var i = 0; i < this.targetAttr.Count; i++)
				{
					if (this.targetAttr[i] == attr) { return this.reductionValue[i]; }
				}

				return default;
			}
		}

		/// <summary>
		/// HP window expressed as fractions, with both ends inclusive.
		/// </summary>
		[System.Serializable]
		public struct HPLimit
		{
			public float lowerLimit;
			public float upperLimit;

			/// <summary>
			/// Example with lowerLimit 0.0 and upperLimit 0.5: a rate of 0.5 passes and 0.51 fails.
			/// A default HPLimit of (0, 0) passes only a rate of exactly 0.
			/// </summary>
			public bool IsHpRate(float rate)
			{
				return this.lowerLimit <= rate && this.upperLimit >= rate;
			}
		}

		/// <summary>
		/// efficacySize is the chance passed to the roll in GetGrantingDebuffList, as a fraction.
		/// </summary>
		[System.Serializable]
		public struct GrantAbnomal
		{
			public StateAbnomal targetState;
			public float efficacySize;
		}

		[System.Serializable]
		public struct HPRecovery
		{
			public RecoveryType type;
			public float efficacySize;
		}

		/// <summary>
		/// Matching efficacySize values are summed by GetResistDebuffRate.
		/// </summary>
		[System.Serializable]
		public struct ResistAbnomal
		{
			public StateAbnomal targetState;
			public float efficacySize;
		}

		/// <summary>
		/// An integer amount; GetSkillReductionEffect sums these per type.
		/// </summary>
		[System.Serializable]
		public struct SkillReduction
		{
			public SkillReductionType type;
			public int efficacySize;
		}

		/// <summary>
		/// hpLimit is checked only for statuses other than VITALITY; see GetStatusUpEfficasy.
		/// </summary>
		[System.Serializable]
		public struct StatusUp
		{
			public Status targetStatus;
			public float efficacySize;
			public HPLimit hpLimit;
		}
		#endregion

		#region var
		/// <summary>
		/// Copied from the table row's id in SetUpSphereData.
		/// </summary>
		public int id;

		/// <summary>
		/// Poison damage multiplier as a fraction. Only the poison grant builder sets it, and only
		/// poison debuffs receive it.
		/// </summary>
		public float poisonMagni;

		/// <summary>
		/// One turn count shared by every debuff this sphere grants, taken from the debuff block.
		/// </summary>
		public int turnCount;

		/// <summary>
		/// One chance shared by every DAMAGE-type recovery entry; it is set when an
		/// attacked-recovery row is read.
		/// </summary>
		public float recoveryOccurRate;

		public List<StatusUp> statusUpList = new List<StatusUp>();

		public List<ResistAbnomal> resistAbnomalList = new List<ResistAbnomal>();

		public List<GrantAbnomal> grantAbnomalList = new List<GrantAbnomal>();

		public List<HPRecovery> hpRecoveryList = new List<HPRecovery>();

		public List<DamageUp> damageUpList = new List<DamageUp>();

		public List<DamageReductionRate> damageReductionRateList = new List<DamageReductionRate>();

		public List<DamageReductionFix> damageReductionFixList = new List<DamageReductionFix>();

		public List<SkillReduction> skillReductionList = new List<SkillReduction>();

		/// <summary>
		/// Category flags read by IsExsistSphere, and by most getters as an early exit. Only the
		/// builders and the Set* methods set them. Entries placed directly into the public lists
		/// therefore stay invisible to any getter that checks a flag.
		/// </summary>
		private bool isStatusUp;
		private bool isResistAbnormal;
		private bool isGrantingAbnormal;
		private bool isRecovery;
		private bool isDamageUp;
		private bool isDamageReduction;
		private bool isSkillReduction;
		#endregion

		/// <summary>
		/// Any category outside the seven listed returns false.
		/// </summary>
		public bool IsExsistSphere(SphereCategory category)
		{
			switch(category)
			{
				case SphereCategory.STATUS_UP: return this.isStatusUp;
				case SphereCategory.RESIST_ABNORMAL: return this.isResistAbnormal;
				case SphereCategory.GRANT_ABNORMAL: return this.isGrantingAbnormal;
				case SphereCategory.HP_RECOVERY: return this.isRecovery;
				case SphereCategory.DAMAGE_UP: return this.isDamageUp;
				case SphereCategory.DAMAGE_REDUCTION: return this.isDamageReduction;
				case SphereCategory.SKILL_REDUCTION: return this.isSkillReduction;
				default: return default;
			}
		}

		/// <summary>
		/// Sums efficacySize over entries whose targetStatus matches. VITALITY entries always
		/// count; other statuses count only when rate falls inside the entry's hpLimit. Example:
		/// two ATTACK entries of 0.1, with windows 0–0.5 and 0–1.0, at rate 0.7. Only the second
		/// passes, so the result is 0.1.
		/// </summary>
		public float GetStatusUpEfficasy(Status status, float rate)
		{
			float ret = 0.0f;
			if(!this.isStatusUp){ return ret; }

			foreach(var s in this.statusUpList)
			{
				if(s.targetStatus != status){ continue; }
				// Vitality entries are built without an hpLimit, so their window is (0, 0).
				// Skipping the check keeps them active at any rate.
				if(status == Status.VITALITY)
				{
					ret += s.efficacySize;
					continue;
				}

				if(s.hpLimit.IsHpRate(rate))
				{
					ret += s.efficacySize;
				}
			}

			return ret;
		}

		/// <summary>
		/// Adds all matching resistances, so two poison entries of 0.2 and 0.3 give 0.5. No cap is
		/// applied here.
		/// </summary>
		public float GetResistDebuffRate(StateAbnomal abnormal)
		{
			float ret = 0.0f;

			if(!this.isResistAbnormal){ return ret; }
			foreach(var ra in this.resistAbnomalList)
			{
				if(ra.targetState == abnormal){ ret += ra.efficacySize; }
			}
			
			return ret;
		}

		/// <summary>
		/// Builds a fresh list on each call. Each grant entry is rolled independently against its
		/// efficacySize, so the result can hold none, some or all entries and varies between calls.
		/// </summary>
		public List<DeBuffStatusData> GetGrantingDebuffList()
		{
			List<DeBuffStatusData> ret = new List<DeBuffStatusData>();

			if(!this.isGrantingAbnormal){ return ret; }
			foreach(var ga in this.grantAbnomalList)
			{

				if(GameUtil.IsElectedPercentage(ga.efficacySize))
				{
					// The cast happens before the addition, so the DeBuffState used is the one
					// whose underlying number is one above that of the StateAbnomal. The two enums
					// must keep that offset for the mapping to hold.
					var state = (DeBuffState)ga.targetState + 1;
					DeBuffStatusData data;
					// Only poison carries poisonMagni as its magnitude; every other debuff passes
					// 0. All of them share turnCount.
					if(ga.targetState == StateAbnomal.POISON)
					{
						 data = new DeBuffStatusData(state, Status.NONE, this.poisonMagni, this.turnCount, true);
					}
					else{
						 data = new DeBuffStatusData(state, Status.NONE, 0.0f, this.turnCount, true);
					}

					ret.Add(data);
				}
			}
			
			return ret;
		}

		/// <summary>
		/// TURN_COURCE and VANISH_PIECE entries add their value directly. DAMAGE entries add only
		/// when a roll against recoveryOccurRate succeeds, rolled separately for each matching
		/// entry.
		/// </summary>
		public float GetRecoveryEfficasy(RecoveryType type)
		{
			float ret = 0.0f;

			if(!this.isRecovery){ return ret; }
			foreach(var rc in this.hpRecoveryList)
			{
				if(rc.type != type){ continue; }

				if(rc.type == RecoveryType.DAMAGE)
				{
					if(GameUtil.IsElectedPercentage(this.recoveryOccurRate))
					{
						ret += rc.efficacySize;
					}

					continue;
				}
				ret += rc.efficacySize;
			}
			
			return ret;
		}

		/// <summary>
		/// Sums matching bonuses starting from 0, so the caller gets an additive bonus rather than
		/// a multiplier. COMBO entries need comboCount to be at least their combo. With the default
		/// comboCount of 0, a COMBO entry counts only if its combo is 0 or less.
		/// </summary>
		public float GetDamageUpEffect(DamageUpType type, int comboCount = 0)
		{
			float retDamage = 0.0f;

			if(!this.isDamageUp){ return retDamage; }
			foreach(var dmup in this.damageUpList)
			{
				if(dmup.type != type){ continue; }

				if(dmup.type == DamageUpType.COMBO)
				{
					if(dmup.combo <= comboCount)
					{
						retDamage += dmup.efficacySize;
					}
					continue;
				}

				retDamage += dmup.efficacySize;
			}
			
			return retDamage;
		}

		/// <summary>
		/// Each RATE entry is rolled against its reductionRate. A passing entry replaces the result
		/// instead of adding to it, so the last passing entry decides, and it yields 0 if it does
		/// not list attr. Example: entry A (FIRE 0.3) and entry B (WATER 0.2) both pass, so asking
		/// for FIRE returns 0, from B.
		/// </summary>
		public float GetDamageReductionRateEffect(Attribute attr)
		{
			float ret = 0.0f;

			if(!this.isDamageReduction){ return ret; }
			if(this.damageReductionRateList == null){ return ret; }
			foreach(var dmr in this.damageReductionRateList)
			{
				// SetRateReduction accepts entries of any type, but only RATE entries are used
				// here.
				if(dmr.type != DamageType.RATE){ continue; }

				if(GameUtil.IsElectedPercentage(dmr.reductionRate))
				{
					ret = dmr.GetContainAttrEffect(attr);
				}
			}
			
			return ret;
		}

		/// <summary>
		/// Follows the same pattern as the rate version, with whole-number values. Each FIXING
		/// entry is rolled against its reductionRate, and the last passing entry's value for attr,
		/// or 0, is returned.
		/// </summary>
		public int GetDamageReductionFixEffect(Attribute attr)
		{
			int ret = 0;

			if(!this.isDamageReduction){ return ret; }
			if(this.damageReductionFixList == null) { return ret; }
			foreach(var dmr in this.damageReductionFixList)
			{
				if(dmr.type != DamageType.FIXING){ continue; }

				if(GameUtil.IsElectedPercentage(dmr.reductionRate))
				{
					ret = dmr.GetContainAttrEffect(attr);
				}
			}
			
			return ret;
		}

		/// <summary>
		/// Unlike the other getters, it does not check isSkillReduction. It sums efficacySize over
		/// every entry with the given type.
		/// </summary>
		public int GetSkillReductionEffect(SkillReductionType type)
		{
			int ret = 0;

			if(this.skillReductionList == null){ return ret; }
			foreach(var skr in this.skillReductionList)
			{
				if(skr.type != type){ continue; }
				ret += skr.efficacySize;
			}

			return ret;
		}

		#region setUp
		/// <summary>
		/// Appends to the existing lists without resetting them, so calling it twice on one
		/// instance duplicates every entry. Each absent (null) block or field is skipped. The
		/// blocks map to categories as follows: status_up, debuff_resistance, debuff (grants),
		/// recovery, damage_up, damage_reduction and skill.
		/// </summary>
		public void SetUpSphereData(Game_Sphere_TableJson rawSphereData)
		{
			this.id = rawSphereData.id.Value;

			if(rawSphereData.data.status_up != null)
			{
				if(rawSphereData.data.status_up.vitality != null) { this.statusUpList.Add(this.SphereChangeVitalityStatus(rawSphereData.data.status_up.vitality));}
				if(rawSphereData.data.status_up.attack != null) { this.statusUpList.Add(this.SphereChangeAttackStatus(rawSphereData.data.status_up.attack));}
				if(rawSphereData.data.status_up.recovery != null) { this.statusUpList.Add(this.SphereChangeRecoveryStatus(rawSphereData.data.status_up.recovery));}
			}

			if(rawSphereData.data.debuff_resistance != null)
			{
				if(rawSphereData.data.debuff_resistance.poison != null) { this.resistAbnomalList.Add(this.SphereResistPoison(rawSphereData.data.debuff_resistance.poison)); }
				if(rawSphereData.data.debuff_resistance.sealing != null) { this.resistAbnomalList.Add(this.SphereResistSealing(rawSphereData.data.debuff_resistance.sealing)); }
				if(rawSphereData.data.debuff_resistance.paralysis != null) { this.resistAbnomalList.Add(this.SphereResistParalysis(rawSphereData.data.debuff_resistance.paralysis)); }
				if(rawSphereData.data.debuff_resistance.injury != null) { this.resistAbnomalList.Add(this.SphereResistInjury(rawSphereData.data.debuff_resistance.injury)); }
				if(rawSphereData.data.debuff_resistance.disease != null) { this.resistAbnomalList.Add(this.SphereResistIllness(rawSphereData.data.debuff_resistance.disease)); }
			}

			if(rawSphereData.data.debuff != null)
			{
				// The turn value is read before any grant is added and applies to every debuff
				// granted.
				this.turnCount = rawSphereData.data.debuff.turn.Value;
				if(rawSphereData.data.debuff.poison != null) { this.grantAbnomalList.Add(this.SphereGrantPoison(rawSphereData.data.debuff.poison)); }
				if(rawSphereData.data.debuff.sealing != null) { this.grantAbnomalList.Add(this.SphereGrantSealing(rawSphereData.data.debuff.sealing)); }
				if(rawSphereData.data.debuff.paralysis != null) { this.grantAbnomalList.Add(this.SphereGrantParalysis(rawSphereData.data.debuff.paralysis)); }
				if(rawSphereData.data.debuff.injury != null) { this.grantAbnomalList.Add(this.SphereGrantInjury(rawSphereData.data.debuff.injury)); }
				if(rawSphereData.data.debuff.disease != null) { this.grantAbnomalList.Add(this.SphereGrantIllness(rawSphereData.data.debuff.disease)); }
			}

			if(rawSphereData.data.recovery != null)
			{
				if(rawSphereData.data.recovery.turn != null) { this.hpRecoveryList.Add(this.SphereRecoveryTurn(rawSphereData.data.recovery.turn)); }
				if(rawSphereData.data.recovery.attacked != null) { this.hpRecoveryList.Add(this.SphereRecoveryAttacked(rawSphereData.data.recovery.attacked)); }
				if(rawSphereData.data.recovery.piece != null) { this.hpRecoveryList.Add(this.SphereRecoveryPiece(rawSphereData.data.recovery.piece)); }
			}

			if(rawSphereData.data.damage_up != null)
			{
				if(rawSphereData.data.damage_up.weakness_element != null) { this.damageUpList.Add(this.SphereDamageElement(rawSphereData.data.damage_up.weakness_element)); }
				if(rawSphereData.data.damage_up.weakness_race != null) { this.damageUpList.Add(this.SphereDamageRaces(rawSphereData.data.damage_up.weakness_race)); }
				if(rawSphereData.data.damage_up.combo != null) { this.damageUpList.Add(this.SphereDamageCombo(rawSphereData.data.damage_up.combo)); }
			}

			if(rawSphereData.data.damage_reduction != null)
			{
				// Both reduction builders receive the whole damage_reduction block, because each
				// one uses the shared generation_rate as its roll chance.
				if(rawSphereData.data.damage_reduction.percentage != null) { this.damageReductionRateList.Add(this.SphereDamageReduceRate(rawSphereData.data.damage_reduction)); }
				if(rawSphereData.data.damage_reduction.fixing != null) { this.damageReductionFixList.Add(this.SphereDamageReduceFix(rawSphereData.data.damage_reduction)); }
			}

			if(rawSphereData.data.skill != null)
			{
				// The skill builders take the whole skill block and each reads its own field from
				// it.
				if(rawSphereData.data.skill.battle_start != null) { this.skillReductionList.Add(this.SphereSkillReductionBattleStart(rawSphereData.data.skill)); }
				if(rawSphereData.data.skill.turn != null) { this.skillReductionList.Add(this.SphereSkillReductionTurn(rawSphereData.data.skill)); }
			}
		}

		/// <summary>
		/// Table values are percentages. Multiplying by 0.01 stores them as fractions, so a rate of
		/// 15 becomes 0.15. Every builder uses this conversion except for the fixed reduction
		/// values and the skill values. hpLimit is left at its default here.
		/// </summary>
		private StatusUp SphereChangeVitalityStatus(Sphere_Status_up_Vitality_DataJson sphere)
		{
			StatusUp ret;

			ret = new StatusUp()
			{
				targetStatus = Status.VITALITY,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isStatusUp = true;

			return ret;
		}

		/// <summary>
		/// The limits are percentages as well: lower 0 and upper 50 give a window of 0.0–0.5. That
		/// window is checked inclusively against the rate passed to GetStatusUpEfficasy.
		/// </summary>
		private StatusUp SphereChangeAttackStatus(Sphere_Status_up_Attack_DataJson sphere)
		{
			StatusUp ret;

			ret = new StatusUp();
			ret.targetStatus = Status.ATTACK;
			ret.efficacySize = (float)(sphere.rate * 0.01f);

			this.isStatusUp = true;

			ret.hpLimit.lowerLimit = (float)(sphere.limit.lower * 0.01f);
			ret.hpLimit.upperLimit = (float)(sphere.limit.upper * 0.01f);

			return ret;
		}

		/// <summary>
		/// Built the same way as attack, with its own HP window, but targets HEAL.
		/// </summary>
		private StatusUp SphereChangeRecoveryStatus(Sphere_Status_up_Recovery_DataJson sphere)
		{
			StatusUp ret;

			ret = new StatusUp();
			ret.targetStatus = Status.HEAL;
			ret.efficacySize = (float)(sphere.rate * 0.01f);

			this.isStatusUp = true;

			ret.hpLimit.lowerLimit = (float)(sphere.limit.lower * 0.01f);
			ret.hpLimit.upperLimit = (float)(sphere.limit.upper * 0.01f);

			return ret;
		}

		/// <summary>
		/// Each resistance builder maps one table field to a StateAbnomal, converts its rate to a
		/// fraction and raises isResistAbnormal. Sealing maps to SEALED and disease maps to
		/// ILLNESS.
		/// </summary>
		private ResistAbnomal SphereResistPoison(Sphere_Debuff_resistance_Poison_DataJson sphere)
		{
			ResistAbnomal ret;

			ret = new ResistAbnomal()
			{
				targetState = StateAbnomal.POISON,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isResistAbnormal = true;

			return ret;
		}
		
		private ResistAbnomal SphereResistSealing(Sphere_Debuff_resistance_Sealing_DataJson sphere)
		{
			ResistAbnomal ret;

			ret = new ResistAbnomal()
			{
				targetState = StateAbnomal.SEALED,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isResistAbnormal = true;

			return ret;
		}
		
		private ResistAbnomal SphereResistParalysis(Sphere_Debuff_resistance_Paralysis_DataJson sphere)
		{
			ResistAbnomal ret;

			ret = new ResistAbnomal()
			{
				targetState = StateAbnomal.PARALYSIS,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isResistAbnormal = true;

			return ret;
		}
		
		private ResistAbnomal SphereResistInjury(Sphere_Debuff_resistance_Injury_DataJson sphere)
		{
			ResistAbnomal ret;

			ret = new ResistAbnomal()
			{
				targetState = StateAbnomal.INJURY,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isResistAbnormal = true;

			return ret;
		}

		private ResistAbnomal SphereResistIllness(Sphere_Debuff_resistance_Disease_DataJson sphere)
		{
			ResistAbnomal ret;

			ret = new ResistAbnomal()
			{
				targetState = StateAbnomal.ILLNESS,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isResistAbnormal = true;

			return ret;
		}

		/// <summary>
		/// rate becomes the chance to inflict poison. damage_rate becomes poisonMagni, so 30
		/// becomes 0.3; a later poison row would overwrite it.
		/// </summary>
		private GrantAbnomal SphereGrantPoison(Sphere_Debuff_Poison_DataJson sphere)
		{
			GrantAbnomal ret;

			ret = new GrantAbnomal()
			{
				targetState = StateAbnomal.POISON,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isGrantingAbnormal = true;
			this.poisonMagni = (float)(sphere.damage_rate * 0.01f);

			return ret;
		}

		private GrantAbnomal SphereGrantSealing(Sphere_Debuff_Sealing_DataJson sphere)
		{
			GrantAbnomal ret;

			ret = new GrantAbnomal()
			{
				targetState = StateAbnomal.SEALED,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isGrantingAbnormal = true;

			return ret;
		}

		private GrantAbnomal SphereGrantParalysis(Sphere_Debuff_Paralysis_DataJson sphere)
		{
			GrantAbnomal ret;

			ret = new GrantAbnomal()
			{
				targetState = StateAbnomal.PARALYSIS,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isGrantingAbnormal = true;

			return ret;
		}

		private GrantAbnomal SphereGrantInjury(Sphere_Debuff_Injury_DataJson sphere)
		{
			GrantAbnomal ret;

			ret = new GrantAbnomal()
			{
				targetState = StateAbnomal.INJURY,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isGrantingAbnormal = true;

			return ret;
		}

		/// <summary>
		/// The disease field maps to ILLNESS, matching the resistance side.
		/// </summary>
		private GrantAbnomal SphereGrantIllness(Sphere_Debuff_Disease_DataJson sphere)
		{
			GrantAbnomal ret;

			ret = new GrantAbnomal()
			{
				targetState = StateAbnomal.ILLNESS,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isGrantingAbnormal = true;

			return ret;
		}

		private HPRecovery SphereRecoveryTurn(Sphere_Recovery_Turn_DataJson sphere)
		{
			HPRecovery ret;

			ret = new HPRecovery()
			{
				type = RecoveryType.TURN_COURCE,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isRecovery = true;

			return ret;
		}

		/// <summary>
		/// generation_rate becomes the single recoveryOccurRate shared by all DAMAGE recovery
		/// entries.
		/// </summary>
		private HPRecovery SphereRecoveryAttacked(Sphere_Recovery_Attacked_DataJson sphere)
		{
			HPRecovery ret;

			ret = new HPRecovery()
			{
				type = RecoveryType.DAMAGE,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isRecovery = true;
			this.recoveryOccurRate = (float)(sphere.generation_rate * 0.01f);

			return ret;
		}

		private HPRecovery SphereRecoveryPiece(Sphere_Recovery_Piece_DataJson sphere)
		{
			HPRecovery ret;

			ret = new HPRecovery()
			{
				type = RecoveryType.VANISH_PIECE,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isRecovery = true;

			return ret;
		}

		/// <summary>
		/// Element and race bonuses carry no combo threshold, so combo stays 0.
		/// </summary>
		private DamageUp SphereDamageElement(Sphere_Damage_up_Weakness_element_DataJson sphere)
		{
			DamageUp ret;

			ret = new DamageUp()
			{
				type = DamageUpType.ATTRIBULE,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isDamageUp= true;

			return ret;
		}

		private DamageUp SphereDamageRaces(Sphere_Damage_up_Weakness_race_DataJson sphere)
		{
			DamageUp ret;

			ret = new DamageUp()
			{
				type = DamageUpType.RACE,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isDamageUp= true;

			return ret;
		}

		/// <summary>
		/// combo_limit becomes the inclusive threshold checked by both GetDamageUpEffect and
		/// DamageUp.GetEffect.
		/// </summary>
		private DamageUp SphereDamageCombo(Sphere_Damage_up_Combo_DataJson sphere)
		{
			DamageUp ret;

			ret = new DamageUp()
			{
				type = DamageUpType.COMBO,
				combo = sphere.combo_limit.Value,
				efficacySize = (float)(sphere.rate * 0.01f),
			};

			this.isDamageUp= true;

			return ret;
		}

		/// <summary>
		/// Colours map to attributes: red to FIRE, blue to WATER, green to WIND, yellow to LIGHT
		/// and purple to DARK. Only the colours present are added, which keeps the two lists
		/// parallel; the lists may be empty. Example: red 20 alone gives targetAttr [FIRE] and
		/// efficacySize [0.2].
		/// </summary>
		private DamageReductionRate SphereDamageReduceRate(Sphere_Damage_reduction_DataJson sphere)
		{
			DamageReductionRate ret;

			ret = new DamageReductionRate()
			{
				type = DamageType.RATE,
				reductionRate = (float)(sphere.generation_rate * 0.01f),
				targetAttr = new List<Attribute>(),
				efficacySize = new List<float>(),
			};

			if (sphere.percentage.red != null)
			{
				ret.targetAttr.Add(Attribute.FIRE);
				ret.efficacySize.Add((float)(sphere.percentage.red * 0.01f));
			}

			if (sphere.percentage.blue != null)
			{
				ret.targetAttr.Add(Attribute.WATER);
				ret.efficacySize.Add((float)(sphere.percentage.blue * 0.01f));
			}

			if (sphere.percentage.green != null)
			{
				ret.targetAttr.Add(Attribute.WIND);
				ret.efficacySize.Add((float)(sphere.percentage.green * 0.01f));
			}

			if (sphere.percentage.yellow != null)
			{
				ret.targetAttr.Add(Attribute.LIGHT);
				ret.efficacySize.Add((float)(sphere.percentage.yellow * 0.01f));
			}

			if (sphere.percentage.purple != null)
			{
				ret.targetAttr.Add(Attribute.DARK);
				ret.efficacySize.Add((float)(sphere.percentage.purple * 0.01f));
			}

			this.isDamageReduction = true;

			return ret;
		}

		/// <summary>
		/// Uses the same colour mapping as the rate version. Here the values are cast to int with
		/// no percentage conversion, as flat amounts, while generation_rate is still converted to a
		/// fraction for the roll.
		/// </summary>
		private DamageReductionFix SphereDamageReduceFix(Sphere_Damage_reduction_DataJson sphere)
		{
			DamageReductionFix ret;

			ret = new DamageReductionFix()
			{
				type = DamageType.FIXING,
				reductionRate = (float)(sphere.generation_rate * 0.01f),
				targetAttr = new List<Attribute>(),
				reductionValue = new List<int>(),
			};

			if (sphere.fixing.red != null)
			{
				ret.targetAttr.Add(Attribute.FIRE);
				ret.reductionValue.Add((int)sphere.fixing.red);
			}

			if (sphere.fixing.blue != null)
			{
				ret.targetAttr.Add(Attribute.WATER);
				ret.reductionValue.Add((int)sphere.fixing.blue);
			}

			if (sphere.fixing.green != null)
			{
				ret.targetAttr.Add(Attribute.WIND);
				ret.reductionValue.Add((int)sphere.fixing.green);
			}

			if (sphere.fixing.yellow != null)
			{
				ret.targetAttr.Add(Attribute.LIGHT);
				ret.reductionValue.Add((int)sphere.fixing.yellow);
			}

			if (sphere.fixing.purple != null)
			{
				ret.targetAttr.Add(Attribute.DARK);
				ret.reductionValue.Add((int)sphere.fixing.purple);
			}

			this.isDamageReduction = true;

			return ret;
		}

		/// <summary>
		/// Skill values are whole numbers stored as they are, with no percentage conversion.
		/// </summary>
		private SkillReduction SphereSkillReductionBattleStart(Sphere_Skill_DataJson sphere)
		{
			SkillReduction ret;

			ret = new SkillReduction()
			{
				type = SkillReductionType.INITIAL,
				efficacySize = (int)sphere.battle_start.Value,
			};

			this.isSkillReduction = true;

			return ret;
		}

		private SkillReduction SphereSkillReductionTurn(Sphere_Skill_DataJson sphere)
		{
			SkillReduction ret;

			ret = new SkillReduction()
			{
				type = SkillReductionType.EVERY_TURN,
				efficacySize = (int)sphere.turn.Value,
			};

			this.isSkillReduction = true;

			return ret;
		}
		#endregion

		/// <summary>
		/// Each Set* method creates its list when it is null, appends the entry and raises the
		/// category flag, which makes the entry visible to the getters. No duplicate check is made.
		/// </summary>
		public void SetStatusUp(StatusUp statusUp)
		{
			if(this.statusUpList == null){ this.statusUpList = new List<StatusUp>();}
			this.statusUpList.Add(statusUp);
			this.isStatusUp = true;
		}

		public void SetResistAbnormal(ResistAbnomal resistAbnormal)
		{
			if(this.resistAbnomalList == null){ this.resistAbnomalList = new List<ResistAbnomal>();}
			this.resistAbnomalList.Add(resistAbnormal);
			this.isResistAbnormal = true;
		}

		public void SetGrantAbnormal(GrantAbnomal grantAbnormal)
		{
			if(this.grantAbnomalList == null){ this.grantAbnomalList = new List<GrantAbnomal>();}
			this.grantAbnomalList.Add(grantAbnormal);
			this.isGrantingAbnormal = true;
		}

		public void SetHPRecovery(HPRecovery hpRecovery)
		{
			if(this.hpRecoveryList == null){ this.hpRecoveryList = new List<HPRecovery>();}
			this.hpRecoveryList.Add(hpRecovery);
			this.isRecovery = true;
		}

		public void SetDamageUp(DamageUp damageUp)
		{
			if(this.damageUpList == null){ this.damageUpList = new List<DamageUp>();}
			this.damageUpList.Add(damageUp);
			this.isDamageUp = true;
		}

		/// <summary>
		/// Both reduction setters share isDamageReduction, so adding either kind lets both
		/// reduction getters past their flag check.
		/// </summary>
		public void SetRateReduction(DamageReductionRate reduction)
		{
			if(this.damageReductionRateList == null){ this.damageReductionRateList = new List<DamageReductionRate>();}
			this.damageReductionRateList.Add(reduction);
			this.isDamageReduction = true;
		}

		public void SetFixReduction(DamageReductionFix reduction)
		{
			if(this.damageReductionFixList == null){ this.damageReductionFixList = new List<DamageReductionFix>();}
			this.damageReductionFixList.Add(reduction);
			this.isDamageReduction = true;
		}

		public void SetSkillReduction(SkillReduction skillReduction)
		{
			if(this.skillReductionList == null){ this.skillReductionList = new List<SkillReduction>();}
			this.skillReductionList.Add(skillReduction);
			this.isSkillReduction = true;
		}
	}
}
