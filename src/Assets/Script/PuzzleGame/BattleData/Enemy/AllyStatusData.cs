/*
 * Holds one ally's battle stats together with its active buffs and debuffs. AddBuff and AddDeBuff
 * rebuild their list so that a new effect replaces older ones of the same kind.
 * DeleteBuffAndDeBuff is the per-turn step: it counts turns down and then drops whatever has run
 * out. sealedSkillTurn shadows the turn count of a SEALED debuff so skill lockout can be read
 * without scanning the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	[Serializable]
	public class AllyStatusData
	{
		public int id;
		public Attribute attr = Attribute.NONE;
		public Races race = Races.NONE;
		public int maxHp;
		public int hp;
		public int atk;
		public int heal;
		public float factor = 0;
		public int skillId = 0;
		public int skillMaxTurn;
		public int skillTurn;
		/// <summary>
		/// Overwritten from a SEALED debuff's maxTurn in AddDeBuff and decremented alongside it in
		/// ConsumeTurn.
		/// </summary>
		public int sealedSkillTurn = 0;
		public AllySkillData skill;
		public LeaderSkillData leaderSkill = null;
		public SphereData[] sphereData = new SphereData[2];
		public List<BuffStatusData> buff;
		public List<DeBuffStatusData> debuff;

		/// <summary>
		/// バフ追加
		/// </summary>
		/// <param name="data">バフデータ</param>
		public void AddBuff( BuffStatusData data )
		{
			if( buff == null )
			{
				buff = new List<BuffStatusData>();
			}

			// The list is rebuilt in a copy and then written back with Clear and AddRange, so the
			// same List instance stays in the buff field.
			var list = new List<BuffStatusData>();

			Queue<BuffStatusData> queue = new Queue<BuffStatusData>( buff );
			if( queue.Count.Equals( 0 ) == false )
			{
				while( queue.Count > 0 )
				{
					var info = queue.Dequeue();
					// An existing entry of the same state is dropped, except that for STATUS_UP it
					// survives when it targets a different status. Example: [STATUS_UP atk,
					// STATUS_UP hp] plus a new STATUS_UP atk gives [STATUS_UP hp, new atk].
					if( data.buffState.Equals( info.buffState ) == true )
					{
						// ON、OFFのみステータス対象を残す
						if( data.buffState.Equals( BuffState.STATUS_UP ) == true )
						{
							if( data.targetStatus.Equals( info.targetStatus ) == false )
							{
								list.Add( info );
							}
						}
					}
					else
					{
						list.Add( info );
					}
				}
			}

			// The new buff always goes last; survivors keep their relative order.
			list.Add( data );
			buff.Clear();
			buff.AddRange( list );
		}

		/// <summary>
		/// デバフ追加
		/// </summary>
		/// <param name="data">デバフデータ</param>
		public void AddDeBuff( DeBuffStatusData data )
		{
			if( debuff == null )
			{
				debuff = new List<DeBuffStatusData>();
			}

			var list = new List<DeBuffStatusData>();

			Queue<DeBuffStatusData> queue = new Queue<DeBuffStatusData>( debuff );
			if( queue.Count.Equals( 0 ) == false )
			{
				while( queue.Count > 0 )
				{
					var info = queue.Dequeue();
					// Same replacement rule as AddBuff, with STATUS_DOWN as the state whose
					// entries are kept when their target differs. A SEALED entry therefore
					// replaces any earlier SEALED one.
					if( data.debuffState.Equals( info.debuffState ) == true )
					{
						// ON、OFFのみステータス対象を残す
						if( data.debuffState.Equals( DeBuffState.STATUS_DOWN ) == true )
						{
							if( data.targetStatus.Equals( info.targetStatus ) == false )
							{
								list.Add( info );
							}
						}
					}
					else
					{
						list.Add( info );
					}
				}
			}

			list.Add( data );
			// Assigned, not added, so a re-applied seal restarts the count at the new maxTurn.
			if( data.debuffState.Equals( DeBuffState.SEALED ) == true )
			{
				sealedSkillTurn = data.maxTurn;	// スキル使用不可の場合はターンだけ数管理
			}
			debuff.Clear();
			debuff.AddRange( list );
		}

		/// <summary>
		/// バフ・デバフを削除
		/// </summary>
		public void DeleteBuffAndDeBuff()
		{
			// Turns are consumed before the deletes, so an entry whose turn reaches 0 here is
			// removed in the same call.
			ConsumeTurn();
			DeleteBuff();
			DeleteDeBuff();
		}

		/// <summary>
		/// バフ削除
		/// </summary>
		void DeleteBuff()
		{
			if( buff == null ) return;
			var list = new List<BuffStatusData>();
			Queue<BuffStatusData> queue = new Queue<BuffStatusData>( buff );

			while( queue.Count > 0 )
			{
				var info = queue.Dequeue();
				// Entries at 0 or below are dropped. Example: maxTurn 3 with isNew false lasts
				// three calls (2, 1, then 0 and removed).
				if( info.turn > 0 )
				{
					list.Add( info );
				}
			}

			buff.Clear();
			buff.AddRange( list );
		}

		/// <summary>
		/// デバフ削除
		/// </summary>
		void DeleteDeBuff()
		{
			if( debuff == null ) return;
			var list = new List<DeBuffStatusData>();
			Queue<DeBuffStatusData> queue = new Queue<DeBuffStatusData>( debuff );

			while( queue.Count > 0 )
			{
				var info = queue.Dequeue();
				if( info.turn > 0 )
				{
					list.Add( info );
				}
			}

			debuff.Clear();
			debuff.AddRange( list );
		}

		/// <summary>
		/// ターン消費
		/// </summary>
		void ConsumeTurn()
		{
			if( buff != null )
			{
				foreach( var info in buff )
				{
					// A freshly added entry skips its first decrement, which gives it one extra
					// call of life.
					if( info.isNew == true )
					{
						info.isNew = false;
					}
					else
					{
						info.turn--;
					}
				}
			}

			if( debuff != null )
			{
				foreach( var info in debuff )
				{
					if( info.isNew == true )
					{
						info.isNew = false;
					}
					else
					{
						info.turn--;
						// The seal counter only moves on the same ticks that the SEALED entry's
						// own turn moves, keeping the two in step.
						if( info.debuffState.Equals( DeBuffState.SEALED ) == true )
						{
							sealedSkillTurn--;
						}
					}
				}
			}
		}
	}
}
