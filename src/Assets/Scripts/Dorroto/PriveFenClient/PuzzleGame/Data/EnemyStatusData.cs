/*
 * Tracks one enemy's combat stats together with its active buffs and debuffs over turns. AddBuff
 * and AddDeBuff rebuild the lists so that a new effect replaces an existing one of the same kind
 * and goes to the end; a seal debuff also sets sealedSkillTurn. DeleteBuffAndDeBuff is the
 * per-turn step: it first counts each effect down, then drops those whose turn has reached 0. Both
 * lists stay null until the first add, and the getters return them as they are, null included.
 */
using System;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// 敵情報
    /// </summary>
    [System.Serializable]
    public class EnemyStatusData
    {
        private int    id;

        public int	   PawnID  { get; set; }		// PawnID
        public string  Name    { get; set; }		// Pawn名称
        public string  IconUrl { get; set; }	    // 通常アイコンURL
        public string  MainUrl { get; set; }	    // 通常のURL

        public Attribute attr;						// 属性
        public Races     race;						// 種族
        public int	     size;						// サイズ
        public int	     maxHp;						// 最大HP
        public int	     hp;						// 残りHP
        public int	     atk;						// アタック
        public int	     def;						// ディフェンス
        /// <summary>
        /// Set from a seal debuff's maxTurn, and lowered in ConsumeTurn each time a seal debuff
        /// counts down.
        /// </summary>
        public int	     sealedSkillTurn;			// スキル封印ターン数

        public List<BuffStatusData>    buff;		// バフ
        public List<DeBuffStatusData>  debuff;		// デバフ

        public EnemyStatusData() {}

        public int GetMaxHP()
        {
            return this.maxHp;
        }

        public int GetHP()
        {
            return this.hp;
        }

        public int GetSize()
        {
            return this.size;
        }

        public List<BuffStatusData> GetBuffList()
        {
            return this.buff;
        }

        public List<DeBuffStatusData> GetDeBuffList()
        {
            return this.debuff;
        }

        public void AddBuff(BuffStatusData data)
        {
            if(this.buff == null) this.buff = new List<BuffStatusData>();

            // Keeps existing buffs of another state, and same-state STATUS_UP buffs aimed at a
            // different stat; any other same-state buff is dropped. For example, with STATUS_UP on
            // stats A and B, adding STATUS_UP on A keeps B and then appends the new A.
            List<BuffStatusData>    buffData = new List<BuffStatusData>();
            Queue<BuffStatusData>   queue    = new Queue<BuffStatusData>(buff);

            if(!queue.Count.Equals(0)) {
                while(queue.Count > 0) {
                    BuffStatusData setData = queue.Dequeue();
                    if(data.buffState.Equals(setData.buffState)) {
                        if(data.buffState.Equals(BuffState.STATUS_UP) && !data.targetStatus.Equals(setData.targetStatus)) {
                            buffData.Add(setData);
                        } else {
                            continue;
                        }
                    } else {
                        buffData.Add(setData);
                    }
                }
            }

            buffData.Add(data);

            // The list is cleared and refilled rather than replaced, so any other holder of this
            // list object sees the change.
            this.buff.Clear();
            this.buff.AddRange(buffData);
            GFTLog.D("AddBuff Count" + buff.Count, true);
        }

        public void AddDeBuff(DeBuffStatusData data)
        {
            if(debuff == null) debuff = new List<DeBuffStatusData>();

            var newDebuff = new List<DeBuffStatusData>();
            var queue   = new Queue<DeBuffStatusData>(debuff);

            if (!queue.Count.Equals(0)) {
                while (queue.Count > 0) {
                    var setData = queue.Dequeue();
                    if(data.debuffState.Equals(setData.debuffState)) {
                        // Same rule as AddBuff, with STATUS_DOWN as the state that is kept per
                        // target stat.
                        if (data.debuffState.Equals(DeBuffState.STATUS_DOWN) && !data.targetStatus.Equals(setData.targetStatus))   {
                            newDebuff.Add(setData);
                        }
                    } else {
                        newDebuff.Add(setData);
                    }
                }
            }

            newDebuff.Add(data);
            // A seal resets the skill seal countdown to the new debuff's maxTurn, even if a longer
            // seal was running.
            if(data.debuffState.Equals(DeBuffState.SEALED)) {  sealedSkillTurn = data.maxTurn;  }

            debuff.Clear();
            debuff.AddRange(newDebuff);
        }

        public void DeleteBuffAndDeBuff()
        {
            // Counting down must come first so that an effect reaching 0 this turn is removed in
            // the same call.
            this.ConsumeTurn();	    // ターン経過で効果を減らす

            this.DeleteBuff();	    // Turnが0の場合、バフを削除
            this.DeleteDeBuff();    // Turnが0の場合、デバフを削除
        }

        private void DeleteBuff()
        {
            if(this.buff == null) return;

            List<BuffStatusData> buffData  = new List<BuffStatusData>();
            Queue<BuffStatusData> queue    = new Queue<BuffStatusData>(this.buff);

            while (queue.Count > 0) {
                var data = queue.Dequeue();
                // Only positive turns survive; 0 or below is removed.
                if (data.turn > 0) {
                    buffData.Add(data);
                }
            }

            this.buff.Clear();
            this.buff.AddRange(buffData);
        }

        private void DeleteDeBuff()
        {
            if(this.debuff == null) return;

            List<DeBuffStatusData>  debuffData = new List<DeBuffStatusData>();
            Queue<DeBuffStatusData> queue      = new Queue<DeBuffStatusData>(debuff);

            while (queue.Count > 0) {
                var data = queue.Dequeue();
                if (data.turn > 0) {  debuffData.Add(data);  }
            }

            debuff.Clear();
            debuff.AddRange(debuffData);
        }

        private void ConsumeTurn()
        {
            /* バフ */
            if(buff != null) {
                foreach(BuffStatusData aData in buff) {
                    // A new effect skips its first countdown and only loses the flag. For example,
                    // turn 2 added as new clears isNew on the first call, drops to 1 on the
                    // second, and reaches 0 and is removed on the third.
                    if(aData.isNew) { aData.isNew = false; } else { aData.turn--; }
                }
            }

            /* デバフ */
            if(debuff != null) {
                foreach(DeBuffStatusData bData in debuff) {
                    if(bData.isNew) { bData.isNew = false;  continue; }

                    bData.turn--;

                    // Keeps sealedSkillTurn counting down alongside the seal debuff's own turn; a
                    // new seal skips this step, as it skips its own turn decrement.
                    if(bData.debuffState.Equals(DeBuffState.SEALED)) {
                        sealedSkillTurn--;
                    }
                }
            }
        }
    }
}
