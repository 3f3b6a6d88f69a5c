using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// クエストテーブル
    /// </summary>
    public class Game_QuestForPlay_TableJson {
        /// <summary>
        /// Shares id through updated_at with Game_Quest_TableJson. In place of URLs, battle_info
        /// and play_status, it carries the battle list and one episode. Every property starts null,
        /// and a null battle list is not the same as an empty one.
        /// </summary>
        public Game_QuestForPlay_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// クエスト番号（二桁） (series for creator)
        /// </summary>
        public int? no { get; set; }

        /// <summary>
        /// ステージ番号（二桁） (episode for creator)
        /// </summary>
        public int? stage_number { get; set; }

        /// <summary>
        /// エピソードのID
        /// </summary>
        public int? episode_id { get; set; }

        /// <summary>
        /// 有効かどうか
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// テストデータかどうか
        /// </summary>
        public bool? is_test { get; set; }

        /// <summary>
        /// データ
        /// </summary>
        public Quest_DataJson data { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// クエストに関連したバトル一覧
        /// </summary>
        public List<Game_Battle_TableJson> battle { get; set; }

        /// <summary>
        /// クエストのエピソード情報
        /// </summary>
        public Game_Episode_TableJson episode { get; set; }
}
}
