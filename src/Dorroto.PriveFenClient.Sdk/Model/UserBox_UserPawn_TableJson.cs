using System;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ユーザーペットテーブル
    /// </summary>
    public class UserBox_UserPawn_TableJson {
        /// <summary>
        /// sphere1_id and sphere2_id sit beside the nested user_sphere1 and user_sphere2 rows, each
        /// of which has its own id and sphere_id. Nothing here says which of those the IDs match or
        /// keeps them in step. remain_exp_to_next_level, exp_to_next_level and exp_to_now_level are
        /// separate fields, and none is computed from experience here. data values are
        /// System.Object and need casting.
        /// </summary>
        public UserBox_UserPawn_TableJson() {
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
        /// ペットID
        /// </summary>
        public int? pawn_id { get; set; }

        /// <summary>
        /// 経験値
        /// </summary>
        public int? experience { get; set; }

        /// <summary>
        /// 通常のレベル
        /// </summary>
        public int? level_normal { get; set; }

        /// <summary>
        /// スキルのレベル
        /// </summary>
        public int? level_skill { get; set; }

        /// <summary>
        /// 体力調整値
        /// </summary>
        public int? adjust_vitality { get; set; }

        /// <summary>
        /// 回復調整値
        /// </summary>
        public int? adjust_recovery { get; set; }

        /// <summary>
        /// 攻撃調整値
        /// </summary>
        public int? adjust_attack { get; set; }

        /// <summary>
        /// 有効かどうか
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// ロックされているかどうか
        /// </summary>
        public bool? is_locked { get; set; }

        /// <summary>
        /// ユーザーデータ
        /// </summary>
        public Dictionary<string, System.Object> data { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// レベル制限解放段階
        /// </summary>
        public int? limit_rate { get; set; }

        /// <summary>
        /// スフィア1(種族スフィア)
        /// </summary>
        public int? sphere1_id { get; set; }

        /// <summary>
        /// スフィア2(固有スフィア)
        /// </summary>
        public int? sphere2_id { get; set; }

        /// <summary>
        /// お気に入りフラグ
        /// </summary>
        public bool? is_favorite { get; set; }

        /// <summary>
        /// ペットマスターデータ
        /// </summary>
        public Game_Pawn_TableJson pawn { get; set; }

        /// <summary>
        /// スフィア1ユーザープロパティ
        /// </summary>
        public UserBox_UserSphere_TableJson user_sphere1 { get; set; }

        /// <summary>
        /// スフィア2ユーザープロパティ
        /// </summary>
        public UserBox_UserSphere_TableJson user_sphere2 { get; set; }

        /// <summary>
        /// 次のレベルまでの必要経験値
        /// </summary>
        public int? remain_exp_to_next_level { get; set; }

        /// <summary>
        /// 次のレベルで必要な経験値
        /// </summary>
        public int? exp_to_next_level { get; set; }

        /// <summary>
        /// このレベルで必用な経験値
        /// </summary>
        public int? exp_to_now_level { get; set; }
}
}
