/*
 * Wraps the list of user pawn records that User_User_TableJson exposes as pawn.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// User_User_Pawnテーブル
    /// </summary>
    public class User_User_Pawn_TableJson {
        /// <summary>
        /// Leaves list null rather than empty, so check it before iterating.
        /// </summary>
        public User_User_Pawn_TableJson() {
        }

        /// <summary>
        /// ユーザーペット一覧データ
        /// </summary>
        public List<UserBox_UserPawn_TableJson> list { get; set; }
}
}
