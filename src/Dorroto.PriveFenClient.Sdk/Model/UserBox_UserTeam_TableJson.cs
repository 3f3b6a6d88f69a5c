using System;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ユーザーチームテーブル
    /// </summary>
    public class UserBox_UserTeam_TableJson {
        /// <summary>
        /// no and position are plain int? values, with no range checked here. user_pawn_id and the
        /// nested user_pawn are separate fields, so user_pawn may be null or hold a different id.
        /// </summary>
        public UserBox_UserTeam_TableJson() {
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
        /// ユーザーペットテーブルのID
        /// </summary>
        public int? user_pawn_id { get; set; }

        /// <summary>
        /// チームの番号
        /// </summary>
        public int? no { get; set; }

        /// <summary>
        /// 配置
        /// </summary>
        public int? position { get; set; }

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
        /// ユーザーペットテーブル
        /// </summary>
        public UserBox_UserPawn_TableJson user_pawn { get; set; }
}
}
