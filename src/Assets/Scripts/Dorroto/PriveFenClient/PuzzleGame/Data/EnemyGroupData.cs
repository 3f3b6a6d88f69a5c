/*
 * Holds the enemy roster for one battle as PawnStatusData entries. StartUpEnemy builds these
 * entries from server pool rows, or from fixed sample values when the expected server response is
 * absent. StartUpEnemy or ReloadEnemyList must run before the getters, since enemyList is only
 * created there. Each built entry copies stats from its pool row, switches to encounter and raid
 * values in MULTI battles, and turns each usable raw skill into an EnemySkillData in its action
 * list. aliveCount is a separate counter that is raised per entry added and lowered by
 * DecreaseAliveEnemyCount; it is never recomputed from the entries' dead state.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    [System.Serializable]
    public class EnemyGroupData
    {
        public EnemySlot	  targetEnemySlot;
        /// <summary>
        /// Entries are indexed by EnemySlot cast to int in GetEnemyData, so their list order is the
        /// slot order.
        /// </summary>
        List<PawnStatusData>  enemyList;	// 敵リスト
        /// <summary>
        /// Kept by hand: StartUpEnemy and SetDebugData raise it once per entry,
        /// DecreaseAliveEnemyCount lowers it, and nothing here checks it against IsDead.
        /// </summary>
        int					  aliveCount;	// 残数

        public EnemyGroupData() {}

        /// <summary>
        /// EnemyListをリセットする
        /// </summary>
        /// <param name='enemyStatusList'>
        /// Enemy status list.
        /// </param>
        public void ReloadEnemyList(List<PawnStatusData> enemyStatusList)
        {
            // Copies the given list, so later changes to the caller's list do not reach this
            // group; aliveCount is left unchanged.
            enemyList = new List<PawnStatusData>(enemyStatusList);
        }
        public int GetEnemyCount()
        {
            return this.enemyList.Count;
        }

        public int GetAliveEnemyCount()
        {
            return this.aliveCount;
        }

        public void DecreaseAliveEnemyCount()
        {
            aliveCount--;
        }

        public List<PawnStatusData> GetAliveList()
        {
            // Builds a new list on each call from the entries whose IsDead is false, in list
            // order, so its count can differ from aliveCount and changing it does not touch
            // enemyList.
            List<PawnStatusData> list = new List<PawnStatusData>();

            foreach(PawnStatusData data in this.enemyList) {
                if(!data.IsDead()) {
                    list.Add(data);
                }
            }

            return list;
        }

        /// <summary>
        /// EnemyGroupDataから敵情報を取得する
        /// </summary>
        /// <returns>
        /// 敵情報
        /// </returns>
        public PawnStatusData GetEnemyData(EnemySlot slot)
        {
            // The slot's integer value is the list index; a slot at or beyond the entry count
            // makes the List indexer throw ArgumentOutOfRangeException.
            return this.enemyList[(int)slot];
        }

        /// <summary>
        /// EnemyGroupDataの整備
        /// </summary>
        public void StartUpEnemy(List<Game_PoolForBattle_TableJson> poolData)
        {
            // Replaces any earlier roster before either branch below fills it.
            this.enemyList = new List<PawnStatusData>();

			// デバッグ
			if(!this.EnableSetData()) {
				// When EnableSetData finds no server data, three fixed sample enemies fill the
				// roster instead and the pool rows are ignored.
				this.SetDebugData();
				return;
			}

			foreach(var pool in poolData) {
				// One entry per pool row, in row order, so row i becomes slot i.
				this.enemyList.Add(this.initEnemyPawn(pool));
				aliveCount++;
			}
        }

        /// <summary>
        /// 敵情報の初期化を行う
        /// </summary>
        /// <param name='pool'>
        /// 該当する敵のデータ
        /// </param>
        private PawnStatusData initEnemyPawn(Game_PoolForBattle_TableJson pool)
        {
            // --------------------------------------
            // バトルタイプで分ける
            int maxHp		= pool.vitality.Value;	// 最大HP
			// Enemies start at full HP here; only the MULTI branch takes the remaining HP from the
			// encounter.
			int hp			= maxHp;				// 残りHP
			int atk			= pool.attack.Value;	// アタック
			int def			= pool.defence.Value;	// ディフェンス
			// Level and damage cap stay 0 unless the MULTI branch below sets them.
			int level		= 0;					// レベル
			int limitDamage	= 0;					// 最大ダメージ
            var dropBonus		= new DropBonusData();	// ドロップボーナス

			// ボス以外はguaranteed_dropが配列で取ってこれるので、1つ目だけ使用
			if(pool.bonus.Count != 0 && pool.bonus[0] != null) {
				// Only the first bonus is used, and only when the list is non-empty and that
				// element is not null; otherwise the empty DropBonusData from above remains.
				dropBonus = new DropBonusData(pool.bonus[0]);
			}

            // In MULTI battles the stats come from the shared encounter and raid event data rather
            // than the pool row, so every enemy built in that mode gets the same stat values.
            if(DataManager.BattleType == Constants.BattleNum.MULTI) {
                maxHp	  = DataManager.Encounter.data.enemy.vitality.Value;
                hp		  = DataManager.Encounter.data.status.remaining_vitality.Value;
                atk		  = DataManager.Encounter.data.enemy.attack.Value;
                def		  = DataManager.Encounter.data.enemy.defence.Value;
                level	  = DataManager.Encounter.data.enemy.level.Value;
                limitDamage = DataManager.RaidEvent.data.limit.damage.Value;
            }

            // --------------------------------------
            // サーバからのデータで埋める

            PawnStatusData data = new PawnStatusData();
            data.id							 = pool.pawn_id.Value;
            data.name						 = pool.pawn.data.name;
            data.imageMainPath				 = pool.pawn.image.main.url;
            data.attr						 = EnumUtil.ValueOfAttribute(pool.element);
            data.race						 = EnumUtil.ValueOfRaces(pool.race);
            data.size						 = pool.size.Value;
            data.level						 = level;
            data.maxHp						 = maxHp;
            data.hp							 = hp;
            data.atk						 = atk;
            data.def						 = def;
            data.poisonResistant			 = pool.debuff_defence.poison.Value;
            data.paralysisResistant			 = pool.debuff_defence.paralysis.Value;
            data.sealedResistant			 = pool.debuff_defence.sealing.Value;
            data.injuryResistant			 = pool.debuff_defence.injury.Value;
            data.illnessResistant			 = pool.debuff_defence.disease.Value;
            data.atkDownResistant			 = pool.debuff_defence.attack_down.Value;
            data.defDownResistant			 = pool.debuff_defence.defence_down.Value;
            data.limitDamage				 = limitDamage;
            data.acquisitionGold			 = pool.gold.Value;
            data.acquisitionExperience		 = pool.experience.Value;
            data.dropBonus					 = dropBonus;
            data.sealedSkillTurn			 = 0;
            data.actionList					 = new ActionListData();

            // --------------------------------------
            // 敵のスキルを個別に作成

            if(pool.skill != null && pool.skill.Count != 0) {
	            foreach(var raw in pool.skill) {
	                if(raw.skill_info.skill.data == null || raw.skill_info.skill.data.enemy_skill == null) continue;

	                var skill = new EnemySkillData(raw.skill_info);
	                data.actionList.Add(skill);
	            }
        	}

            return data;
        }

		void SetDebugData()
		{

			// Adds three entries with ids 0 to 2; the fields not set here keep their defaults.
			for(int i = 0; i < 3; i++) {

				PawnStatusData data			= new PawnStatusData();
				data.id						= i;
				data.name					= "デバッグさん" + i;
				data.attr					= Attribute.WATER;
				data.size					= 1;
				data.level					= 10;
				data.maxHp					= 222;
				data.hp						= 105;
				data.atk					= 20;
				data.def					= 9;
				data.poisonResistant		= 50;
				data.paralysisResistant		= 0;
				data.sealedResistant		= 0;
				data.injuryResistant		= 50;
				data.illnessResistant		= 100;
				data.atkDownResistant		= 0;
				data.defDownResistant		= 100;
				data.acquisitionGold		= 100;

				enemyList.Add(data);
				aliveCount++;
			}
		}

        /// <summary>
        /// セットする情報があるか
        /// </summary>
        /// <returns>
        /// セットする情報がない場合falseを返す
        /// </returns>
        private bool EnableSetData()
        {
            // MULTI battles need the encounter pool; every other battle type needs the quest play
            // response.
            if(DataManager.BattleType == Constants.BattleNum.MULTI) return DataManager.Encounter_Pool != null;

			return DataManager.QuestPlayResponse != null;
        }
    }
}
