using System;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ショップアクティビティ(購入数, 期間限定情報など)
    /// </summary>
    public class Product_Shop_activity_TableJson {
        /// <summary>
        /// data is an untyped string-keyed dictionary, so its values come back as System.Object and
        /// need casting. limited_start_at and limited_end_at are independent long? values. Nothing
        /// here checks that start comes before end or that either one is set.
        /// </summary>
        public Product_Shop_activity_TableJson() {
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
        /// 累計ポイント
        /// </summary>
        public int? amount { get; set; }

        /// <summary>
        /// 期間限定判定(開始日時)
        /// </summary>
        public long? limited_start_at { get; set; }

        /// <summary>
        /// 期間限定判定(終了日時)
        /// </summary>
        public long? limited_end_at { get; set; }

        /// <summary>
        /// ユーザプロパティ
        /// </summary>
        public Dictionary<string, System.Object> data { get; set; }

        /// <summary>
        /// 最終購入日時タイムスタンプ
        /// </summary>
        public long? last_buy_at { get; set; }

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
