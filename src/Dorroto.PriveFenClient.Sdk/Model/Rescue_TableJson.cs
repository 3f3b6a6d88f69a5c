namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// レスキューテーブル
    /// </summary>
    public class Rescue_TableJson {
        /// <summary>
        /// subduing is a string with no set of values fixed here. raid_event_id, encounter_id and
        /// user_id are bare IDs without nested objects. A null is_battle means unset.
        /// </summary>
        public Rescue_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// レイドイベントID
        /// </summary>
        public int? raid_event_id { get; set; }

        /// <summary>
        /// エンカウンターID
        /// </summary>
        public int? encounter_id { get; set; }

        /// <summary>
        /// ユーザーID
        /// </summary>
        public int? user_id { get; set; }

        /// <summary>
        /// バトル中かどうか
        /// </summary>
        public bool? is_battle { get; set; }

        /// <summary>
        /// 鎮圧状態
        /// </summary>
        public string subduing { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }
}
}
