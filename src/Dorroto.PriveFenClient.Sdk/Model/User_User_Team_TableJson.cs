/*
 * Wraps the team rows that User_User_TableJson exposes as team, each linking one user pawn.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// User_User_Teamテーブル
    /// </summary>
    public class User_User_Team_TableJson {
        /// <summary>
        /// Leaves list null rather than empty, so check it before iterating.
        /// </summary>
        public User_User_Team_TableJson() {
        }

        /// <summary>
        /// チーム一覧データ
        /// </summary>
        public List<UserBox_UserTeam_TableJson> list { get; set; }
}
}
