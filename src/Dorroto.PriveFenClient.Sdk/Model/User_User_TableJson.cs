namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ユーザテーブル
    /// </summary>
    public class User_User_TableJson {
        /// <summary>
        /// data, pawn, team, team_leader and friend are nested objects that stay null unless set.
        /// friend_count is a field of its own and is not computed from friend.list, so the two can
        /// differ. team_leader is a UserBox_UserPawn_TableJson row, with no separate leader ID
        /// field here. device_token, udid and account_code_for_eps are plain strings with no format
        /// check.
        /// </summary>
        public User_User_TableJson() {
        }

        /// <summary>
        /// ID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// ユーザ名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// ユーザコード(フレンドコード)
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// デバイストークン
        /// </summary>
        public string device_token { get; set; }

        /// <summary>
        /// バンドルID
        /// </summary>
        public string bundle_id { get; set; }

        /// <summary>
        /// UDID
        /// </summary>
        public string udid { get; set; }

        /// <summary>
        /// OSType
        /// </summary>
        public string os_type { get; set; }

        /// <summary>
        /// デバイス名
        /// </summary>
        public string device_name { get; set; }

        /// <summary>
        /// OSバージョン
        /// </summary>
        public string os_version { get; set; }

        /// <summary>
        /// 引き継ぎコード
        /// </summary>
        public string account_code_for_eps { get; set; }

        /// <summary>
        /// 通知を受け取るか
        /// </summary>
        public bool? allow_notification { get; set; }

        /// <summary>
        /// チュートリアル進捗度
        /// </summary>
        public int? tutorial_progress { get; set; }

        /// <summary>
        /// テストデータかどうか
        /// </summary>
        public bool? is_test { get; set; }

        /// <summary>
        /// 有効かどうか
        /// </summary>
        public bool? is_active { get; set; }

        /// <summary>
        /// 登録日時
        /// </summary>
        public long? created_at { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        public long? updated_at { get; set; }

        /// <summary>
        /// UserData
        /// </summary>
        public User_UserData_TableJson data { get; set; }

        /// <summary>
        /// ユーザーペット一覧データ
        /// </summary>
        public User_User_Pawn_TableJson pawn { get; set; }

        /// <summary>
        /// チーム一覧データ
        /// </summary>
        public User_User_Team_TableJson team { get; set; }

        /// <summary>
        /// リーダーユーザーペットデータ
        /// </summary>
        public UserBox_UserPawn_TableJson team_leader { get; set; }

        /// <summary>
        /// フレンド一覧データ
        /// </summary>
        public User_User_Friend_TableJson friend { get; set; }

        /// <summary>
        /// フレンド数
        /// </summary>
        public int? friend_count { get; set; }

        /// <summary>
        /// サインイン日時
        /// </summary>
        public long? signed_at { get; set; }
}
}
