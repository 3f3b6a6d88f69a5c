/*
 * Holds one battle unit's stats and timed status effects, and computes the multipliers, damage and
 * heal amounts that depend on them. Buffs and debuffs live in two lists that the Add and Release
 * methods rebuild in place. DeleteBuffAndDeBuff counts turns down through ConsumeTurn and only
 * then drops expired entries and spent combo bonuses, so that order decides when an effect ends.
 * Equipped spheres (two slots by default) are scanned by the GetSphere methods, each combining the
 * slots of one category. HP changes go through HitDamage and CureHP, which keep hp within
 * 0..maxHp.
 */
namespace Dorroto.PriveFenClient.PuzzleGame {
	using System;
	using System.Collections.Generic;
	using System.Text;

	using UnityEngine;

	[Serializable]
	public class PawnStatusData : ICloneable {
		/// <summary>魔獣ID</summary>
		public int id;
		/// <summary>魔獣名</summary>
		public string name;
		/// <summary>リアリティ</summary>
		public int reality;
		/// <summary>イメージパス(メイン)</summary>
		public string imageMainPath;
		/// <summary>イメージパス(アイコン)</summary>
		public string imageIconPath;
		/// <summary>属性</summary>
		public Attribute attr;
		/// <summary>種族</summary>
		public Races race;
		/// <summary>サイズ</summary>
		public int size;
		/// <summary>レベル</summary>
		public int level;
		/// <summary>最大HP</summary>
		public int maxHp;
		/// <summary>HP</summary>
		public int hp;
		/// <summary>ATK</summary>
		public int atk;
		/// <summary>DEF</summary>
		public int def;
		/// <summary>HEAL</summary>
		public int heal;
		/// <summary>倍率</summary>
		public float factor;
		/// <summary>ダメージ</summary>
		public int damage;
		/// <summary>回復量</summary>
		public int curePoint;
		/// <summary>毒耐性</summary>
		public float poisonResistant;
		/// <summary>麻痺耐性</summary>
		public float paralysisResistant;
		/// <summary>封印耐性</summary>
		public float sealedResistant;
		/// <summary>傷害状態耐性</summary>
		public float injuryResistant;
		/// <summary>疾病状態耐性</summary>
		public float illnessResistant;
		/// <summary>ATK状態耐性</summary>
		public int atkDownResistant;
		/// <summary>DEF状態耐性</summary>
		public int defDownResistant;
		/// <summary>最大ダメージ</summary>
		public int limitDamage;
		/// <summary>取得ゴールド</summary>
		public int acquisitionGold;
		/// <summary>取得経験値</summary>
		public int acquisitionExperience;
		/// <summary>特別ドロップ</summary>
		public DropBonusData dropBonus;
		/// <summary>リーダースキル</summary>
		public LeaderSkillData leaderSkill;
		/// <summary>リンクスキル</summary>
		public AllySkillData allySkill;
		/// <summary>アクション一覧</summary>
		public ActionListData actionList;
		/// <summary>スキル</summary>
		public EnemySkillData skill;
		/// <summary>入替フラグ</summary>
		public bool isSwap;
		/// <summary>スキルターン(最大)</summary>
		public int skillMaxTurn;
		/// <summary>スキルターン(現在)</summary>
		public int skillTurn;
		/// <summary>封印状態によるスキル使用不可ターン</summary>
		public int sealedSkillTurn;
		/// <summary>使用するスキルフラグ</summary>
		public bool isUsedSkill;
		/// <summary>防御系異常状態ターン配列</summary>
		public int[] defenceAbnormalTurns = new int[6];
		/// <summary>防御系異常状態確率配列</summary>
		public float[] defenceAbnormalRates = new float[6];
		/// <summary>コンボ上昇カウント</summary>
		public int comboRaiseCount;
		/// <summary>コンボ上昇倍率</summary>
		public float comboRaiseAmount;
		/// <summary>コンボ上昇最大持続ターン</summary>
		public int comboRaiseMaxTurn;
		/// <summary>コンボ上昇持続ターン</summary>
		public int comboRaiseTurn;
		/// <summary>球保有情報</summary>
		public SphereData[] sphere = new SphereData[2];
		/// <summary>バフ情報</summary>
		public List<BuffStatusData> buff;
		/// <summary>デバフ情報</summary>
		public List<DeBuffStatusData> debuff;

		public PawnStatusData() { }

		/// <summary>
		/// バフ状態の追加
		/// </summary>
		/// <param name="data"></param>
		public void AddBuff(BuffStatusData data) {
			// A null list is created on first use, so a buff can be added to a unit whose list was
			// never set or was nulled by ResetBuffDeBuff.
			if (buff == null) {
				buff = new List<BuffStatusData>();
			}
			// The list is rebuilt by walking every existing entry once and copying it across
			// unless the new buff replaces it. An entry with the same buffState is dropped; for
			// STATUS_UP it is dropped only when its targetStatus also matches, so through AddBuff
			// there is one STATUS_UP per target status and one entry for each other state.
			// Example: [STATUS_UP/ATTACK, STATUS_UP/DEFENCE, GRADUALLY_HEAL] plus a new
			// STATUS_UP/ATTACK becomes [STATUS_UP/DEFENCE, GRADUALLY_HEAL, new].
			List<BuffStatusData> buffList = new List<BuffStatusData>();
			Queue<BuffStatusData> buffQueue = new Queue<BuffStatusData>(buff);
			if (!buffQueue.Count.Equals(0)) {
				while (buffQueue.Count > 0) {
					BuffStatusData buffData = buffQueue.Dequeue();
					if (data.buffState.Equals(buffData.buffState)) {
						if (data.buffState.Equals(BuffState.STATUS_UP)) {
							if (!data.targetStatus.Equals(buffData.targetStatus)) {
								buffList.Add(buffData);
							}
						}
					} else {
						buffList.Add(buffData);
					}
				}
			}
			// The new entry always goes after the survivors, so a re-applied state moves to the
			// end of the list.
			buffList.Add(data);
			// The same List object is refilled rather than replaced, so other references to it see
			// the new contents.
			buff.Clear();
			buff.AddRange(buffList);
		}

		/// <summary>
		/// デバフ状態の追加
		/// </summary>
		/// <param name="data"></param>
		public void AddDeBuff(DeBuffStatusData data) {
			if (debuff == null) {
				debuff = new List<DeBuffStatusData>();
			}
			// Same replacement rule as AddBuff, with STATUS_DOWN as the state that may exist once
			// per target status.
			List<DeBuffStatusData> debuffList = new List<DeBuffStatusData>();
			Queue<DeBuffStatusData> debuffQueue = new Queue<DeBuffStatusData>(debuff);
			if (!debuffQueue.Count.Equals(0)) {
				while (debuffQueue.Count > 0) {
					DeBuffStatusData debuffData = debuffQueue.Dequeue();
					if (data.debuffState.Equals(debuffData.debuffState)) {
						if (data.debuffState.Equals(DeBuffState.STATUS_DOWN)) {
							if (!data.targetStatus.Equals(debuffData.targetStatus)) {
								debuffList.Add(debuffData);
							}
						}
					} else {
						debuffList.Add(debuffData);
					}
				}
			}
			debuffList.Add(data);
			// Applying a seal restarts the skill-lock counter at the debuff's maxTurn even if a
			// seal was already active; ConsumeTurn then counts it down together with the seal
			// entry.
			if (data.debuffState.Equals(DeBuffState.SEALED)) {
				// 封印状態用のスキル封印を値をセット
				sealedSkillTurn = data.maxTurn;
			}
			debuff.Clear();
			debuff.AddRange(debuffList);
		}

		/// <summary>
		/// 防御系異常状態の追加
		/// </summary>
		/// <param name="state"></param>
		/// <param name="turn"></param>
		/// <param name="rate"></param>
		public void AddDefenceDeBuff(DeBuffState state, int turn, float rate = 1f) {
			// The enum's integer value is the array index, so with the default six-slot arrays
			// only states valued 0..5 fit and a larger value throws IndexOutOfRangeException. A
			// new call overwrites the slot instead of stacking.
			defenceAbnormalTurns[(int)state] = turn;
			defenceAbnormalRates[(int)state] = rate;
		}

		/// <summary>
		/// コンボ倍率の追加
		/// </summary>
		/// <param name="raiseCount"></param>
		/// <param name="raiseAmount"></param>
		/// <param name="turn"></param>
		public void AddComboDamageUp(int raiseCount, float raiseAmount, int turn) {
			// Any running combo bonus is replaced, not stacked; max and current turn both start at
			// turn, so the countdown in ConsumeTurn begins full.
			comboRaiseCount = raiseCount;  
			comboRaiseAmount = raiseAmount;
			comboRaiseMaxTurn = turn;
			comboRaiseTurn = turn;
		}

		/// <summary>
		/// ターン経過による削除
		/// </summary>
		/// <param name="isBuff"></param>
		/// <param name="isDebuff"></param>
		public void DeleteBuffAndDeBuff(bool isBuff = true, bool isDebuff = true) {
			// ターンを消費する
			ConsumeTurn(isBuff, isDebuff);

			// バフ
			DeleteBuff();

			// デバフ
			DeleteDeBuff();

			// コンボアップ
			DeleteComboRaise();
		}

		/// <summary>
		/// バフ状態の削除
		/// </summary>
		private void DeleteBuff() {
			if (buff == null) {
				return;
			}

			// An entry is kept while its turn is positive or when maxTurn is 0, which marks a buff
			// that does not expire by turn count. Example: turn 0 with maxTurn 3 is removed; turn
			// 0 with maxTurn 0 stays.
			List<BuffStatusData> buffList = new List<BuffStatusData>();
			Queue<BuffStatusData> buffQueue = new Queue<BuffStatusData>(buff);
			while (buffQueue.Count > 0) {
				BuffStatusData buffData = buffQueue.Dequeue();
				if (buffData.turn > 0 || buffData.maxTurn == 0) {
					buffList.Add(buffData);
				}
			}
			buff.Clear();
			buff.AddRange(buffList);
		}

		/// <summary>
		/// バフの解除
		/// </summary>
		/// <param name="state"></param>
		public void ReleaseBuff(BuffState state, Status status) {
			// Only entries matching both the state and the target status are removed; an entry
			// with the same state but another target stays.
			if (buff == null) {
				return;
			}

			List<BuffStatusData> buffList = new List<BuffStatusData>();
			Queue<BuffStatusData> buffQueue = new Queue<BuffStatusData>(buff);
			while (buffQueue.Count > 0) {
				BuffStatusData buffData = buffQueue.Dequeue();
				if (!buffData.buffState.Equals(state)) {
					buffList.Add(buffData);
				} else {
					if (!buffData.targetStatus.Equals(status)) {
						buffList.Add(buffData);
					}
				}
			}
			buff.Clear();
			if (buffList != null && buffList.Count != 0) {
				buff.AddRange(buffList);
			}
		}

		/// <summary>
		/// バフの解除
		/// </summary>
		/// <param name="buff"></param>
		public void ReleaseBuff(BuffStatusData buff) {
			// Matching is by the given entry's state and target, so every entry equal in both is
			// removed, not only this instance.
			ReleaseBuff(buff.buffState, buff.targetStatus);
		}

		/// <summary>
		/// デバフ状態の削除
		/// </summary>
		/// <returns></returns>
		private void DeleteDeBuff() {
			if (debuff == null) {
				return;
			}

			List<DeBuffStatusData> debuffList = new List<DeBuffStatusData>();
			Queue<DeBuffStatusData> debuffQueue = new Queue<DeBuffStatusData>(debuff);
			while (debuffQueue.Count > 0) {
				DeBuffStatusData debuffData = debuffQueue.Dequeue();
				// Same expiry rule as DeleteBuff; sealedSkillTurn is not touched here because
				// ConsumeTurn already counted it down.
				if (debuffData.turn > 0 || debuffData.maxTurn == 0) {
					debuffList.Add(debuffData);
				}
			}
			debuff.Clear();
			debuff.AddRange(debuffList);
		}

		/// <summary>
		/// デバフの解除
		/// </summary>
		/// <param name="state"></param>
		public void ReleaseDeBuff(DeBuffState state, Status status) {
			if (debuff == null) {
				return;
			}

			List<DeBuffStatusData> debuffList = new List<DeBuffStatusData>();
			Queue<DeBuffStatusData> debuffQueue = new Queue<DeBuffStatusData>(debuff);
			while (debuffQueue.Count > 0) {
				DeBuffStatusData debuffData = debuffQueue.Dequeue();
				// Same matching as ReleaseBuff: state and target status must both match for an
				// entry to be removed.
				if (!debuffData.debuffState.Equals(state)) {
					debuffList.Add(debuffData);
				} else {
					if (!debuffData.targetStatus.Equals(status)) {
						debuffList.Add(debuffData);
					}
				}
			}
			debuff.Clear();
			debuff.AddRange(debuffList);
			// Releasing SEALED also unlocks skills at once by zeroing the skill-lock counter.
			if (state == DeBuffState.SEALED) {
				sealedSkillTurn = 0;
			}
		}

		/// <summary>
		/// デバフの解除
		/// </summary>
		/// <param name="stateList"></param>
		public void ReleaseDeBuff(List<DeBuffState> stateList) {
			// Status.NONE is passed as the target, so only debuffs of these states whose
			// targetStatus is NONE are removed.
			foreach (var state in stateList) {
				ReleaseDeBuff(state, Status.NONE);
			}
		}

		/// <summary>
		/// デバフの解除
		/// </summary>
		/// <param name="debuff"></param>
		public void ReleaseDeBuff(DeBuffStatusData debuff) {
			ReleaseDeBuff(debuff.debuffState, debuff.targetStatus);
		}

		/// <summary>
		/// コンボ倍率の削除
		/// </summary>
		private void DeleteComboRaise() {
			// Runs after the countdown, so once comboRaiseTurn has reached 0 the remaining bonus
			// fields are cleared and IsComboMagni then reports false. A bonus added with turn 0 is
			// cleared on the next pass.
			if (comboRaiseTurn == 0) {
				comboRaiseCount = 0;
				comboRaiseMaxTurn = 0;
				comboRaiseAmount = 0f;
			}
		}

		/// <summary>
		/// ターン数の消費
		/// </summary>
		/// <param name="isBuff"></param>
		/// <param name="isDebuff"></param>
		private void ConsumeTurn(bool isBuff, bool isDebuff) {
			if (isBuff) {
				if (buff != null) {
					foreach (var buffData in buff) {
						// An entry added since the last pass is marked isNew; its first pass only
						// clears the flag, so a buff keeps its full count through the turn it was
						// applied. Example: added with turn 2, pass 1 keeps 2, pass 2 gives 1,
						// pass 3 gives 0 and DeleteBuff then removes it.
						if (buffData.isNew) {
							buffData.isNew = false;
						} else {
							--buffData.turn;
						}
					}
				}

				// A comboRaiseMaxTurn of 0 means no combo bonus is running; the count stops at 0
				// so DeleteComboRaise can detect the end.
				if (comboRaiseMaxTurn != 0) {
					if (comboRaiseTurn > 0) {
						--comboRaiseTurn;
					}
				}

				// Defence states count down on the buff side of the pass. A slot's rate is zeroed
				// only on the pass after its turn reaches 0. Example: turn 1 with rate 0.5 becomes
				// turn 0 with rate still 0.5, and the next pass clears the rate.
				for (int i = 0; i < defenceAbnormalTurns.Length; i++) {
					var defenceAbnormalTurn = defenceAbnormalTurns[i];
					if (defenceAbnormalTurn <= 0) {
						defenceAbnormalRates[i] = 0f;
					} else {
						--defenceAbnormalTurns[i];
					}
				}
			}

			if (isDebuff) {
				if (debuff != null) {
					foreach (var debuffData in debuff) {
						// Same first-pass rule as buffs: a new debuff only loses its isNew flag on
						// its first pass.
						if (debuffData.isNew) {
							debuffData.isNew = false;
						} else {
							--debuffData.turn;
							// The skill lock is decremented only when the seal entry itself is, so
							// it follows the seal's countdown including the skipped first pass.
							if (debuffData.debuffState.Equals(DeBuffState.SEALED)) {
								--sealedSkillTurn;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// バフデバフを初期化
		/// </summary>
		public void ResetBuffDeBuff() {
			// Nulling the lists drops every status at once; the Add methods recreate them.
			// comboRaiseTurn is zeroed first so the check in DeleteComboRaise passes and the rest
			// of the combo bonus is cleared.
			buff = null;
			debuff = null;
			sealedSkillTurn = 0;
			comboRaiseTurn = 0;
			DeleteComboRaise();
		}

		/// <summary>
		/// ダメージ
		/// </summary>
		/// <param name="damage"></param>
		public void HitDamage(int damage) {
			// HP never drops below 0. Example: hp 30 with damage 50 gives 0; with damage 20 it
			// gives 10.
			if (hp - damage <= 0) {
				hp = 0;
			} else {
				hp -= damage;
			}
		}

		/// <summary>
		/// 毒ダメージ
		/// </summary>
		public void HitPoisonDamage() {
			// 毒デバフ
			var damage = Mathf.RoundToInt(maxHp * GetDeBuffEffect(DeBuffState.POISON));
			// ダメージ上限
			if (limitDamage > 0 && limitDamage < damage) damage = limitDamage;
			// ダメージ
			HitDamage(damage);
		}

		/// <summary>
		/// 毒ダメージ
		/// </summary>
		/// <returns></returns>
		public int GetPoisonDamage() {
			// 毒デバフ
			var damage = 0;
			// Without a POISON entry the damage is 0. Otherwise it is maxHp times the first POISON
			// entry's efficacySize, rounded, then capped by limitDamage when that is positive.
			// Example: maxHp 1000 and efficacy 0.1 give 100; with limitDamage 50 the result is 50.
			// HitPoisonDamage computes the same value and applies it.
			if (IsExistDebuffState(DeBuffState.POISON)) {
				damage = Mathf.RoundToInt(maxHp * GetDeBuffEffect(DeBuffState.POISON));
			}
			// ダメージ上限
			if (limitDamage > 0 && limitDamage < damage) damage = limitDamage;
			return damage;
		}

		/// <summary>
		/// 回復
		/// </summary>
		/// <param name="curePoint"></param>
		public void CureHP(int curePoint) {
			// HP is capped at maxHp. Example: hp 90, maxHp 100 and cure 30 give 100.
			if (hp + curePoint >= maxHp) {
				hp = maxHp;
			} else {
				hp += curePoint;
			}
		}

		/// <summary>
		/// 機能によるHP回復量
		/// </summary>
		public void CureGraduallyHeal() {
			// Two parts are rounded separately and added: heal times the first GRADUALLY_HEAL
			// buff's efficacy, and heal times the summed TURN_COURCE sphere effect. Example: heal
			// 200, buff 0.5 and sphere 0.1 give 100 + 20 = 120, applied through CureHP.
			var graduallHealPoint = 0;
			// バフによるHP回復
			if (IsExistBuffState(BuffState.GRADUALLY_HEAL)) {
				graduallHealPoint = Mathf.RoundToInt(heal * GetBuffEffect(BuffState.GRADUALLY_HEAL));
			}
			// ○ターン目にＴＰ獲得による回復量
			graduallHealPoint += Mathf.RoundToInt(heal * GetSphereHealEffect(RecoveryType.TURN_COURCE));
			CureHP(graduallHealPoint);
		}

		/// <summary>
		/// 機能によるHP回復量(HP回復なし)
		/// </summary>
		public int GetGraduallyHeal() {
			// Same sum as CureGraduallyHeal, returned without changing hp.
			var graduallHealPoint = 0;
			// バフによるHP回復
			if (IsExistBuffState(BuffState.GRADUALLY_HEAL)) {
				graduallHealPoint += Mathf.RoundToInt(heal * GetBuffEffect(BuffState.GRADUALLY_HEAL));
			}
			// ○ターン目にＴＰ獲得による回復量
			graduallHealPoint += Mathf.RoundToInt(heal * GetSphereHealEffect(RecoveryType.TURN_COURCE));
			return graduallHealPoint;
		}

		/// <summary>
		/// ○ターン目にＴＰ獲得による回復量
		/// </summary>
		public void CureSphereHealTurn() {
			// Only stores the amount in curePoint; hp stays unchanged here.
			var healEffect = GetSphereHealEffect(RecoveryType.TURN_COURCE);
			var healPoint = Mathf.RoundToInt(heal * healEffect);
			curePoint = healPoint;
		}

		/// <summary>
		/// 消したらＴＰ獲得による回復量
		/// </summary>
		/// <param name="pieceCount"></param>
		public void CureSphereHealVanish(int pieceCount) {
			var healEffect = GetSphereHealEffect(RecoveryType.VANISH_PIECE);
			// Each vanished piece is worth half of heal, scaled by the VANISH_PIECE sphere effect
			// and rounded up. Example: 5 pieces, heal 100 and effect 0.25 give 5 × 50 × 0.25 =
			// 62.5, stored as 63.
			var healPoint = Mathf.CeilToInt(pieceCount * ((float)heal / 2f) * healEffect);
			curePoint = healPoint;
		}

		/// <summary>
		/// 倍率を加算
		/// </summary>
		/// <param name="factor"></param>
		public void AddFacter(float factor) {
			// 死んでいるのは対象にしない
			if (hp <= 0) {
				return;
			}

			// 麻痺は対象にしない
			if (IsExistDebuffState(DeBuffState.PARALYSIS)) {
				return;
			}

			// 倍率チェック
			if (this.factor <= 0f) {
				// A factor of 0 or less, as left by ResetFactor, is taken as a base of 1, so the
				// bonus parts of successive factors add up. Example: after a reset, AddFacter(1.5)
				// gives 1.5 and a following AddFacter(2.0) gives 2.5, not 3.0.
				this.factor = 1f;
			}

			// 倍率を加算
			this.factor += (factor - 1f);
		}

		/// <summary>
		/// 魔法石を増やす
		/// </summary>
		/// <param name="count"></param>
		public void AddSkillCount(int count) {
			// 死んでいたら何もしない
			if (IsDead()) {
				return;
			}

			// 封印状態の場合
			if (IsExistDebuffState(DeBuffState.SEALED)) {
				return;
			}

			// スキルターンに加算
			if (skillTurn + count > skillMaxTurn) {
				// The skill counter is capped at skillMaxTurn; dead or sealed units gain nothing
				// above. Example: skillTurn 4, max 5 and count 3 give 5.
				skillTurn = skillMaxTurn;
			} else {
				skillTurn += count;
			}
		}

		/// <summary>
		/// 倍率をリセット
		/// </summary>
		public void ResetFactor() {
			// 0 rather than 1 marks a reset factor; AddFacter treats it as 1 on the next addition.
			factor = 0f;
		}

		/// <summary>
		/// コンボ倍率が起動しているかの判定
		/// </summary>
		/// <returns></returns>
		public bool IsComboMagni() {
			// リーダースキルがコンボ上昇倍率にスキルがあるのでそっちでチェック
			return comboRaiseAmount > 0f;
		}

		/// <summary>
		/// コンボ倍率取得
		/// </summary>
		/// <param name="comboCount"></param>
		/// <returns></returns>
		public float GetComboMagni(int comboCount) {
			// リーダースキルが０　でなく かつ コンボ数がリーダースキルの発動数を下回っていなければ取得
			if (leaderSkill.comboMagni != 0 && comboCount >= leaderSkill.comboCount) return leaderSkill.comboMagni;
			// Reached when leaderSkill.comboMagni is 0 or comboCount is below
			// leaderSkill.comboCount. Example: comboMagni 2 with comboCount 5 gives 2 at five or
			// more combos and 0 at four.
			return 0f;
		}

		/// <summary>
		/// 球の効果取得
		/// </summary>
		/// <param name="status">影響を及ぼすステータス</param>
		/// <param name="rate">影響の大きさ</param>
		/// <returns>増加した時はスキル効果の成功率　もしくは　効果値　に掛け合わせて、減少した場合は足し合わす</returns>
		public float GetSphereEffect(Status status, float rate) {
			// Starts at 1.0 and adds each STATUS_UP sphere's efficacy, so sphere bonuses add
			// rather than multiply. Example: spheres giving 0.1 and 0.2 yield 1.3. Null slots are
			// skipped.
			var resultRate = 1.0f;
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.STATUS_UP)) continue;
				resultRate += sphere[k].GetStatusUpEfficasy(status, rate);
			}
			return resultRate;
		}

		/// <summary>
		/// 球による異常状態の耐性取得
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public float GetSphereResistAbormalRate(DeBuffState state) {
			var result = 0f;
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.RESIST_ABNORMAL)) continue;
				// The DeBuffState value is shifted down by one to get the matching StateAbnomal,
				// so the two enums have to keep that offset.
				var type = (StateAbnomal)(state - 1);
				result += sphere[k].GetResistDebuffRate(type);
			}
			return result;
		}

		/// <summary>
		/// 祝福などで付与できるデバフ一覧取得
		/// </summary>
		/// <returns></returns>
		public List<DeBuffStatusData> GetSphereGrantingAbnormalList() {
			// Always returns a new list, empty when no GRANT_ABNORMAL sphere is equipped.
			var debuffDataList = new List<DeBuffStatusData>();
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.GRANT_ABNORMAL)) continue;
				debuffDataList.AddRange(sphere[k].GetGrantingDebuffList());
			}
			return debuffDataList;
		}

		/// <summary>
		/// HP回復球による効果取得
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public float GetSphereHealEffect(RecoveryType type) {
			// Summed from 0, so without an HP_RECOVERY sphere the effect, and any heal derived
			// from it, is 0.
			var effect = 0f;
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.HP_RECOVERY)) continue;
				effect += sphere[k].GetRecoveryEfficasy(type);
			}
			return effect;
		}

		/// <summary>
		/// ダメージ上昇球（属性有利）による効果取得
		/// </summary>
		/// <param name="enemyAttr">認定属性に応じて効果有効</param>
		/// <returns></returns>
		public float GetSphereAttrEffect(Attribute enemyAttr) {
			// Starts at 1.0; each DAMAGE_UP sphere adds its attribute bonus only when
			// AtkCalc.IsAttrWeak holds for this unit's attr against enemyAttr. That check does not
			// depend on the slot, so either every DAMAGE_UP sphere counts or none does.
			var effect = 1.0f;
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.DAMAGE_UP)) continue;
				if (!AtkCalc.IsAttrWeak(attr, enemyAttr)) continue;
				effect += sphere[k].GetDamageUpEffect(DamageUpType.ATTRIBULE, 0);
			}
			return effect;
		}

		/// <summary>
		/// ダメージ上昇球（種族有利）による効果取得
		/// </summary>
		/// <param name="enemyRace">認定種族に応じて効果有効</param>
		/// <returns></returns>
		public float GetSphereRaceEffect(Races enemyRace) {
			// Same as GetSphereAttrEffect, using the race check and the RACE bonus.
			var effect = 1.0f;
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.DAMAGE_UP)) continue;
				if (!AtkCalc.IsRaceWeak(race, enemyRace)) continue;
				effect += sphere[k].GetDamageUpEffect(DamageUpType.RACE, 0);
			}
			return effect;
		}

		/// <summary>
		/// ダメージ上昇球（コンボ）による効果取得
		/// </summary>
		/// <returns></returns>
		public float GetShphereComboEffect(int comboCount) {
			// Unlike the attribute and race versions this starts at 0, so only the added combo
			// bonus for comboCount is returned.
			var effect = 0.0f;
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.DAMAGE_UP)) continue;
				effect += sphere[k].GetDamageUpEffect(DamageUpType.COMBO, comboCount);
			}
			return effect;
		}

		/// <summary>
		/// ダメージ軽減球(％)による効果取得
		/// </summary>
		/// <returns></returns>
		public float GetSphereReductionRateEffect(Attribute attr) {
			// Summed from 0 over DAMAGE_REDUCTION spheres for the incoming attribute.
			var effect = 0f;
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.DAMAGE_REDUCTION)) continue;
				effect += sphere[k].GetDamageReductionRateEffect(attr);
			}
			return effect;
		}

		/// <summary>
		/// ダメージ軽減球(固定値)による効果取得
		/// </summary>
		/// <returns></returns>
		public int GetSphereReductionFixEffect(Attribute attr) {
			var effect = 0;
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.DAMAGE_REDUCTION)) continue;
				effect = sphere[k].GetDamageReductionFixEffect(attr);
			}
			return effect;
		}

		/// <summary>
		/// スキル球によるスキル使用カウント効果を取得
		/// </summary>
		/// <returns></returns>
		public int GetSphereReductionSkillCount(SkillReductionType type) {
			// Summed from 0 over SKILL_REDUCTION spheres for the given type.
			var effect = 0;
			for (var k = 0; k < sphere.Length; k++) {
				if (sphere[k] == null) continue;
				if (!sphere[k].IsExsistSphere(SphereCategory.SKILL_REDUCTION)) continue;
				effect += sphere[k].GetSkillReductionEffect(type);
			}
			return effect;
		}

		/// <summary>
		/// リーダースキルによるATKアップ
		/// </summary>
		/// <returns></returns>
		public float GetLeaderSkillAtkEffect() {
			// 0 when no leader skill is set; the heal getter below follows the same rule.
			if (leaderSkill == null) {
				return 0;
			}
			return leaderSkill.atkUpMagni;
		}

		/// <summary>
		/// リーダースキルによる回復量アップ
		/// </summary>
		/// <returns></returns>
		public float GetLeaderSkillHealEffect() {
			if (leaderSkill == null) {
				return 0;
			}
			return leaderSkill.recUpMagni;
		}

		/// <summary>
		/// バフ効果を取得する
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		public float GetUpSkillEffect(Status status) {
			// Multiplies the efficacySize of every STATUS_UP entry aimed at status; entries of 0
			// are skipped so they cannot zero the product, and no match gives 1.0. Through AddBuff
			// there is one STATUS_UP per target, so the result is that entry's value.
			var result = 1.0f;
			if (buff == null) {
				return result;
			}
			foreach (var value in buff) {
				switch (value.buffState) {
					case BuffState.STATUS_UP:
						if (value.targetStatus.Equals(status)) {
							if (value.efficacySize != 0) {
								result *= value.efficacySize;
							}
						}
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// デバフ効果を取得する
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		public float GetDownSkillEffect(Status status) {
			// Same as GetUpSkillEffect, over STATUS_DOWN debuffs.
			var result = 1.0f;
			if (debuff == null) {
				return result;
			}
			foreach (var value in debuff) {
				switch (value.debuffState) {
					case DeBuffState.STATUS_DOWN:
						if (value.targetStatus.Equals(status)) {
							if (value.efficacySize != 0) {
								result *= value.efficacySize;
							}
						}
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// デバフ状態にあるかの判定
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		public bool IsDebuf(Status status) {
			if (debuff == null) {
				return false;
			}
			// ILLNESS counts against HEAL and DEFENCE, INJURY against ATTACK; other states are
			// ignored here.
			foreach (var value in debuff) {
				switch (value.debuffState) {
					case DeBuffState.ILLNESS:
						if (status.Equals(Status.HEAL) || status.Equals(Status.DEFENCE)) {
							return true;
						}
						break;
					case DeBuffState.INJURY:
						if (status.Equals(Status.ATTACK)) {
							return true;
						}
						break;
				}
			}
			return false;
		}

		/// <summary>
		/// バフ状態の存在チェック
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public bool IsExistBuffState(BuffState state) {
			if (buff == null || buff.Count == 0) {
				return false;
			}

			foreach (var buffStatus in buff) {
				if (buffStatus.buffState == state) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// バフ状態のデータ取得
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public float GetBuffEffect(BuffState state) {
			if (buff == null || buff.Count == 0) {
				return 0;
			}

			// Returns the first matching entry's efficacySize, or 0 when there is none; for a
			// state that can appear more than once, such as STATUS_UP, later entries are not seen.
			foreach (var buffStatus in buff) {
				if (buffStatus.buffState == state) {
					return buffStatus.efficacySize;
				}
			}
			return 0;
		}

		/// <summary>
		/// デバフ状態の存在チェック
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public bool IsExistDebuffState(DeBuffState state) {
			if (debuff == null || debuff.Count == 0) {
				return false;
			}

			foreach (var debuffStatus in debuff) {
				if (debuffStatus.debuffState == state) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// デバフ状態のデータ取得
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public float GetDeBuffEffect(DeBuffState state) {
			if (debuff == null || debuff.Count == 0) {
				return 0;
			}

			// Same first-match lookup as GetBuffEffect, over debuffs.
			foreach (var debuffStatus in debuff) {
				if (debuffStatus.debuffState == state) {
					return debuffStatus.efficacySize;
				}
			}
			return 0;
		}

		/// <summary>
		/// 死亡判定
		/// </summary>
		/// <returns></returns>
		public bool IsDead() {
			// Any hp of 0 or below counts as dead; HitDamage keeps it at 0.
			return hp <= 0;
		}

		/// <summary>
		/// 文字列に出力
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat(" atk:{0} def:{1} heal{2}", atk, def, heal);
			sb.AppendFormat(" attr:{0} race:{1}", attr, race);
			sb.AppendFormat(" factor:{0}", factor);
			return sb.ToString();
		}

		/// <summary>
		/// インスタンスの値をコピーして新規インスタンスで返す
		/// </summary>
		public object Clone() {
			// Value fields are copied, while referenced data such as leaderSkill, skill and
			// dropBonus is shared with the original. The arrays and lists are new, but their
			// elements are the same objects, so changing a sphere or a buff entry's turn through
			// the clone changes the original's too.
			return new PawnStatusData() {
				id = this.id,
				name = this.name,
				reality = this.reality,
				imageMainPath = this.imageMainPath,
				imageIconPath = this.imageIconPath,
				attr = this.attr,
				race = this.race,
				size = this.size,
				level = this.level,
				hp = this.hp,
				maxHp = this.maxHp,
				atk = this.atk,
				def = this.def,
				heal = this.heal,
				factor = this.factor,
				damage = this.damage,
				curePoint = this.curePoint,
				poisonResistant = this.poisonResistant,
				paralysisResistant = this.paralysisResistant,
				sealedResistant = this.sealedResistant,
				injuryResistant = this.injuryResistant,
				illnessResistant = this.illnessResistant,
				atkDownResistant = this.atkDownResistant,
				defDownResistant = this.defDownResistant,
				limitDamage = this.limitDamage,
				acquisitionGold = this.acquisitionGold,
				acquisitionExperience = this.acquisitionExperience,
				dropBonus = this.dropBonus,
				leaderSkill = this.leaderSkill,
				allySkill = this.allySkill,
				actionList = this.actionList,
				skill = this.skill,
				isSwap = this.isSwap,
				skillMaxTurn = this.skillMaxTurn,
				skillTurn = this.skillTurn,
				sealedSkillTurn = this.sealedSkillTurn,
				isUsedSkill = this.isUsedSkill,
				defenceAbnormalTurns = this.defenceAbnormalTurns == null ? null : (int[])this.defenceAbnormalTurns.Clone(),
				defenceAbnormalRates = this.defenceAbnormalRates == null ? null : (float[])this.defenceAbnormalRates.Clone(),
				sphere = this.sphere == null ? null : (SphereData[])this.sphere.Clone(),
				buff = this.buff == null ? null : new List<BuffStatusData>(this.buff),
				debuff = this.debuff == null ? null : new List<DeBuffStatusData>(this.debuff),
			};
		}
	}
}
