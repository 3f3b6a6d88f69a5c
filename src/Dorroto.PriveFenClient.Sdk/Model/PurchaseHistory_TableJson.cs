namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// 課金履歴テーブル
    /// </summary>
    public class PurchaseHistory_TableJson {
        /// <summary>
        /// Has created_at but no updated_at. data_json is typed object, so its shape is not fixed
        /// here and its runtime type needs checking before use. amount and price are independent
        /// int? fields.
        /// </summary>
        public PurchaseHistory_TableJson() {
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
        /// 商品ID
        /// </summary>
        public int? product_id { get; set; }

        /// <summary>
        /// OSType
        /// </summary>
        public string os_type { get; set; }

        /// <summary>
        /// アイテム種別
        /// </summary>
        public string item_type { get; set; }

        /// <summary>
        /// 製品数
        /// </summary>
        public int? amount { get; set; }

        /// <summary>
        /// 価格
        /// </summary>
        public int? price { get; set; }

        /// <summary>
        /// トランザクションID(課金用)
        /// </summary>
        public string transaction_id { get; set; }

        /// <summary>
        /// ユーザーデータ
        /// </summary>
        public object data_json { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }
}
}
