using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ストーリーテーブル
    /// </summary>
    public class Game_Story_TableJson {
        /// <summary>
        /// episode here is a list of Game_Episode_TableJson, whereas Game_QuestForPlay_TableJson
        /// holds a single episode object under the same name. A null list and an empty list are
        /// distinct, and play_status may be null.
        /// </summary>
        public Game_Story_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// シリーズ番号（２桁）
        /// </summary>
        public int? no { get; set; }

        /// <summary>
        /// シリーズ名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 有効かどうか
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// テストデータかどうか
        /// </summary>
        public bool? is_test { get; set; }

        /// <summary>
        /// ユーザーデータ
        /// </summary>
        public Story_DataJson data { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// シリーズに関連するエピソード一覧
        /// </summary>
        public List<Game_Episode_TableJson> episode { get; set; }

        /// <summary>
        /// ストーリープレイ状態
        /// </summary>
        public Game_Story_Play_status_TableJson play_status { get; set; }
}
}
