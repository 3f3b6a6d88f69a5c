/*
 * Builds the player's battle party from DataManager's team data. The first five pawns fill the
 * main slots, padded with empty placeholders, and the rest become reserves. The helper, or the
 * leader's clone in the tutorial, is appended as a sixth main slot. allStatusDataList keeps
 * separately built copies in that same layout so ResetAlly can rebuild the team for a continue.
 * After either build, HpUp applies sphere and leader-skill HP multipliers and ReductionCount
 * shortens skill charge counts. aliveCount and nextChangeSubSlot track who can still fight and
 * which reserve comes in next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	[Serializable]
	public class AllyTeamData
	{
		/// <summary>
		/// Indexed by AllySlot: slots 0–4 are the party (empty pawns with maxHp 0 where no member
		/// exists) and slot 5 is the friend when present.
		/// </summary>
		public List<PawnStatusData> mainStatusDataList = new List<PawnStatusData>();
		public List<PawnStatusData> subStatusDataList = new List<PawnStatusData>();
		/// <summary>
		/// Layout is five main entries, then the friend at index 5 if any, then reserves. ResetAlly
		/// relies on this order.
		/// </summary>
		public List<PawnStatusData> allStatusDataList = new List<PawnStatusData>();	// 保管用

		/// <summary>
		/// -1 means no reserves. Otherwise it is the index of the next reserve to bring in, and
		/// reserves are exhausted once it equals subStatusDataList.Count.
		/// </summary>
		int nextChangeSubSlot = -1;
		/// <summary>
		/// Stays NONE unless a friend is added, and then holds the friend's main-list index, which
		/// is 5 after padding.
		/// </summary>
		AllySlot friendSlot = AllySlot.NONE;

		public PawnStatusData leaderStatusData;
		public PawnStatusData friendStatusData;

		/// <summary>
		/// Counts occupied main slots only. Padding pawns are never counted, and
		/// DecreaseAliveAllyCount has no lower bound.
		/// </summary>
		int aliveCount;

		/// <summary>
		/// 生存味方の数を減らす
		/// </summary>
		public void DecreaseAliveAllyCount()
		{
			aliveCount--;
		}

		/// <summary>
		/// 生きている味方人数の上書き
		/// </summary>
		/// <param name="count">人数</param>
		public void ReserAliveCount( int count )
		{
			aliveCount = count;
		}

		/// <summary>
		/// 助っ人スロット取得
		/// </summary>
		public AllySlot FriendSlot {
			get { return friendSlot; }
		}

		/// <summary>
		/// 一時時間スペシャル保存
		/// </summary>
		public float TemporaryTime { get; set; }

		/// <summary>
		/// 一時時間ターン保存
		/// </summary>
		public int TemporaryTimeTurn { get; set; }

		/// <summary>
		/// 生きている味方リストを取得
		/// </summary>
		/// <returns>生きている味方リスト</returns>
		public List<PawnStatusData> GetAliveList()
		{
			// Only main slots are scanned; reserves are never included.
			var aliveList = new List<PawnStatusData>();
			foreach( var info in mainStatusDataList )
			{
				if( info.IsDead() == false )
				{
					aliveList.Add( info );
				}
			}
			return aliveList;
		}

		public void StartUpAlly()
		{
			// Without a team response, a fixed debug party is used instead. In that case
			// leaderStatusData is never set and HpUp and ReductionCount do not run.
			if( DataManager.UserTeamGetAllResponse == null )
			{
				SetDebugData();
				return;
			}
			Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftUserTeamGetAllResultData m_pMainAll = DataManager.UserTeamGetAllResponse.result;
			for(  int i = 0; i < DataManager.DefaultPartyInfo.PawnList.Count; i++ )
			{
				if( i < 5 )
				{
					mainStatusDataList.Add( initAllyPawn( DataManager.DefaultPartyInfo.PawnList[i] ) );
					// A second, independent pawn is built from the same source, so battle changes
					// to the main entry do not reach the stored copy.
					allStatusDataList.Add( initAllyPawn( DataManager.DefaultPartyInfo.PawnList[i] ) );
					if( i == 0 )
					{
						leaderStatusData = mainStatusDataList[i];
						// A leader skill is only attached when the whole skill.leader.skill chain
						// is non-null.
						if( DataManager.DefaultPartyInfo.PawnList[i].pawn.skill != null &&
							DataManager.DefaultPartyInfo.PawnList[i].pawn.skill.leader != null &&
							DataManager.DefaultPartyInfo.PawnList[i].pawn.skill.leader.skill != null )
						{
							mainStatusDataList[i].leaderSkill = new LeaderSkillData( DataManager.DefaultPartyInfo.PawnList[i].pawn.skill.leader );
						}
					}
					aliveCount++;
				}
				else
				{
					subStatusDataList.Add( initAllyPawn( DataManager.DefaultPartyInfo.PawnList[i] ) );
					allStatusDataList.Add( initAllyPawn( DataManager.DefaultPartyInfo.PawnList[i] ) );
					// Set to 0 as soon as any sixth or later pawn exists.
					nextChangeSubSlot = 0;
				}
			}

			// Padding to exactly five puts the friend at index 5. Example: three party pawns get
			// two empties, so the friend lands at slot 5.
			if( mainStatusDataList.Count < 5 )
			{
				int cnt = 5 - mainStatusDataList.Count;
				for( int i = 0; i < cnt; i++ )
				{
					mainStatusDataList.Add( initNotExistPawn() );
					allStatusDataList.Add( initNotExistPawn() );
				}
			}
			if( m_pMainAll.helper != null )
			{
				friendStatusData = initAllyPawn( m_pMainAll.helper );
				if( friendStatusData != null )
				{
					// The helper's leader skill only counts when the helper's user_id is among the
					// friends in UserFindHelperResponse; otherwise the helper fights without it.
					if( DataManager.UserFindHelperResponse.result.friends.Any( c => c.id == m_pMainAll.helper.user_id ) == true &&
						m_pMainAll.helper.pawn.skill != null &&
						m_pMainAll.helper.pawn.skill.leader != null &&
						m_pMainAll.helper.pawn.skill.leader.skill != null )
					{
						friendStatusData.leaderSkill = new LeaderSkillData( m_pMainAll.helper.pawn.skill.leader );
					}
					mainStatusDataList.Add( friendStatusData );
					// Inserted at 5 so it sits before reserves. Example: six party pawns give
					// [p0..p4, p5], which becomes [p0..p4, helper, p5].
					allStatusDataList.Insert( 5, (PawnStatusData)friendStatusData.Clone() );
					friendSlot = (AllySlot)(mainStatusDataList.Count - 1);
					aliveCount++;
				}
			}
			else if( DataManager.IsTutorial )
			{
				// In the tutorial the same friend object goes into both lists, so later changes to
				// it also show in allStatusDataList.
				friendStatusData = (PawnStatusData)leaderStatusData.Clone();
				mainStatusDataList.Add( friendStatusData );
				allStatusDataList.Insert( 5, friendStatusData );
				friendSlot = (AllySlot)(mainStatusDataList.Count - 1);
				aliveCount++;
			}

			// HPアップ計算
			HpUp();

			// 消去スキル減らす計算
			ReductionCount();
		}

		/// <summary>
		/// バトルデータの再設定(コンティニュー用)
		/// </summary>
		public void ResetAlly()
		{
			mainStatusDataList = new List<PawnStatusData>();
			subStatusDataList = new List<PawnStatusData>();
			nextChangeSubSlot = -1;
			aliveCount = 0;
			for( int i = 0; i < allStatusDataList.Count; i++ )
			{
				// InitAllyPawn restores full skill charge and resets factor, and each pawn is
				// rebuilt from the stored values.
				var data = InitAllyPawn( allStatusDataList[i] );
				if( i < 5 )
				{
					mainStatusDataList.Add( data );
					// Placeholder pawns have maxHp 0 and are left out of the alive count.
					if( data.maxHp > 0 )
					{
						aliveCount++;
					}
				}
				else if( i == 5 && friendSlot != AllySlot.NONE )
				{
					mainStatusDataList.Add( data );
					aliveCount++;
				}
				else
				{
					subStatusDataList.Add( data );
					nextChangeSubSlot = 0;
				}
			}
			// HPアップ計算
			HpUp();

			// 消去スキル減らす計算
			ReductionCount();

			// スキルターン封じデータもゲームスタート(MAXボルテージ)状態に
			SetSkillMax();
		}

		/// <summary>
		/// 味方データを交代要員から交代させる
		/// </summary>
		/// <param name="slot">初期位置</param>
		public void ChangeMainStatusData( AllySlot slot )
		{
			// Does nothing once reserves are exhausted or none exist, leaving the slot and
			// aliveCount unchanged.
			if( nextChangeSubSlot < 0 || nextChangeSubSlot >= subStatusDataList.Count )
			{
				return;
			}
			// The reserve object itself is placed in the slot and the cursor advances, so each
			// reserve enters at most once.
			mainStatusDataList[(int)slot] = subStatusDataList[nextChangeSubSlot];
			nextChangeSubSlot++;
			aliveCount++;
		}

		/// <summary>
		/// 生存味方が存在するか確認
		/// </summary>
		/// <returns><c>true</c> 存在する, <c>false</c> 存在しない</returns>
		public bool ExistAliveAlly()
		{
			// True while any counted member remains or any reserve is still waiting.
			return (aliveCount > 0 || (nextChangeSubSlot >= 0 && nextChangeSubSlot < subStatusDataList.Count));
		}

		/// <summary>
		/// 控えメンバーが存在するか確認
		/// </summary>
		/// <returns><c>true</c> 存在する, <c>false</c> 存在しない</returns>
		public bool ExistSubMember()
		{
			return (nextChangeSubSlot >= 0 && nextChangeSubSlot < subStatusDataList.Count);
		}

		PawnStatusData initAllyPawn( UserBox_UserPawn_TableJson team )
		{
			AllySkillData skill;
			int skillTurn = -1;
			// With no normal skill, a default AllySkillData is used and skillMaxTurn stays -1.
			if( team.pawn.skill.normal == null )
			{
				skill = new AllySkillData();
			}
			else
			{
				skill = new AllySkillData( team.pawn.skill.normal.skill );
				skill.skillMaxLevel = team.pawn.data.skill_level.max.Value;
				skill.skillLevel = team.level_skill.Value;
				skillTurn = team.pawn.skill.normal.skill.data.piece_count.Value;

				// Each skill level above 1 takes one off the charge count, down to 0. Example:
				// piece_count 12 at level 4 gives 9; at level 15 it gives 0.
				if( skill.skillLevel  - 1 > 0 )
				{
					var num = skill.skillLevel - 1;
					if( skillTurn - num > 0 )
					{
						skillTurn -= num;
					}
					else
					{
						skillTurn = 0;
					}
				}
			}

			float hpUp = 1;
			float atkUp = 1;
			int hp = team.pawn.data.status.vitality.Value;
			int atk = team.pawn.data.status.attack.Value;
			// In multi battles at bp 2 or 3, the raid event's percent rates are added to the
			// multipliers. Example: vitality 1000 with rate 20 gives hpUp 1.2 and HP 1200. A
			// missing rate adds nothing.
			if( DataManager.BattleType == Constants.BattleNum.MULTI )
			{
				if( DataManager.bp == 2 )
				{
					hpUp += (DataManager.RaidEvent.data.bonus.bp.two.rate.vitality.HasValue == true ? (DataManager.RaidEvent.data.bonus.bp.two.rate.vitality.Value * 0.01f) : 0);
					atkUp += (DataManager.RaidEvent.data.bonus.bp.two.rate.attack.HasValue == true ? (DataManager.RaidEvent.data.bonus.bp.two.rate.attack.Value * 0.01f) : 0);
				}
				if( DataManager.bp == 3 )
				{
					hpUp += (DataManager.RaidEvent.data.bonus.bp.three.rate.vitality.HasValue == true ? (DataManager.RaidEvent.data.bonus.bp.three.rate.vitality.Value * 0.01f) : 0);
					atkUp += (DataManager.RaidEvent.data.bonus.bp.three.rate.attack.HasValue == true ? (DataManager.RaidEvent.data.bonus.bp.three.rate.attack.Value * 0.01f) : 0);
				}
			}

			hp = Mathf.RoundToInt( hp * hpUp );
			atk = Mathf.RoundToInt( atk * atkUp );

			var pawn = new PawnStatusData()
			{
				id = team.pawn_id.Value,
				name = team.pawn.data.name,
				reality = team.pawn.data.rarity.Value,
				imageMainPath = team.pawn.image.main.url,
				imageIconPath = team.pawn.image.icon.url,
				attr = EnumUtil.ValueOfAttribute( team.pawn.data.element ),
				race = EnumUtil.ValueOfRaces( team.pawn.data.race ),
				level = team.pawn.data.status.level.Value,
				maxHp = hp,
				hp = hp,
				atk = atk,
				heal = team.pawn.data.status.recovery.Value,
				factor = 0,
				allySkill = skill,
				skillMaxTurn = skillTurn,
				skillTurn = 0,
				sealedSkillTurn = 0,
			};

			if( DataManager.BattleType == Constants.BattleNum.MULTI )
			{
				// Multi battles start with half the charge, rounded up (max 9 gives 5). Other
				// battles start at 0.
				pawn.skillTurn = Mathf.CeilToInt( pawn.skillMaxTurn * 0.5f );
			}

			// A sphere is only created when its slot id is non-zero; otherwise the array entry is
			// left as it was.
			if( team.sphere1_id.Value != 0 )
			{
				pawn.sphere[0] = new SphereData();
				pawn.sphere[0].SetUpSphereData( team.user_sphere1.sphere );
			}
			if( team.sphere2_id.Value != 0 )
			{
				pawn.sphere[1] = new SphereData();
				pawn.sphere[1].SetUpSphereData( team.user_sphere2.sphere );
			}

			return pawn;
		}

		/// <summary>
		/// Copies a stored pawn for ResetAlly. allySkill and the sphere array are shared by
		/// reference, not copied.
		/// </summary>
		PawnStatusData InitAllyPawn( PawnStatusData statusData )
		{
			var pawn = new PawnStatusData()
			{
				id = statusData.id,
				name = statusData.name,
				reality = statusData.reality,
				imageMainPath = statusData.imageMainPath,
				imageIconPath = statusData.imageIconPath,
				attr = statusData.attr,
				race = statusData.race,
				level = statusData.level,
				maxHp = statusData.maxHp,
				hp = statusData.hp,
				atk = statusData.atk,
				heal = statusData.heal,
				factor = 0,
				allySkill = statusData.allySkill,
				skillMaxTurn = statusData.skillMaxTurn,
				skillTurn = statusData.skillMaxTurn,
				sealedSkillTurn = 0,
				sphere = statusData.sphere,
			};

			return pawn;
		}
															
		#region HPアップ計算関係

		/// <summary>
		/// 味方全体の合計被ダメージを取得
		/// </summary>
		/// <returns>合計被ダメージ</returns>
		public int GetTotalHitDamage()
		{
			// Sums both main and reserve pawns, so reserves' missing HP counts as well.
			var maxHp = GetTotalMaxHp();
			var hp = GetTotalNowHp();

			return maxHp - hp;
		}

		// 味方全ての最大HPを取得
		int GetTotalMaxHp()
		{
			int maxHp = 0;
			foreach( PawnStatusData statusData in mainStatusDataList )
			{
				maxHp += statusData.maxHp;
			}
			foreach( PawnStatusData statusData in subStatusDataList )
			{
				maxHp += statusData.maxHp;
			}
			return maxHp;
		}

		// 味方全ての現HPを取得
		int GetTotalNowHp()
		{
			int hp = 0;
			foreach( PawnStatusData statusData in mainStatusDataList )
			{
				hp += statusData.hp;
			}
			foreach( PawnStatusData statusData in subStatusDataList )
			{
				hp += statusData.hp;
			}
			return hp;
		}

		/// <summary>
		/// リーダースキルHPアップ倍率取得
		/// </summary>
		/// <param name="statusData"></param>
		/// <returns></returns>
		float GetHpUpRateFromLeaderSkill( PawnStatusData statusData )
		{
			// Bonuses add to 1 rather than multiply. Example: leader 0.5 and friend 0.5, both
			// matching, give 2.0.
			float upRate = 1f;

			// リーダーデータ
			LeaderSkillData leaderSkill = leaderStatusData.leaderSkill;

			// フレンドデータ
			LeaderSkillData friendSkill = null;
			if( friendStatusData != null )
			{
				friendSkill = friendStatusData.leaderSkill;
			}

			// 計算
			if( leaderSkill != null && leaderSkill.ExistSkill( LeaderSkillType.STATUS_VITALITY ) )
			{
				// The bonus applies when either the attribute or the race matches.
				if( leaderSkill.ContainAllyAttribute( statusData.attr ) || leaderSkill.ContainRace( statusData.race ) )
				{
					upRate += leaderSkill.vitUpMagni;
				}
			}
			if( friendSkill != null && friendSkill.ExistSkill( LeaderSkillType.STATUS_VITALITY ) )
			{
				if( friendSkill.ContainAllyAttribute( statusData.attr ) || friendSkill.ContainRace( statusData.race ) )
				{
					upRate += friendSkill.vitUpMagni;
				}
			}

			return upRate;
		}

		/// <summary>
		/// スフィアHPアップ倍率取得
		/// </summary>
		/// <param name="statusData"></param>
		/// <returns></returns>
		float GetHpUpRateFromSphere( PawnStatusData statusData )
		{
			float upRate = 1f;

			// Each non-null sphere adds its vitality effect to the base of 1.
			foreach( SphereData sphereData in statusData.sphere )
			{
				if( sphereData == null )
				{
					continue;
				}
				upRate += sphereData.GetStatusUpEfficasy( Status.VITALITY, 0f );
			}

			return upRate;
		}

		/// <summary>
		/// HPアップ計算
		/// </summary>
		void HpUp()
		{
			foreach( PawnStatusData statusData in mainStatusDataList )
			{
				float rate;

				// スフィア
				rate = GetHpUpRateFromSphere( statusData );
				if( rate != 1.0f )
				{
					// Sphere and leader rates are applied one after the other. Example: 1000 × 1.1
					// gives 1100, then × 1.5 gives 1650. Math.Round rounds halves to even by
					// default.
					statusData.maxHp = (int)Math.Round( statusData.maxHp * rate );
				}

				// リーダースキル
				rate = GetHpUpRateFromLeaderSkill( statusData );
				if( rate != 1.0f )
				{
					statusData.maxHp = (int)Math.Round( statusData.maxHp * rate );
				}

				// HP is refilled to the new maximum, so any damage before this call is discarded.
				statusData.hp = statusData.maxHp;
			}
			foreach( PawnStatusData statusData in subStatusDataList )
			{
				float rate;

				// スフィア
				rate = GetHpUpRateFromSphere( statusData );
				if( rate != 1.0f )
				{
					statusData.maxHp = (int)Math.Round( statusData.maxHp * rate );
				}

				// リーダースキル
				rate = GetHpUpRateFromLeaderSkill( statusData );
				if( rate != 1.0f )
				{
					statusData.maxHp = (int)Math.Round( statusData.maxHp * rate );
				}

				statusData.hp = statusData.maxHp;
			}
		}
		#endregion

		#region 消去スキル減らす計算

		/// <summary>
		/// リーダースキル初期消去数
		/// </summary>
		/// <param name="statusData"></param>
		/// <returns></returns>
		int GetReductionCountFromLeaderSkill( PawnStatusData statusData )
		{
			int count = 0;

			// リーダーデータ
			LeaderSkillData leaderSkill = leaderStatusData.leaderSkill;

			// フレンドデータ
			LeaderSkillData friendSkill = null;
			if( friendStatusData != null )
			{
				friendSkill = friendStatusData.leaderSkill;
			}

			// 計算
			if( leaderSkill != null && leaderSkill.ExistSkill( LeaderSkillType.PIECE_DECREASE ) )
			{
				if( leaderSkill.ContainAllyAttribute( statusData.attr ) || leaderSkill.ContainRace( statusData.race ) )
				{
					count += leaderSkill.decreasePiece;
				}
			}
			if( friendSkill != null && friendSkill.ExistSkill( LeaderSkillType.PIECE_DECREASE ) )
			{
				if( friendSkill.ContainAllyAttribute( statusData.attr ) || friendSkill.ContainRace( statusData.race ) )
				{
					count += friendSkill.decreasePiece;
				}
			}

			return count;
		}

		/// <summary>
		/// スフィア初期消去数
		/// </summary>
		/// <param name="statusData"></param>
		/// <returns></returns>
		int GetReductionCountFromSphere( PawnStatusData statusData )
		{
			int count = 0;

			foreach( SphereData sphereData in statusData.sphere )
			{
				if( sphereData == null )
				{
					continue;
				}
				count += sphereData.GetSkillReductionEffect( SkillReductionType.INITIAL );
			}

			return count;
		}

		/// <summary>
		/// 消去スキル減らす計算
		/// </summary>
		void ReductionCount()
		{
			foreach( PawnStatusData statusData in mainStatusDataList )
			{
				int count;

				// The leader and friend counts add together with the pawn's sphere count.
				count = GetReductionCountFromLeaderSkill( statusData ) + statusData.GetSphereReductionSkillCount( SkillReductionType.INITIAL );
				if( count != 0 )
				{
					// The result is clamped at 0. Example: skillMaxTurn 5 with a reduction of 7
					// becomes 0.
					if( statusData.skillMaxTurn - count > 0 )
					{
						statusData.skillMaxTurn -= count;
					}
					else
					{
						statusData.skillMaxTurn = 0;
					}
				}
			}
			foreach( PawnStatusData statusData in subStatusDataList )
			{
				int count;

				count = GetReductionCountFromLeaderSkill( statusData ) + statusData.GetSphereReductionSkillCount( SkillReductionType.INITIAL );
				if( count != 0 )
				{
					if( statusData.skillMaxTurn - count > 0 )
					{
						statusData.skillMaxTurn -= count;
					}
					else
					{
						statusData.skillMaxTurn = 0;
					}
				}
			}
		}

		/// <summary>
		/// スキルターンを最大に設定
		/// </summary>
		void SetSkillMax()
		{
			foreach( PawnStatusData statusData in mainStatusDataList )
			{
				statusData.skillTurn = statusData.skillMaxTurn;
			}
			foreach( PawnStatusData statusData in subStatusDataList )
			{
				statusData.skillTurn = statusData.skillMaxTurn;
			}
		}
		#endregion

		/// <summary>
		/// 最大、現HPが0のデータを取得(いないのデータ)
		/// </summary>
		/// <returns>最大、現HPが0のデータ</returns>
		PawnStatusData initNotExistPawn()
		{
			// Placeholder for an empty slot; its zero maxHp is what ResetAlly uses to tell it
			// apart.
			var pawn = new PawnStatusData()
			{
				maxHp = 0,
				hp = 0,
				attr = Attribute.NONE,
				race = Races.NONE,
			};
			return pawn;
		}

		/// <summary>
		/// 仮パーティーデータ設定
		/// </summary>
		void SetDebugData()
		{
			// Five debug pawns fill the main slots and the sixth becomes the friend; friendSlot
			// stays NONE.
			for( int i = 0; i < 6; i++ )
			{
				var pawn = new PawnStatusData()
				{
					id = i,
					name = "デバッグ君" + i,
					attr = Attribute.FIRE,
					race = Races.SPIRIT,
					level = 30,
					maxHp = 888,
					hp = 99,
					atk = 25,
					heal = 10,
					factor = 0,
				};

				if( i < 5 )
				{
					mainStatusDataList.Add( pawn );
					aliveCount++;
				}
				else if( i == 5 )
				{
					friendStatusData = pawn;
					if( friendStatusData != null )
					{
						mainStatusDataList.Add( friendStatusData );
						aliveCount++;
					}
				}
				else
				{
					subStatusDataList.Add( pawn );
					nextChangeSubSlot = 0;
				}
			}
		}
	}
}
