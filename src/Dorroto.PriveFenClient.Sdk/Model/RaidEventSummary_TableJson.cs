namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// レイドイベントサマリーテーブル
    /// </summary>
    public class RaidEventSummary_TableJson {
        /// <summary>
        /// Every property starts null. raid_event_id and user_id are bare IDs, with no nested event
        /// or user object carried alongside them.
        /// </summary>
        public RaidEventSummary_TableJson() {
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
        /// ユーザーID
        /// </summary>
        public int? user_id { get; set; }

        /// <summary>
        /// ユーザーデータ
        /// </summary>
        public Raid_event_summary_DataJson data { get; set; }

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
