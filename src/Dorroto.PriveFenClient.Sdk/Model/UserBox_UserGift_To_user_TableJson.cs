namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ユーザーギフト送信先情報テーブル
    /// </summary>
    public class UserBox_UserGift_To_user_TableJson {
        /// <summary>
        /// Mirrors UserBox_UserGift_From_user_TableJson and is used as to_user on a gift. The two
        /// types are not interchangeable.
        /// </summary>
        public UserBox_UserGift_To_user_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// ユーザー名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// コード情報
        /// </summary>
        public string code { get; set; }
}
}
