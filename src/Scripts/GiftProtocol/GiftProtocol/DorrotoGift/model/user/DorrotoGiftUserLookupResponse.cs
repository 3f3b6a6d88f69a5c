/*
 * Wraps the result of a user lookup and derives game values from it, mostly by reading fields of
 * result.data and calling Value on nullable numbers. GoldCount, CrystalCount and IsBoostNow fall
 * back to 0 or false when their fields are missing; most other getters throw on a null field, and
 * all but TutorialProgress throw when result itself is null. BPNow and StaminaNow project recovery
 * from the device clock against a stored recovery time, and IsBPMaxNow, TotalBPNow and
 * IsStaminaMaxNow build on them. UserPawn fills the pawn list in place from master data the first
 * time each entry is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserLookupResponse : ResponseBody
	{
		public DorrotoGiftUserLookupResponse()
		{
		}

        /// <summary>
        /// 結果
        /// </summary>
        [JsonName("result")]
		public User_User_TableJson result;

        /// <summary>
        /// デフォルトチーム番号
        /// </summary>
        public int DefaultTeamNo
        {
            get{
                // Value throws InvalidOperationException when set_user_team_no is null; there is
                // no fallback here, unlike GoldCount.
                return this.result.data.set_user_team_no.Value;
            }
        }

        /// <summary>
        /// ゴールドの所持数
        /// </summary>
        public int GoldCount
        {
            get
            {
                // A missing gold field reads as 0 instead of throwing.
                if (!this.result.data.gold.HasValue)
                {
                    return 0;
                }

                return this.result.data.gold.Value;
            }
        }

        /// <summary>
        /// 結晶の所持数
        /// </summary>
        public int CrystalCount
        {
            get
            {
                // Both parts must be present: if either is null the total is 0, not the other part
                // alone. Example: free 120 and purchased 30 give 150, while free 120 and purchased
                // null give 0.
                if (!this.result.data.crystal_free.HasValue || !this.result.data.crystal_purchased.HasValue )
                {
                    return 0;
                }

                return
                (
                    this.result.data.crystal_free + this.result.data.crystal_purchased
                ).Value;
            }
        }

        /// <summary>
        /// 無償結晶の所持数
        /// </summary>
        public int FreeCrystalCount
        {
            get
            {
                // No null fallback here, unlike CrystalCount; a missing crystal_free throws.
                return this.result.data.crystal_free.Value;
            }
        }

        /// <summary>
        /// 有償結晶の所持数
        /// </summary>
        public int PurchasedCrystalCount
        {
            get
            {
                // Throws on a null crystal_purchased, the same as FreeCrystalCount.
                return this.result.data.crystal_purchased.Value;
            }
        }

        /// <summary>
        /// 結晶の最大所持数を超えている場合はtrueを返す
        /// </summary>
        public bool IsCrystalMax
        {
            get
            {
                // Built on CrystalCount, so a missing part yields 0 and reads as not at the limit;
                // the test is >=, so exactly 999999999 already counts.
                return (this.CrystalCount >= 999999999);
            }
        }

        /// <summary>
        /// BPの現在値
        /// </summary>
        public int BP
        {
            get
            {
                // Nullable sum: if bp or bp_stock is null the sum is null and Value throws. Stock
                // is added to the stored bp, not to the time-adjusted BPNow that TotalBPNow uses.
                var point = this.result.data.bp + this.result.data.bp_stock;
                return point.Value;
            }
        }

        /// <summary>
        /// スタミナの現在値
        /// </summary>
        public int Stamina
        {
            get
            {
                return this.result.data.stamina.Value;
            }
        }

        /// <summary>
        /// ユーザーが所持しているパウンの数
        /// </summary>
        public int PawnCount
        {
            get
            {
                // LINQ Count() over the list; a null list throws here, whereas UserPawn checks for
                // null first.
                return this.result.pawn.list.Count();
            }
        }

        /// <summary>
        /// パウン保持数最大値を取得(拡張含む)
        /// </summary>
        public int PawnCapacityMax
        {
            get
            {
                // Base capacity plus adjustment, e.g. capacity_pawn 100 and adjust_pawn 20 give
                // 120; either being null throws.
                return this.result.data.capacity_pawn.Value + this.result.data.adjust_pawn.Value;
            }
        }

        /// <summary>
        /// パウンの拡張限界値を取得
        /// </summary>
        public int PawnExtentionLimit
        {
            get
            {
                return this.result.data.pawn_extension_limit.Value;
            }
        }

        /// <summary>
        /// スフィア保持数最大値を取得(拡張含む)
        /// </summary>
        public int SphereCapacityMax
        {
            get
            {
                // Same base-plus-adjustment sum as PawnCapacityMax, over sphere_max and
                // adjust_sphere.
                return this.result.data.sphere_max.Value + this.result.data.adjust_sphere.Value;
            }
        }

        /// <summary>
        /// スフィアの拡張限界値を取得
        /// </summary>
        public int SphereExtentionLimit
        {
            get
            {
                return this.result.data.sphere_extension_limit.Value;
            }
        }

        /// <summary>
        /// フレンド数上限を取得(拡張含む)
        /// </summary>
        public int FriendCapacityMax
        {
            get{
                // Same base-plus-adjustment sum, over capacity_friend and adjust_friend.
                return this.result.data.capacity_friend.Value + this.result.data.adjust_friend.Value;
            }
        }

        /// <summary>
        /// Reads capacity_cost_total directly; no adjustment term is added, unlike the other
        /// capacity getters.
        /// </summary>
        public int CostCapacityMax
        {
            get{
                return this.result.data.capacity_cost_total.Value;
            }
        }
        
        /// <summary>
        /// 現在保持しているユーザー情報
        /// </summary>
        public User_UserData_TableJson UserData
        {
            get{
                // Returns the object held by this response, so changes made through it change what
                // the other getters read.
                return this.result.data;
            }
        }

        /// <summary>
        /// 現在保持しているユーザーのパウン一覧情報
        /// </summary>
        public User_User_Pawn_TableJson UserPawn
        {
            get
            {
                // A null list skips enrichment and the pawn container is returned as it is.
                if (this.result.pawn.list != null)
                {
                    this.result.pawn.list.ForEach((c) =>
                    {
                        // Only entries whose pawn is still null are filled, so each entry is
                        // enriched once even if UserPawn is read again; the list items are changed
                        // in place.
                        if (c.pawn == null)
                        {
                            // The level and sphere data below all depend on this master lookup,
                            // which is keyed by the entry itself.
                            c.pawn = DataManager.GamePawnTableJsonFromMaster(c);
                            
                            //レベルから経験値を計算できる。経験値から現在レベルを特定した場合レベル差で計算する
                            //レベル
                            var now_level = c.pawn.matrix_of_level[c.level_normal.ToString()];
                            // matrix_of_level is keyed by level as a string; the as cast gives
                            // null when an entry is not a Dictionary<string, object>, and the
                            // experience lookup then throws.
                            var dict_now_level = now_level as Dictionary<string, object>;
                            //現在の経験値
                            if(c.level_normal == c.pawn.data.level.max)
                            {
                                // At the maximum level there is no next entry to read, so both
                                // thresholds are set to the current level's experience and nothing
                                // remains to gain.
                                c.exp_to_now_level = ComUtil.NumberFromObject(dict_now_level["experience"]);
                                c.remain_exp_to_next_level = 0;
                                c.exp_to_next_level = ComUtil.NumberFromObject(dict_now_level["experience"]);
                            }
                            else
                            {
                                // Reads the key for level_normal + 1; for a pawn at level 5 that
                                // is "6".
                                var next_level = c.pawn.matrix_of_level[(c.level_normal + 1).ToString()];
                                var dict_next_level = next_level as Dictionary<string, object>;
                                var now_exp = ComUtil.NumberFromObject(dict_now_level["experience"]);
                                var next_exp = ComUtil.NumberFromObject(dict_next_level["experience"]);

                                c.exp_to_now_level = now_exp;
                                // Remaining experience is the next threshold minus current
                                // experience, e.g. a next threshold of 600 and experience 450 give
                                // 150.
                                c.remain_exp_to_next_level = next_exp - c.experience;
                                c.exp_to_next_level = next_exp;
                            }

                            //スフィアも取得して付加する。見た目用データが必要
                            if(c.sphere1_id != null)
                            {
                                // A sphere id of 0 is skipped like null, so nothing is attached to
                                // that slot.
                                if(c.sphere1_id.Value != 0)
                                {
                                    // The check is on sphere1_id but the lookup uses
                                    // user_sphere1.sphere_id, so user_sphere1 must be non-null
                                    // whenever sphere1_id is nonzero; the group is then loaded
                                    // from the sphere's group_id.
                                    c.user_sphere1.sphere = DataManager.GameSphereTableJsonFromMaster(c.user_sphere1.sphere_id);
                                    c.user_sphere1.sphere.group = DataManager.GameSphereGroupTableJsonFromMaster(c.user_sphere1.sphere.group_id);
                                }
                            }
                            if(c.sphere2_id != null)
                            {
                                if(c.sphere2_id.Value != 0)
                                {
                                    // Same as slot 1, for sphere2_id and user_sphere2.
                                    c.user_sphere2.sphere = DataManager.GameSphereTableJsonFromMaster(c.user_sphere2.sphere_id);
                                    c.user_sphere2.sphere.group = DataManager.GameSphereGroupTableJsonFromMaster(c.user_sphere2.sphere.group_id);
                                }
                            }
                        }
                    });
                }
                // Returned whether or not enrichment ran.
                return this.result.pawn;
            }
        }

        /// <summary>
        /// Rankを割り出す
        /// </summary>
        public int Rank
        {
            get{
                return this.result.data.rank.Value;
            }
        }

        /// <summary>
        /// 現在のBPそのものを取得
        /// </summary>
        public int BPNow
        {
            get{
                // Reads the device clock, so the result can change between two calls.
                long now = UnixTime.ToUnixTime(DateTime.Now);
                long diff_hour = 0;
                int point = 0;
                // A null bp_recovered_at makes diff null, both tests below are then false, and the
                // else branch throws on Value.
                var diff = this.result.data.bp_recovered_at - now;
                // A recovery time already passed, or 0, means BP is full.
                if(diff <= 0 || this.result.data.bp_recovered_at == 0)
                {
                    point = result.data.bp_max.Value;
                }
                else
                {
                    // Integer division gives whole hours left, and the +1 below counts a started
                    // hour as one missing point. Example: bp_max 10, bp 4, diff 7000 gives 1 hour,
                    // 6 - 2 = 4, so point is 8.
                    diff_hour = (diff / 3600).Value;
                    diff_hour = (this.result.data.bp_max - this.result.data.bp).Value - (diff_hour + 1);
                    point = (int)(this.result.data.bp + diff_hour);

                    // Clamped to 0..bp_max, so the projection never leaves that range.
                    if(point >= this.result.data.bp_max){
                        point = result.data.bp_max.Value;
                    } else if (point < 0) {
                        point = 0;
                    }
                }
                return point;
            }
        }

        /// <summary>
        /// 現在のBPが最大かを取得
        /// </summary>
        public bool IsBPMaxNow
        {
            get{
                // Calls BPNow, so it reads the clock too; a null bp_max makes the lifted
                // comparison false.
                return (this.result.data.bp_max <= this.BPNow);
            }
        }

        /// <summary>
        /// 現在のBPを総取得
        /// </summary>
        public int TotalBPNow
        {
            get
            {
                // Adds bp_stock to the time-adjusted BP, e.g. BPNow 8 and bp_stock 3 give 11; a
                // null bp_stock throws.
                return (this.BPNow + this.result.data.bp_stock).Value;
            }
        }

        /// <summary>
        /// 現在のスタミナそのものを取得
        /// </summary>
        public int StaminaNow
        {
            get{
                long now = UnixTime.ToUnixTime(DateTime.Now);
                long diff_minutes = 0;
                int point = 0;
                // Same scheme as BPNow, with recovered_at as the time stamp and 300 as the unit
                // instead of 3600.
                var diff = this.result.data.recovered_at - now;
                if(diff <= 0 || this.result.data.recovered_at == 0)
                {
                    point = result.data.stamina_max.Value;
                }
                else
                {
                    // Example: stamina_max 50, stamina 40, diff 1000: 1000 / 300 is 3, 10 - 4 is
                    // 6, so StaminaNow is 46.
                    diff_minutes = (diff / 300).Value;
                    diff_minutes = ( this.result.data.stamina_max - this.result.data.stamina ).Value - (diff_minutes + 1);
                    point = (int)(this.result.data.stamina + diff_minutes);

                    if(point >= this.result.data.stamina_max){
                        point = result.data.stamina_max.Value;
                    } else if (point < 0) {
                        point = 0;
                    }
                }
                return point;
            }
        }

        /// <summary>
        /// 現在のスタミナが最大かを取得する
        /// </summary>
        public bool IsStaminaMaxNow
        {
            get
            {
                // Reads the clock through StaminaNow; false when stamina_max is null.
                return (this.result.data.stamina_max <= this.StaminaNow);
            }
        }

        /// <summary>
        /// 該当するキャラクターのスタミナ上限
        /// </summary>
        public int StaminaMax
        {
            get{
                return this.result.data.stamina_max.Value;
            }
        }

        /// <summary>
        /// ブースト(ゲームの加速)をしているか
        /// </summary>
        public bool IsBoostNow
        {
            get
            {
                // Starts true and is cleared when the remaining time is missing or not positive,
                // so only a value above 0 counts as boosting.
                bool isBoosted = true;
                // ブースト終了時間がなかったらブーストしてる扱いにしない
                if (!result.data.remain_time_to_boost.HasValue )
                {
                    isBoosted = false;
                }
                else
                {
                    int time =  result.data.remain_time_to_boost.Value;
                    if (time <= 0)
                    {
                        isBoosted = false;
                    }
                }               

                return isBoosted;
            }
        }

        /// <summary>
        /// 通知登録数を許可しているか
        /// </summary>
        public bool AllowNotification
        {
            get
            {
                // Throws when allow_notification is null, and result is not guarded either.
                return result.allow_notification.Value;
            }
        }

        /// <summary>
        /// チュートリアル進捗
        /// </summary>
        public int TutorialProgress
        {
            get
            {
                // The only getter here that guards against a null result; a null tutorial_progress
                // still throws.
                if (result == null) 
                {
                    return 0;
                }
                return result.tutorial_progress.Value;
            }
        }  
	}
}
