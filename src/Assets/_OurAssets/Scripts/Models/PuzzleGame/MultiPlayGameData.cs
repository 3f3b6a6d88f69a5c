/*
 * Supplies the raid-event multiplayer variant of the puzzle battle rules to the shared
 * AbstractGameData flow. Turn and rescue limits, board colours, the background and the BGM all
 * come from DataManager.RaidEvent. The attack and log positions start from the encounter's update
 * count and the current battle log length. Boss, clear and enemy-wipe checks return fixed answers,
 * and game over consults the battle log. Attack, log receive and battle end each send a Procedures
 * request that hands its result to the caller's pushCanvas callback.
 */
using System.Collections.Generic;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class MultiPlayGameData : AbstractGameData
    {
        public MultiPlayGameData()
        {
            // StartGame is inherited from the base class.
            StartGame();
        }

        public override void InitData()
        {
            MaxTurn = (int) DataManager.RaidEvent.data.limit.turn;
            // The base time is fixed at 5, unlike the limits that come from event data.
            BaseTime = 5;
            MaxRescue = (int) DataManager.RaidEvent.data.limit.rescue;

            //マルチの為、再試行からのデータの場合は開始ターンを数値でずらす
            attackIndex = (int) DataManager.Encounter.data.status.vitality_update_count;
            // Clamps a negative count to 0, so -1 becomes 0.
            attackIndex = Mathf.Max(0, attackIndex);
            // logIndex starts at the number of entries already held, or at 0 when no log exists.
            if (DataManager.BattleLog != null)
            {
                logIndex = DataManager.BattleLog.Count;
            }
            else
            {
                logIndex = 0;
            }

            SetApears();
        }

        protected void SetApears()
        {
            // Fixed slot order: 0 red, 1 blue, 2 green, 3 yellow, 4 purple, 5 pink. apears must
            // hold at least six entries.
            apears[0] = DataManager.RaidEvent.data.board.red.Value;
            apears[1] = DataManager.RaidEvent.data.board.blue.Value;
            apears[2] = DataManager.RaidEvent.data.board.green.Value;
            apears[3] = DataManager.RaidEvent.data.board.yellow.Value;
            apears[4] = DataManager.RaidEvent.data.board.purple.Value;
            apears[5] = DataManager.RaidEvent.data.board.pink.Value;
        }

        public override string GetBackgroundName()
        {
            // Returns null when the event has no battle image URL. Otherwise it returns the file
            // name that ComUtil.FilenameWithUrl extracts from the URL.
            string bgName = DataManager.RaidEvent.image_battle_url;
            if (bgName == null)
            {
                return null;
            }
            GFTLog.D("GetBackgroundName Path:" + bgName);

            return ComUtil.FilenameWithUrl(bgName);
        }

        public override BgmNum GetNormalBGMNum()
        {
            // Both BGM methods look up the same name, so they return the same number. An unknown
            // or empty name falls back to MULTI_BOSS.
            if (SoundConstants.bgmNumDictionary.ContainsKey(GetNormalBGMName()))
            {
                return SoundConstants.bgmNumDictionary[GetNormalBGMName()];
            }
            else
            {
                GFTLog.E("GetNormalBGMNum NotFound");
                return BgmNum.MULTI_BOSS;
            }
        }

        private string GetNormalBGMName()
        {
            // The normal track reuses the boss track name, since every multiplayer floor counts as
            // a boss floor.
            return GetBossBGMName();
        }

        public override BgmNum GetBossBGMNum()
        {
            if (SoundConstants.bgmNumDictionary.ContainsKey(GetBossBGMName()))
            {
                return SoundConstants.bgmNumDictionary[GetBossBGMName()];
            }
            else
            {
                GFTLog.E("GetBossBGMNum NotFound");
                return BgmNum.MULTI_BOSS;
            }
        }

        private string GetBossBGMName()
        {
            string raidBgmStr = DataManager.RaidEvent.audio_main_url;
            if (raidBgmStr == null)
            {
                // Returns an empty string rather than null. The lookups then treat it as not found
                // and use the fallback.
                return string.Empty;
            }
            GFTLog.D("GetBossBGMName Path:" + raidBgmStr);

            return ComUtil.FilenameWithUrl(raidBgmStr);
                
        }

        /// <summary>
        /// リザルト問い合わせでゲーム終了判定しているため、それまではデフォルト検知
        /// </summary>
        public override bool IsGameOver()
        {
            // Without battle log events, only the living-ally check decides.
            if (!DataManager.IsBattleLogEvent)
            {
                return !allyTeamData.ExistAliveAlly();
            }

            List<Battlelog_TableJson> list = DataManager.BattleLog;
            // An "escape" entry anywhere in the log ends the game even when allies are alive.
            // Every other log type is ignored here.
            for (int i = 0; i < list.Count; i++)
            {
                switch (list[i].data.log_type)
                {
                    case "escape":
                        return true;

                    default:
                        break;
                }
            }

            return  !allyTeamData.ExistAliveAlly();
        }

        /// <summary>
        /// 敵全滅検知はフィーバーゲーム以外なし
        /// </summary>
        public override bool IsEnemyAllDead()
        {
            return false;
        }

        /// <summary>
        /// マルチプレイはボス戦のみ
        /// </summary>
        public override bool IsBossFloor()
        {
            return true;
        }

        /// <summary>
        /// クリア判定はマルチプレイでは行わない
        /// </summary>
        public override bool IsGameClear()
        {
            return true;
        }

        public override void DoGameAttackProcedures(PriveFenClientBaseBehaviour baseBehaviour,
            DoneRequest pushCanvas)
        {
            // Sends the damage recorded for the current battle turn.
            int dmg = turnDamageList[GetNowBattleTurn()];

            // Forwards the request result unchanged to pushCanvas.
            DoneRequest onDone = m =>
            {
                pushCanvas(m);
            };
            new Procedures(baseBehaviour).DorrotoGiftMultiplayAttackRequest(onDone, dmg);
        }

        public override void DoGameReceiveProcedures(PriveFenClientBaseBehaviour baseBehaviour,
            DoneRequest pushCanvas)
        {
            DoneRequest onDone = m =>
            {
                pushCanvas(m);
            };
            new Procedures(baseBehaviour).DorrotoGiftMultiplayReceiveLogRequest(onDone);
        }

        public override void DoGameEndProcedures(PriveFenClientBaseBehaviour baseBehaviour,
            DoneRequest pushCanvas)
        {
            // Snapshots the total damage, give-up, defence damage, turn and lose state at the
            // moment the end request is built.
            int dmg = GetTotalDamage();
            bool giveUp = this.isGiveUp;
            int defDmg = this.defenceDamage;
            int turn = this.CurrentTurn;
            bool lose = this.isLose;
            new Procedures(baseBehaviour, true).DorrotoGiftMultiplayBattleEndRequest(pushCanvas, dmg, giveUp, defDmg, turn, lose);
        }
    }
}
