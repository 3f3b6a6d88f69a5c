using System;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ユーザーギフトテーブル
    /// </summary>
    public class UserBox_UserGift_TableJson {
        /// <summary>
        /// Carries both from_user_id and the nested from_user, plus to_user with no matching ID
        /// field. Nothing here keeps from_user.id equal to from_user_id. type and item_type are
        /// plain strings, so values outside those listed are kept as given. data holds
        /// System.Object values that need casting. The seven timestamps are independent long?
        /// values, with no order checked between them.
        /// </summary>
        public UserBox_UserGift_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// ギフトを受け取ったユーザID
        /// </summary>
        public int? user_id { get; set; }

        /// <summary>
        /// プレゼントした送付者ID
        /// </summary>
        public int? from_user_id { get; set; }

        /// <summary>
        /// ギフトの種類 ("app", "user", "system", "operator")
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// ギフトの発送元種別
        /// </summary>
        public string source_type { get; set; }

        /// <summary>
        /// ギフトの発送元テーブルのID
        /// </summary>
        public int? source_id { get; set; }

        /// <summary>
        /// アイテム種別 ("bp", "item")
        /// </summary>
        public string item_type { get; set; }

        /// <summary>
        /// アイテムID
        /// </summary>
        public int? item_id { get; set; }

        /// <summary>
        /// ギフト数
        /// </summary>
        public int? amount { get; set; }

        /// <summary>
        /// ユーザープロパティ
        /// </summary>
        public Dictionary<string, System.Object> data { get; set; }

        /// <summary>
        /// メッセージ
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 利用状況 (1：利用済, 0：未利用)
        /// </summary>
        public bool? is_used { get; set; }

        /// <summary>
        /// 入手日時
        /// </summary>
        public long? added_at { get; set; }

        /// <summary>
        /// 受信日時
        /// </summary>
        public long? received_at { get; set; }

        /// <summary>
        /// 送信日時
        /// </summary>
        public long? sent_at { get; set; }

        /// <summary>
        /// 使用日時
        /// </summary>
        public long? used_at { get; set; }

        /// <summary>
        /// 閲覧日時
        /// </summary>
        public long? read_at { get; set; }

        /// <summary>
        /// 有効期限
        /// </summary>
        public long? expired_at { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// GIFTポイント
        /// </summary>
        public int? gift_point { get; set; }

        /// <summary>
        /// 送付したユーザー名, コード情報
        /// </summary>
        public UserBox_UserGift_From_user_TableJson from_user { get; set; }

        /// <summary>
        /// 送付先のユーザー名, コード情報
        /// </summary>
        public UserBox_UserGift_To_user_TableJson to_user { get; set; }

        /// <summary>
        /// クーポン情報
        /// </summary>
        public Coupon_Coupon_TableJson coupon { get; set; }

        /// <summary>
        /// Like coupon, campaign_item is a nested object that stays null unless set. The two are
        /// independent of each other.
        /// </summary>
        public Coupon_Campaign_Item_TableJson campaign_item { get; set; }
}
}
