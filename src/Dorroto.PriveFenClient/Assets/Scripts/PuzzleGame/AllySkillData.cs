/*
 * Converts one skill record from the game's skill table into the flat set of values the puzzle
 * scene reads. The record-taking constructor copies the basic fields, then SetSkillEffectData
 * visits each effect section that is present and calls a Skill* method for it. Each such method
 * turns the raw numbers into multipliers (percent times 0.01, so 150 becomes 1.5), writes the
 * matching fields and appends an AllySkillTarget to targets, saving that entry's position in its
 * index field. IndexOfSkillType maps an effect type to that position or -1, and ExistSkill, the
 * IsSet checks and the target and range lookups all go through it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame {
	/// <summary>
	/// スキルの発動対象.
	/// </summary>
	[Serializable]
	public class AllySkillTarget {
		/// <summary>
		/// IndexOfSkillType finds entries by their stored position, not by scanning this field.
		/// </summary>
		public AllySkillType type;
		public Target target;
		public Range  range;
	}

	[Serializable]
	public class AllySkillData {
		public int id;							// スキルid
		public string skillName;				// スキル名
		public string skillDescription;			// スキルの説明
		public int skillGroupId;				// スキルグループid
		public int skillMaxLevel;				// スキルレベルの最大値.
		public int skillLevel;					// スキルのレベル.
		public List<AllySkillTarget> targets;	// スキル発動対象のリスト.

		public int pieceCount;				// 発動に必要なオブジェクトの数.
		public int turnCount;				// スキルの発動から効果時間.
		public float damageMagni;			// 敵に与えるダメージの倍率.
		public int fixedDamage;				//敵に与えるダメージの固定値.
		public float perceDamage;			//敵に受けるダメージのパーセンテージ軽減.
		public float atkUpMagni;			// パーティの攻撃力向上の倍率.
		public float recUpMagni;			// パーティの回復力向上の倍率.
		public float atkDownMagni;			// 敵の攻撃力を下げる倍率.
		public float defDownMagni;			// 敵の防御力を下げる倍率.
		public float mitigateMagni;			// パーティの被ダメージを軽減する倍率.
		public float recMagni;				// 一度に回復できるHPの倍率.
		public float recTurnMagni;			// ターン毎に回復できるHPの倍率.
		public float timeExtention;			// 延長される時間(S)
		public bool releasePoison;			// 毒の解除.
		public bool releaseSealing;			// 封印の解除.
		public bool releaseParalysis;		// 麻痺の解除.
		public bool releaseInjury;			// 傷の解除.
		public bool releaseDisease;			// 病気の解除.
		public bool defPoison;				// 毒の付与.
		public bool defSealing;				// 封印の付与.
		public bool defParalysis;			// 麻痺の付与.
		public bool defInjury;				// 傷の付与.
		public bool defDisease;				// 病気の付与.
		public float grantPoisonMagni;		// 毒を付与する確率の倍率.
		public float poisonMagni;			// 毒のダメージの倍率.
		public float grantSealingMagni;		// 封印を付与する確率の倍率.
		public float grantParalysisMagni;
		public float grantInjuryMagni;
		public float grantDiseaseMagni;
		public List<PieceColor> targetColors;	// 変化するオブジェクトの色の対象(内部に属性色も含む)
		public PieceColor changeColor;		// 変化する属性色
		public int pieceCountRate;			// 変化する属性色の確率
		public int comboCount;				// 重複コンボ数.
		public float comboMagni;			// 重複コンボ数からさらに加算するダメージの値の倍率.
		public int effectId;				// 発動時のエフェクトID
		public int soundId;					// 発動時のサウンドID

		/// <summary>
		/// Position in targets of each effect's entry, or -1 when the skill lacks that effect; each
		/// is written by its Skill* method just before the entry is appended and is read only by
		/// IndexOfSkillType.
		/// </summary>
		private int indexAtk = -1;
		private int indexStAlAt = -1;
		private int indexStAlRe = -1;
		private int indexStEnAt = -1;
		private int indexStEnDe = -1;
		private int indexRdc = -1;
		private int indexRcv = -1;
		private int indexExt = -1;
		private int indexDbRe = -1;
		private int indexDbDe = -1;
		private int indexDbGr = -1;
		private int indexPie = -1;
		private int indexCmb = -1;

		/// <summary>
		/// Working values shared by the Skill* methods: most set them and then copy them into their
		/// new entry, so a method that sets neither copies whatever the previous effect left, or
		/// each enum's default value if none ran.
		/// </summary>
		private Target target;
		private Range  range;


		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public AllySkillData() {
			// Creates both lists so the object can be filled field by field, as
			// ConvertChangeAllySkillForDebug does, without null lists.
			targetColors = new List<PieceColor> ();
			targets = new List<AllySkillTarget> ();
		}

		/// <summary>
		/// コンストラクタ.
		/// パラメータとして与えられたステータスのスキルを生成する.
		/// </summary>
		/// <param name="rawSkillData">セットアップ対象のスキルデータ</param>
		public AllySkillData( Game_Skill_TableJson rawSkillData ) {
			// The lists must exist before SetUpAllySkillData, since effect parsing appends to
			// both.
			targetColors = new List<PieceColor> ();
			targets = new List<AllySkillTarget> ();

			SetUpAllySkillData (rawSkillData);
		}

		//Judge
		/// <summary>
		/// 引数で与えられたスキルの種類を所持しているかどうか.
		/// </summary>
		/// <returns><c>true</c>, if present was skilled, <c>false</c> otherwise.</returns>
		/// <param name="type">判定を行うスキルの種類.</param>
		public bool ExistSkill(AllySkillType type) {
			// Index -1 marks an effect that was never parsed, and types without a case in
			// IndexOfSkillType also give -1, so this is false for them.
			return IndexOfSkillType (type) >= 0;
		}

		/// <summary>
		/// スキルに敵に与えるダメージの倍率が含まれているかどうか
		/// </summary>
		/// <returns><c>true</c>, if damage magni was set, <c>false</c> otherwise.</returns>
		public bool IsSetDamageMagni() {

			// An ATTACK entry alone does not mean this amount is set: SkillDamageToEnemy fills
			// only one of damageMagni, fixedDamage or perceDamage, chosen by the record's type
			// string, and leaves the other two at 0.
			if (ExistSkill (AllySkillType.ATTACK) == false) {
				return false;
			} else {
				return (damageMagni > 0.0f);
			}
		}

		/// <summary>
		/// スキルに敵に与えるダメージの固定値が含まれているかどうか
		/// </summary>
		/// <returns><c>true</c>, if fixed damage was set, <c>false</c> otherwise.</returns>
		public bool IsSetFixedDamage() {

			// True only for an ATTACK whose type was "fixing".
			if (ExistSkill (AllySkillType.ATTACK) == false) {
				return false;
			} else {
				return (fixedDamage > 0);
			}
		}

		/// <summary>
		/// スキルに敵に受けるダメージの軽減割合が含まれているかどうか.
		/// </summary>
		/// <returns><c>true</c>, if perce damage was set, <c>false</c> otherwise.</returns>
		public bool IsSetPerceDamage() {

			// True only for an ATTACK of type "reduction"; the stored fraction is the record value
			// times 0.01, so 30 gives 0.3.
			if (ExistSkill (AllySkillType.ATTACK) == false) {
				return false;
			} else {
				return (perceDamage > 0.0f);
			}
		}

		/// <summary>
		/// スキルに一度に回復できるHPの倍率が含まれているかどうかを返す.
		/// </summary>
		/// <returns><c>true</c>, if rec magni was set, <c>false</c> otherwise.</returns>
		public bool IsSetRecMagni() {

			// recMagni and recTurnMagni share the one RECOVERY entry; SkillRecovery sets recMagni
			// for type "multiplication" and recTurnMagni for "step", so at most one of these two
			// checks is true.
			if (ExistSkill (AllySkillType.RECOVERY) == false) {
				return false;
			} else {
				return (recMagni > 0.0f);
			}
		}

		/// <summary>
		/// スキルにターン毎に回復できるHPの倍率が含まれているかどうかを返す.
		/// </summary>
		/// <returns><c>true</c>, if rec turn magni was set, <c>false</c> otherwise.</returns>
		public bool IsSetRecTurnMagni() {

			if (ExistSkill (AllySkillType.RECOVERY) == false) {
				return false;
			} else {
				return (recTurnMagni > 0.0f);
			}			
		}

		/// <summary>
		/// 引数で与えられたスキルの種類のスキル内で指定されたスキルの発動対象を返す.
		/// </summary>
		/// <returns>指定されたスキルの発動対象.</returns>
		/// <param name="type">指定するスキルの種類.</param>
		public Target TargetOfSkillType( AllySkillType type ) {
			// Callers should check ExistSkill first: for an absent type the index is -1 and the
			// List indexer throws ArgumentOutOfRangeException.
			return targets [IndexOfSkillType (type)].target;
		}

		/// <summary>
		/// 引数で与えられたスキルの種類のスキル内で指定されたスキルの発動対象の範囲を返す.
		/// </summary>
		/// <returns>指定されたスキルの発動対象の範囲.</returns>
		/// <param name="type">指定するスキルの種類.</param>
		public Range RangeOfSkillType(AllySkillType type) {
			// Same precondition as TargetOfSkillType.
			return targets [IndexOfSkillType (type)].range;
		}

		/// <summary>
		/// 与えられたスキルデータを利用して、
		/// PuzzleSceneのスキルの表示切り替えに必要なデータを生成する.
		/// </summary>
		/// <param name="rawSkillData">Raw skill data.</param>
		private void SetUpAllySkillData( Game_Skill_TableJson rawSkillData ) {
			// The plain fields are copied before effect parsing, because SetSkillEffectData logs
			// skillName when the record has no normal_skill section.
			id = rawSkillData.id.Value;	
			skillName = rawSkillData.name;
			skillDescription = rawSkillData.description;
			pieceCount = rawSkillData.data.piece_count.Value;
			effectId = rawSkillData.data.effect.Value;
			soundId = rawSkillData.data.sound.Value;
			skillGroupId = rawSkillData.group_id.Value;
			SetSkillEffectData (rawSkillData.data);
		}


		/// <summary>
		/// 発動効果のセットアップ
		/// </summary>
		/// <param name="skill">Skill.</param>
		private void SetSkillEffectData(Skill_DataJson skill) {

			
			Skill_Normal_skill_DataJson normalSkill = skill.normal_skill;
			// The turn is read before the null check and is handed to every effect that lasts for
			// turns.
			var turn = skill.turn.Value;

			// Without normal_skill nothing is parsed, targets stays empty and ExistSkill is false
			// for every type.
			if (normalSkill == null) {
				GFTLog.E("skillData Null name:" + skillName, true);
				return;
			}

			// //////////
			// ダメージ //
			// //////////
			if (normalSkill.attack != null) {
				// 敵に与えるダメージ
				SkillDamageToEnemy(normalSkill.attack);
			} // END 敵に与えるダメージ.
			// ////////
			// 継続 //
			// ////////
			// 味方/敵　変化
			if (normalSkill.status != null) {
				if (normalSkill.status.ally != null) {
					if (normalSkill.status.ally.attack != null) {
						// Status changes are applied only when a rate is present and non-zero,
						// unlike the other sections, which only need to be non-null.
						if (normalSkill.status.ally.attack.rate != null && normalSkill.status.ally.attack.rate != 0) {
							SkillChangeStatusForAllyAttack(normalSkill.status.ally.attack, turn);
						}
					}

					if (normalSkill.status.ally.recovery != null) {
						if (normalSkill.status.ally.recovery.rate != null && normalSkill.status.ally.recovery.rate != 0) {
							SkillChangeStatusForAllyRecovery(normalSkill.status.ally.recovery, turn);
						}
					}
				}


				if (normalSkill.status.enemy != null) {
					if (normalSkill.status.enemy.attack != null) {
						if (normalSkill.status.enemy.attack.rate != null && normalSkill.status.enemy.attack.rate != 0) {
							// 敵の攻撃力を下げる (ATK_DOWN)
							SkillChangeStatusForEnemyAttack(normalSkill.status.enemy.attack, turn);
						}
					}
					if (normalSkill.status.enemy.defence != null) {
						if (normalSkill.status.enemy.defence.rate != null && normalSkill.status.enemy.defence.rate != 0) {
							// 敵の防御力を下げる (DEF_DOWN)
							SkillChangeStatusForEnemyDefence(normalSkill.status.enemy.defence, turn);
						}
					}
				}
			}

			// ダメージ軽減
			if (normalSkill.reduction != null) {
				SkillMitigationDamage (normalSkill.reduction, turn);
			}

			// 回復
			if (normalSkill.recovery != null) {
				SkillRecovery (normalSkill.recovery, turn);
			}


			// ////////
			// 減衰 //
			// ////////
			// 時間延長
			if (normalSkill.@extension != null) {
				// The sections run in this fixed order, and it matters here: the EXTENSION entry
				// copies the target and range left by whichever earlier section ran last.
				SkillExtendTime(normalSkill.@extension, turn);
			}
			// デバフ解除
			if (normalSkill.debuff_release != null) {
				// Debuff release gets no turn, so turnCount keeps whatever the other sections set.
				SkillReleaseDebuff (normalSkill.debuff_release);
			}
			// デバフ防御
			if (normalSkill.debuff_defence != null) {
				SkillDefenceDebuff (normalSkill.debuff_defence, turn);
			}
			// デバフ付与
			if (normalSkill.debuff_granting != null) {
				SkillGrantDebuff (normalSkill.debuff_granting, turn);
			}

			// //////////////////
			// 特殊Action(持続にも減衰にも入らないもの) //
			// //////////////////
			// ピースを変化させる
			if (normalSkill.piece_conversion != null) {
				SkillChangePiece (normalSkill.piece_conversion);
			}
			// コンボ
			if (normalSkill.combo != null) {
				SkillCombo (normalSkill.combo, turn);
			}

		}

		// 敵に与えるダメージの設定
		private void SkillDamageToEnemy(Skill_Normal_skill_Attack_DataJson skillData) {
			// 攻撃力、固定値、軽減
			if (skillData.type.Equals("multiplication")) {
				// 倍率
				damageMagni = (float)(skillData.value * 0.01f);
			} else if (skillData.type.Equals("fixing")) {
				// 固定値
				fixedDamage = (int)skillData.value;

			} else if (skillData.type.Equals("reduction")) {
				// 割合
				perceDamage = (float)(skillData.value * 0.01f);
			}
			// Reached for every attack type, even one matching none of the three strings; the
			// ATTACK entry then exists but all three IsSet checks for it return false.
			target = Target.ENEMY;
			// A missing range gives Range.NONE; any other unmatched string keeps the current value
			// of range.
			if (skillData.range == null) {
				range = Range.NONE;
			} else if (skillData.range.Equals("single")) {
				range = Range.SINGLE;
			} else if (skillData.range.Equals("all")) {
				range = Range.ALL;
			}

			// Reading targets.Count before Add yields the position the new entry will take, e.g. 0
			// for the first effect parsed.
			indexAtk = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.ATTACK,
				target = target,
				range = range
			});
		}

		/// <summary>
		/// 味方全体の状態の変化(攻撃).
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		private void SkillChangeStatusForAllyAttack(Skill_Normal_skill_Status_Ally_Attack_DataJson skillData, int turn) {
			// 倍率
			atkUpMagni = (float)(skillData.rate * 0.01f);
			// "self" gives SELF with SINGLE and "all" gives ALLY with ALL; any other string reuses
			// the previous target and range.
			if (skillData.range.Equals("self")) {
				target = Target.SELF;
				range = Range.SINGLE;
			} else if (skillData.range.Equals("all")) {
				target = Target.ALLY;
				range = Range.ALL;
			}

			indexStAlAt = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.STATUS_ALLY_ATTACK,
				target = target,
				range = range
			});
			// Every lasting effect writes the same turn, so after parsing turnCount equals the
			// record's turn if any such section ran, and stays 0 otherwise.
			turnCount = turn;
		}

		/// <summary>
		/// 味方全体の状態の変化(回復).
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		private void SkillChangeStatusForAllyRecovery(Skill_Normal_skill_Status_Ally_Recovery_DataJson skillData, int turn) {
			// 倍率
			recUpMagni = (float)(skillData.rate * 0.01f);

			if (skillData.range.Equals("self")) {
				target = Target.SELF;
				range = Range.SINGLE;
			} else if (skillData.range.Equals("all")) {
				target = Target.ALLY;
				range = Range.ALL;
			}

			indexStAlRe = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.STATUS_ALLY_RECOVERY,
				target = target,
				range = range
			});
			turnCount = turn;
		}

		/// <summary>
		/// 敵全体の状態の変化(攻撃)
		/// </summary>
		/// <param name="skillData">Skill.</param>
		private void SkillChangeStatusForEnemyAttack(Skill_Normal_skill_Status_Enemy_Attack_DataJson skillData, int turn) {
			// 倍率
			atkDownMagni = (float)(skillData.rate * 0.01f);

			// ターゲット
			target = Target.ENEMY;
			// Enemy status changes always target ENEMY; an unmatched range string keeps the
			// previous range.
			if (skillData.range.Equals("single")) {
				range = Range.SINGLE;
			} else if (skillData.range.Equals("all")) {
				range = Range.ALL;
			}

			indexStEnAt = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.STATUS_ENEMY_ATTACK,
				target = target,
				range = range
			});
			turnCount = turn;
		}

		/// <summary>
		/// 敵全体の状態の変化(防御)
		/// </summary>
		/// <param name="skillData">Skill.</param>
		private void SkillChangeStatusForEnemyDefence(Skill_Normal_skill_Status_Enemy_Defence_DataJson skillData, int turn) {
			// 倍率
			defDownMagni = (float)(skillData.rate * 0.01f);

			// ターゲット
			target = Target.ENEMY;
			if (skillData.range.Equals("single")) {
				range = Range.SINGLE;
			} else if (skillData.range.Equals("all")) {
				range = Range.ALL;
			}

			indexStEnDe = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.STATUS_ENEMY_DEFENCE,
				target = target,
				range = range
			});
			turnCount = turn;
		}

		/// <summary>
		/// 被ダメージ軽減のスキル設定
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		/// <param name="turn">Turn.</param>
		private void SkillMitigationDamage(Skill_Normal_skill_Reduction_DataJson skillData, int turn) {
			// 倍率
			mitigateMagni = (float)(skillData.rate * 0.01f);

			// ターゲット
			target = Target.ALLY;
			// Damage reduction always covers the whole party; no range is read from the record.
			range = Range.ALL;

			indexRdc = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.REDUCTION,
				target = target,
				range = range
			});
			turnCount = turn;
		}

		/// <summary>
		/// 味方全体のHP回復スキル設定
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		/// <param name="turn">Turn.</param>
		private void SkillRecovery(Skill_Normal_skill_Recovery_DataJson skillData, int turn) {
			// 一度に回復できるHP・ターン毎に回復できるHP
			if (skillData.type.Equals("multiplication")) {
				// 一度に回復できるHPの倍率
				recMagni = (float)(skillData.rate * 0.01f);

			} else if (skillData.type.Equals("step")) {
				// ターン毎に回復できるHPの倍率
				recTurnMagni = (float)(skillData.rate * 0.01f);

			}
			// ターゲット
			if (skillData.range.Equals("single")) {
				// "single" and "all" both target ALLY with the matching range, while "self" gives
				// SELF with SINGLE; an unmatched string keeps the previous pair.
				target = Target.ALLY;
				range = Range.SINGLE;

			} else if (skillData.range.Equals("all")) {
				target = Target.ALLY;
				range = Range.ALL;

			} else if (skillData.range.Equals("self")) {
				target = Target.SELF;
				range = Range.SINGLE;
			}

			indexRcv = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.RECOVERY,
				target = target,
				range = range
			});
			turnCount = turn;
		}

		/// <summary>
		/// 時間延長スキルの設定
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		/// <param name="turn">Turn.</param>
		private void SkillExtendTime(Skill_Normal_skill_Extension_DataJson skillData, int turn) {
			// 秒の設定
			timeExtention = (float)(skillData.value * 0.001f);
			// The record value is scaled by 0.001 into the seconds stored in timeExtention, e.g.
			// 2500 gives 2.5; target and range are not set here, so the entry copies those left by
			// the section parsed before it.
			indexExt = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.EXTENSION,
				target = target,
				range = range
			});
			turnCount = turn;
		}

		/// <summary>
		/// デバフ解除スキルの設定
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		private void SkillReleaseDebuff(Skill_Normal_skill_Debuff_release_DataJson skillData) {
			// 解除されるデバフ
			releasePoison = (bool)skillData.type.poison;
			releaseSealing = (bool)skillData.type.sealing;
			releaseParalysis = (bool)skillData.type.paralysis;
			releaseInjury = (bool)skillData.type.injury;
			releaseDisease = (bool)skillData.type.disease;

			// ターゲット
			target = Target.ALLY;
			// Both debuff release and debuff defence apply to the whole party regardless of the
			// record.
			range = Range.ALL;

			indexDbRe = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.DEBUFF_RELEASE,
				target = target,
				range = range
			});
		}

		/// <summary>
		/// デバフを受けないスキルの設定
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		/// <param name="turn">Turn.</param>
		private void SkillDefenceDebuff(Skill_Normal_skill_Debuff_defence_DataJson skillData, int turn) {
			// 付与できなくなるデバフの設定
			defPoison = (bool)skillData.type.poison;
			defSealing = (bool)skillData.type.sealing;
			defParalysis = (bool)skillData.type.paralysis;
			defInjury = (bool)skillData.type.injury;
			defDisease = (bool)skillData.type.disease;

			// ターゲット
			target = Target.ALLY;
			range = Range.ALL;

			indexDbDe = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.DEBUFF_DEFENCE,
				target = target,
				range = range
			});
			turnCount = turn;
		}

		/// <summary>
		/// デバフを与えるスキルの設定
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		/// <param name="turn">Turn.</param>
		private void SkillGrantDebuff(Skill_Normal_skill_Debuff_granting_DataJson skillData, int turn) {
			// 付与する確率
			if ((bool)skillData.type.poison) {
				// 毒
				grantPoisonMagni = (float)(skillData.rate * 0.01f);

				// 毒のダメージの倍率
				poisonMagni = (float)(skillData.poison_rate * 0.01f);
			} else {
				grantPoisonMagni = 0f;
				poisonMagni = 0f;
			}

			// The one rate serves every debuff: with rate 40 and only poison and sealing set, both
			// chances become 0.4 and the other three 0, while poisonMagni is taken from its own
			// poison_rate.
			if ((bool)skillData.type.sealing) {
				// 封印
				grantSealingMagni = (float)(skillData.rate * 0.01f);
			} else {
				grantSealingMagni = 0f;
			}

			if ((bool)skillData.type.paralysis) {
				// 麻痺
				grantParalysisMagni = (float)(skillData.rate * 0.01f);
			} else {
				grantParalysisMagni = 0f;
			}
			if ((bool)skillData.type.injury) {
				// 負傷
				grantInjuryMagni = (float)(skillData.rate * 0.01f);
			} else {
				grantInjuryMagni = 0f;
			}
			if ((bool)skillData.type.disease) {
				// 病気
				grantDiseaseMagni = (float)(skillData.rate * 0.01f);
			} else {
				grantDiseaseMagni = 0f;
			}

			// ターゲット
			target = Target.ENEMY;
			// Debuff granting always targets ENEMY; an unmatched range string keeps the previous
			// range.
			if (skillData.range.Equals("single")) {
				range = Range.SINGLE;
			} else if (skillData.range.Equals("all")) {
				range = Range.ALL;
			}
			indexDbGr = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.DEBUFF_GRANTING,
				target = target,
				range = range
			});
			turnCount = turn;
		}

		/// <summary>
		/// ピースを変化させるスキルの設定
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		private void SkillChangePiece(Skill_Normal_skill_Piece_conversion_DataJson skillData) {
			// 確率
			pieceCountRate = (int)skillData.rate;

			// 変化対象のピースの色
			if ((bool)skillData.source.red) {
				// Each enabled source flag appends one color, in this fixed order, to
				// targetColors; pieceCountRate above is kept as a whole number, not scaled by 0.01
				// like the other rates.
				targetColors.Add (PieceColor.FIRE);
			}
			if ((bool)skillData.source.blue) {
				targetColors.Add (PieceColor.WATER);
			}
			if ((bool)skillData.source.green) {
				targetColors.Add (PieceColor.WIND);
			}
			if ((bool)skillData.source.yellow) {
				targetColors.Add (PieceColor.LIGHT);
			}
			if ((bool)skillData.source.purple) {
				targetColors.Add (PieceColor.DARK);
			}
			if ((bool)skillData.source.heal) {
				targetColors.Add (PieceColor.LIFE);
			}
			if ((bool)skillData.source.frozen) {
				targetColors.Add (PieceColor.FREEZE);
			}
			if ((bool)skillData.source.bomb) {
				targetColors.Add (PieceColor.BOMB);
			}
			if ((bool)skillData.source.wall) {
				targetColors.Add (PieceColor.JAMMING);
			}
			if ((bool)skillData.source.miracle) {
				targetColors.Add (PieceColor.MIRACLE);
			}

			// 変化後のピースの色
			changeColor = EnumUtil.ValueOfPieceColor(skillData.destination);

			// ターゲット
			indexPie = targets.Count;
			// This entry always uses SELF and NONE and leaves the shared target and range
			// untouched.
			targets.Add (new AllySkillTarget {
				type = AllySkillType.PIECE_CONVERSION,
				target = Target.SELF,
				range = Range.NONE
			});
		}


		/// <summary>
		/// 同時に発動するスキル数によって増加するダメージの設定.
		/// </summary>
		/// <param name="skillData">Skill data.</param>
		private void SkillCombo(Skill_Normal_skill_Combo_DataJson skillData, int turn) {
			// comboMagni follows the same percent rule, e.g. rate 25 gives 0.25.
			comboCount = (int)skillData.count;
			comboMagni = (float)(skillData.rate * 0.01f);
			indexCmb = targets.Count;
			targets.Add(new AllySkillTarget() {
				type = AllySkillType.COMBO,
				target = Target.SELF,
				range = Range.NONE
			});
			turnCount = turn;
		}

		/// <summary>
		/// 引数で与えられたスキルの種類のindexを返す.
		/// </summary>
		/// <returns>指定されたスキルの種類.</returns>
		/// <param name="type">指定するスキルの種類.</param>
		private int IndexOfSkillType(AllySkillType type) {
			// Starting at -1 makes types without a case read as absent, the same as effects that
			// were never parsed.
			int index = -1;

			switch (type) {
			case AllySkillType.ATTACK:
				index = indexAtk;
				break;
			case AllySkillType.COMBO:
				index = indexCmb;
				break;
			case AllySkillType.DEBUFF_DEFENCE:
				index = indexDbDe;
				break;
			case AllySkillType.DEBUFF_GRANTING:
				index = indexDbGr;
				break;
			case AllySkillType.DEBUFF_RELEASE:
				index = indexDbRe;
				break;
			case AllySkillType.EXTENSION:
				index = indexExt;
				break;
			case AllySkillType.PIECE_CONVERSION:
				index = indexPie;
				break;
			case AllySkillType.RECOVERY:
				index = indexRcv;
				break;
			case AllySkillType.REDUCTION:
				index = indexRdc;
				break;
			case AllySkillType.STATUS_ALLY_ATTACK:
				index = indexStAlAt;
				break;
			case AllySkillType.STATUS_ALLY_RECOVERY:
				index = indexStAlRe;
				break;
			case AllySkillType.STATUS_ENEMY_ATTACK:
				index = indexStEnAt;
				break;
			case AllySkillType.STATUS_ENEMY_DEFENCE:
				index = indexStEnDe;
				break;
			default:
				break;
			}

			return index;
		}

		/// <summary>
		/// デバック用のリストのスキルを生成する.
		/// 
		/// </summary>
		/// <returns>変化したスキルのデータ.</returns>
		/// <param name="pieceCount">発動に必要なピースの数.</param>
		/// <param name="targetColors">変化対象の色.</param>
		/// <param name="changeColor">変化後の色指定.</param>
		/// <param name="pieceCountRate">色変化後のピースの数制限の倍率.</param>
		public static AllySkillData ConvertChangeAllySkillForDebug(int pieceCount, List<PieceColor> targetColors, PieceColor changeColor, int pieceCountRate) {
			// Built with the parameterless constructor, so targets stays empty and ExistSkill is
			// false for every type, PIECE_CONVERSION included; only the piece-related fields are
			// filled, and the caller's targetColors list is stored by reference, so later changes
			// to it show in this skill.
			AllySkillData debugSkillData = new AllySkillData ();

			// 発動条件を変化対象のピース配置数に置換
			debugSkillData.pieceCount = pieceCount;

			// 属性変化
			debugSkillData.targetColors = targetColors; // 変化対象の色
			debugSkillData.changeColor = changeColor; // 変化後の色
			debugSkillData.pieceCountRate = pieceCountRate; // 変化後よりもいくつ増えているとき

			return debugSkillData;

		}
	}
}
