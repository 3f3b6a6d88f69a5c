namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// クエスト倍率テーブル(ボーナスクエスト)
    /// </summary>
    public class Game_Quest_bonus_TableJson {
        /// <summary>
        /// Every property starts null. data is typed Quest_bonus_DataJson, and created_at and
        /// updated_at are long? values with no unit fixed here.
        /// </summary>
        public Game_Quest_bonus_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// 倍率名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 倍率各種データ(JSON)
        /// </summary>
        public Quest_bonus_DataJson data { get; set; }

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
