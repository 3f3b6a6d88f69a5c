namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// クエストテーブル
    /// </summary>
    public class Game_Quest_TableJson {
        /// <summary>
        /// Shares id through updated_at with Game_QuestForPlay_TableJson, but the two are separate
        /// types, so changing a shared field in one leaves the other as it was. The URL fields are
        /// plain strings with no format check. battle_info and play_status stay null unless set, so
        /// reading a count or flag needs a null check at each level.
        /// </summary>
        public Game_Quest_TableJson() {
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
        /// 画像 (戦闘対戦画面) のURL
        /// </summary>
        public string image_battle_url { get; set; }

        /// <summary>
        /// 音楽 (通常) のURL
        /// </summary>
        public string audio_normal_url { get; set; }

        /// <summary>
        /// 音楽 (ボス) のURL
        /// </summary>
        public string audio_boss_url { get; set; }

        /// <summary>
        /// バトル情報(easy,normal,hard)
        /// </summary>
        public Game_Quest_Battle_info_TableJson battle_info { get; set; }

        /// <summary>
        /// クエストプレイ状態
        /// </summary>
        public Game_Quest_Play_status_TableJson play_status { get; set; }
}
}
