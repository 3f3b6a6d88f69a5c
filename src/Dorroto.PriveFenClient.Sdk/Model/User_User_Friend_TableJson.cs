/*
 * Wraps the friend list that User_User_TableJson exposes as friend, with each entry a full user
 * record.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// User_User_Friendテーブル
    /// </summary>
    public class User_User_Friend_TableJson {
        /// <summary>
        /// Leaves list null rather than empty, so check it before iterating.
        /// </summary>
        public User_User_Friend_TableJson() {
        }

        /// <summary>
        /// フレンド一覧
        /// </summary>
        public List<User_User_TableJson> list { get; set; }
}
}
