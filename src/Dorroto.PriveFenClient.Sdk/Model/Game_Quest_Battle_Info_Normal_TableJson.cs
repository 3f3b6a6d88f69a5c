/*
 * Holds the battle count for the normal difficulty of a quest.
 */
namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// クエストバトル情報テーブル(normal)
    /// </summary>
    public class Game_Quest_Battle_info_Normal_TableJson {
        /// <summary>
        /// Assigns nothing, so count starts out null until it is set.
        /// </summary>
        public Game_Quest_Battle_info_Normal_TableJson() {
        }

        /// <summary>
        /// バトル数
        /// </summary>
        public int? count { get; set; }
}
}
