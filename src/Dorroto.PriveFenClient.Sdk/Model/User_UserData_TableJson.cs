namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ユーザデータテーブル
    /// </summary>
    public class User_UserData_TableJson {
        /// <summary>
        /// Holds stored values alongside values documented as already combined. The capacity_*
        /// fields include user bonuses, the adjust_* fields are adjustments, and the *_total fields
        /// are maximums or sums. Nothing in this class computes one from another, so changing
        /// adjust_cost does not update capacity_cost or capacity_cost_total. The remain_time_* and
        /// time_to_* fields are int? second counts, while the *_at fields are long?; all are
        /// snapshots and do not count down by themselves. set_user_team_no holds any int, and its
        /// documented 1–3 range is not checked here. crystal_total is a field of its own and is not
        /// summed from crystal_free and crystal_purchased.
        /// </summary>
        public User_UserData_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// ユーザーID
        /// </summary>
        public int? user_id { get; set; }

        /// <summary>
        /// 累計経験値
        /// </summary>
        public int? experience { get; set; }

        /// <summary>
        /// ランク (ユーザースタイル)
        /// </summary>
        public int? rank { get; set; }

        /// <summary>
        /// 1-3 のいずれか、使用中のチーム
        /// </summary>
        public int? set_user_team_no { get; set; }

        /// <summary>
        /// ゴールド(トーフィー)
        /// </summary>
        public int? gold { get; set; }

        /// <summary>
        /// フレンドポイント(pp)
        /// </summary>
        public int? friend_point { get; set; }

        /// <summary>
        /// 無課金クリスタル(gp)
        /// </summary>
        public int? crystal_free { get; set; }

        /// <summary>
        /// 課金クリスタル(gp)
        /// </summary>
        public int? crystal_purchased { get; set; }

        /// <summary>
        /// スタミナ数
        /// </summary>
        public int? stamina { get; set; }

        /// <summary>
        /// ユーザーボーナスを加味したスタミナの最大数
        /// </summary>
        public int? stamina_max { get; set; }

        /// <summary>
        /// ユーザーボーナスを加味したペットの最大数
        /// </summary>
        public int? capacity_pawn { get; set; }

        /// <summary>
        /// ユーザーボーナスを加味したコスト量
        /// </summary>
        public int? capacity_cost { get; set; }

        /// <summary>
        /// ユーザーボーナスを加味したフレンド最大数
        /// </summary>
        public int? capacity_friend { get; set; }

        /// <summary>
        /// 数量調整
        /// </summary>
        public int? adjust_pawn { get; set; }

        /// <summary>
        /// コスト調整
        /// </summary>
        public int? adjust_cost { get; set; }

        /// <summary>
        /// フレンド調整
        /// </summary>
        public int? adjust_friend { get; set; }

        /// <summary>
        /// スタミナ調整
        /// </summary>
        public int? adjust_stamina { get; set; }

        /// <summary>
        /// スタミナ回復時刻
        /// </summary>
        public long? recovered_at { get; set; }

        /// <summary>
        /// 最終更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// データを作成したサーバ上でのバトルポイント (BattlePoint)
        /// </summary>
        public int? bp { get; set; }

        /// <summary>
        /// バトルポイントの最大量 (データを作成したサーバ上でのバトルポイント (BattlePoint) の最大量)
        /// </summary>
        public int? bp_max { get; set; }

        /// <summary>
        /// 預かり中のバトルポイント
        /// </summary>
        public int? bp_stock { get; set; }

        /// <summary>
        /// バトルポイント回復時刻
        /// </summary>
        public long? bp_recovered_at { get; set; }

        /// <summary>
        /// 使用できない場合の理由
        /// </summary>
        public string comment { get; set; }

        /// <summary>
        /// ボックス内スフィアの上限値
        /// </summary>
        public int? sphere_max { get; set; }

        /// <summary>
        /// スフィアの上限値調整
        /// </summary>
        public int? adjust_sphere { get; set; }

        /// <summary>
        /// ボーナスクエストのID
        /// </summary>
        public int? bonus_quest_id { get; set; }

        /// <summary>
        /// ボーナスクエストの到着時刻
        /// </summary>
        public long? bonus_quest_arrived_at { get; set; }

        /// <summary>
        /// 特別キャンペーンの商品ID
        /// </summary>
        public int? limited_shop_id { get; set; }

        /// <summary>
        /// 特別キャンペーンの到着時刻
        /// </summary>
        public long? limited_shop_arrived_at { get; set; }

        /// <summary>
        /// gift ポイント(gpts)
        /// </summary>
        public int? gift_point { get; set; }

        /// <summary>
        /// gift ランク
        /// </summary>
        public string gift_rank { get; set; }

        /// <summary>
        /// gift ランクを更新した日時
        /// </summary>
        public long? gift_rank_updated_at { get; set; }

        /// <summary>
        /// Like bonus_quest_arrived_at, this is a long? kept apart from its remaining-seconds field
        /// remain_time_to_boost.
        /// </summary>
        public long? boost_arrived_at { get; set; }

        /// <summary>
        /// クリスタル合計
        /// </summary>
        public int? crystal_total { get; set; }

        /// <summary>
        /// フレンド最大値
        /// </summary>
        public int? capacity_friend_total { get; set; }

        /// <summary>
        /// コスト最大値
        /// </summary>
        public int? capacity_cost_total { get; set; }

        /// <summary>
        /// ペット最大値
        /// </summary>
        public int? capacity_pawn_total { get; set; }

        /// <summary>
        /// バトルポイント合計
        /// </summary>
        public int? bp_total { get; set; }

        /// <summary>
        /// スタミナ回復に必要な残り秒数
        /// </summary>
        public int? time_to_recover { get; set; }

        /// <summary>
        /// バトルポイント回復に必要な残り秒数
        /// </summary>
        public int? time_to_bp_recover { get; set; }

        /// <summary>
        /// ボーナスクエスト到着に必要な残り秒数
        /// </summary>
        public int? remain_time_to_bonus_quest { get; set; }

        /// <summary>
        /// 特別キャンペーン到着に必要な残り秒数
        /// </summary>
        public int? remain_time_to_limited_shop { get; set; }

        /// <summary>
        /// ブースト発動中の残り秒数
        /// </summary>
        public int? remain_time_to_boost { get; set; }

        /// <summary>
        /// 次のユーザーランクに必要な残り経験値
        /// </summary>
        public int? remain_exp_to_next_rank { get; set; }

        /// <summary>
        /// 現在のユーザーランクに必要な最低経験値
        /// </summary>
        public int? rank_exp_min { get; set; }

        /// <summary>
        /// 次のgiftランクに必要な残りポイント
        /// </summary>
        public int? next_gift_point { get; set; }

        /// <summary>
        /// 次のgiftランクのランク名
        /// </summary>
        public string next_gift_rank { get; set; }

        /// <summary>
        /// Separate from the gift_rank and next_gift_rank strings, and nothing here checks that the
        /// three agree.
        /// </summary>
        public Util_Settings_GiftRank_TableJson gift_rank_data { get; set; }

        /// <summary>
        /// ユーザーペットの拡張限界値
        /// </summary>
        public int? pawn_extension_limit { get; set; }

        /// <summary>
        /// ユーザースフィアの拡張限界値
        /// </summary>
        public int? sphere_extension_limit { get; set; }
}
}
