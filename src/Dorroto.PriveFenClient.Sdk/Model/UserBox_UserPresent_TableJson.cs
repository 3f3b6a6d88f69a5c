using System;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ユーザプレゼントテーブル
    /// </summary>
    public class UserBox_UserPresent_TableJson {
        /// <summary>
        /// Close to UserBox_UserGift_TableJson, but without type, the to/from user objects or most
        /// timestamps. Acceptance is shown by is_accept plus granted_at, and nothing here ties the
        /// two together. data values come back as System.Object.
        /// </summary>
        public UserBox_UserPresent_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// プレゼントを受け取るユーザーID
        /// </summary>
        public int? user_id { get; set; }

        /// <summary>
        /// プレゼントを送付したユーザーID
        /// </summary>
        public int? from_user_id { get; set; }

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
        /// ユーザプロパティ
        /// </summary>
        public Dictionary<string, System.Object> data { get; set; }

        /// <summary>
        /// メッセージ
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 受取状態
        /// </summary>
        public bool? is_accept { get; set; }

        /// <summary>
        /// 受信日時
        /// </summary>
        public long? granted_at { get; set; }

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
