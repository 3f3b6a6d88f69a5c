namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// 商品テーブル(アプリ内課金商品, ゲーム内課金商品, 限定ショップなど)
    /// </summary>
    public class Product_TableJson {
        /// <summary>
        /// shop_type and account_type are plain strings. The values listed in their docs are not
        /// enforced by the type, so an unlisted value is kept as given. limited_end_at and
        /// shop_activity_amount sit beside the nested shop_activity, which has its own
        /// limited_end_at and amount. Nothing here keeps the two copies equal, and shop_activity
        /// may be null.
        /// </summary>
        public Product_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// ショップタイプ ("app", "game", "limited", "decoration")
        /// </summary>
        public string shop_type { get; set; }

        /// <summary>
        /// 課金コイン ("free" or "purchase")
        /// </summary>
        public string account_type { get; set; }

        /// <summary>
        /// 商品名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// アプリ内課金用商品キー
        /// </summary>
        public string iap_code { get; set; }

        /// <summary>
        /// 価格
        /// </summary>
        public int? price { get; set; }

        /// <summary>
        /// 説明文
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// ユーザーデータ
        /// </summary>
        public Product_DataJson data { get; set; }

        /// <summary>
        /// デコレーション
        /// </summary>
        public string decoration { get; set; }

        /// <summary>
        /// 有効かどうか
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// テストデータかどうか
        /// </summary>
        public bool? is_test { get; set; }

        /// <summary>
        /// メモ
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// 期間限定判定(終了日時)
        /// </summary>
        public long? limited_end_at { get; set; }

        /// <summary>
        /// ショップアクティビティの累計ポイント
        /// </summary>
        public int? shop_activity_amount { get; set; }

        /// <summary>
        /// GIFTランク
        /// </summary>
        public string gift_rank { get; set; }

        /// <summary>
        /// 商品名(Name取得)
        /// </summary>
        public string name_text { get; set; }

        /// <summary>
        /// 説明文(Description取得)
        /// </summary>
        public string description_text { get; set; }

        /// <summary>
        /// ショップアクティビティ
        /// </summary>
        public Product_Shop_activity_TableJson shop_activity { get; set; }
}
}
