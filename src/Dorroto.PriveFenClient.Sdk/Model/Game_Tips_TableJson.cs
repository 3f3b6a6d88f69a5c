namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// コラムテーブル
    /// </summary>
    public class Game_Tips_TableJson {
        /// <summary>
        /// A flat record with no nested objects. is_active and is_test are bool?, so a missing flag
        /// is null and needs a check before being read as false.
        /// </summary>
        public Game_Tips_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// タイトル
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 説明文
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// 有効フラグ
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// テストデータ
        /// </summary>
        public bool? is_test { get; set; }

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
