/*
 * Builds the list of enemy groups, one per battle, from DataManager. Multi battles get a single
 * group from the encounter pool, and other battles get one group per battle in the quest response.
 * When the needed response is missing, five debug groups built from an empty pool are used
 * instead. StartUpEnemyGroup must run before GetGroupCount or GetEnemyGroupForBattleCount, since
 * the list is null until then.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	[Serializable]
	public class EnemyAllData
	{
		public List<EnemyGroupData> enemyGroupDataList;

		/// <summary>
		/// グループの総数を取得
		/// </summary>
		/// <returns>グループ数</returns>
		public int GetGroupCount()
		{
			return enemyGroupDataList.Count;
		}

		/// <summary>
		/// 指定戦闘数の敵グループを取得
		/// </summary>
		/// <param name="battleCount">戦闘数</param>
		/// <returns>敵グループデータ</returns>
		public EnemyGroupData GetEnemyGroupForBattleCount( int battleCount )
		{
			// battleCount is a zero-based list index; values at or above GetGroupCount throw
			// ArgumentOutOfRangeException.
			return enemyGroupDataList[battleCount];
		}

		public void StartUpEnemyGroup()
		{
			// Replaces any earlier list, so calling this again starts from scratch.
			enemyGroupDataList = new List<EnemyGroupData>();

			if( DataManager.BattleType == Constants.BattleNum.MULTI )
			{
				if( DataManager.Encounter_Pool == null )
				{
					for( int i = 0; i < 5; ++i )
					{
						SetDebugData();
					}
					return;
				}

				EnemyGroupData enemyGroupData = new EnemyGroupData();
				enemyGroupData.StartUpEnemy( DataManager.Encounter_Pool );
				enemyGroupDataList.Add( enemyGroupData );
			}
			else
			{
				if( DataManager.QuestPlayResponse == null )
				{
					for( int i = 0; i < 5; ++i )
					{
						SetDebugData();
					}
					return;
				}
				var quest = DataManager.QuestPlayResponse.result.quest;

				// Groups are added in the quest's battle order, so index i is battle i.
				for( int i = 0; i < quest.battle.Count; i++ )
				{
					EnemyGroupData enemyGroupData = new EnemyGroupData();
					enemyGroupData.StartUpEnemy( quest.battle[i].pool );
					enemyGroupDataList.Add( enemyGroupData );
				}
			}
		}

		/// <summary>
		/// 仮敵データ設定
		/// </summary>
		void SetDebugData()
		{
			var enemyGroupData = new EnemyGroupData();
			// An empty pool is passed, so the group gets whatever StartUpEnemy builds from no
			// entries.
			enemyGroupData.StartUpEnemy( new List<Game_PoolForBattle_TableJson>(){} );
			enemyGroupDataList.Add( enemyGroupData );
		}
	}
}
