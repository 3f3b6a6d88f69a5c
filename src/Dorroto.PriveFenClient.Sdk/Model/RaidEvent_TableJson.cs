namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// レイドイベントテーブル
    /// </summary>
    public class RaidEvent_TableJson {
        /// <summary>
        /// start_at and end_at are independent long? values, and nothing here checks their order.
        /// is_active is a separate flag and is not derived from them. The three URL fields are
        /// plain strings with no format check.
        /// </summary>
        public RaidEvent_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// イベント名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 現在実施中かどうか
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// テストデータかどうか
        /// </summary>
        public bool? is_test { get; set; }

        /// <summary>
        /// 開始日時
        /// </summary>
        public long? start_at { get; set; }

        /// <summary>
        /// 終了日時
        /// </summary>
        public long? end_at { get; set; }

        /// <summary>
        /// ユーザーデータ
        /// </summary>
        public Raid_event_DataJson data { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// 画像 (トップ画面) のURL
        /// </summary>
        public string image_top_url { get; set; }

        /// <summary>
        /// 画像 (戦闘対戦画面) のURL
        /// </summary>
        public string image_battle_url { get; set; }

        /// <summary>
        /// 音声 (メイン音声) のURL
        /// </summary>
        public string audio_main_url { get; set; }
}
}
