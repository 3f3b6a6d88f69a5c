namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ユーザーペットブックテーブル
    /// </summary>
    public class UserBox_UserPawnBook_TableJson {
        /// <summary>
        /// status is a free string, and no set of values is fixed here. pawn_id is a bare ID with
        /// no nested pawn object.
        /// </summary>
        public UserBox_UserPawnBook_TableJson() {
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
        /// ペットID
        /// </summary>
        public int? pawn_id { get; set; }

        /// <summary>
        /// ユーザーのペットブックに対するステータス
        /// </summary>
        public string status { get; set; }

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
