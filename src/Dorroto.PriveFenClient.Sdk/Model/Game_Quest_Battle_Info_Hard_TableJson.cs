/*
 * Holds the battle count for the hard difficulty of a quest.
 */
namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// クエストバトル情報テーブル(hard)
    /// </summary>
    public class Game_Quest_Battle_info_Hard_TableJson {
        /// <summary>
        /// Assigns nothing, so count starts out null.
        /// </summary>
        public Game_Quest_Battle_info_Hard_TableJson() {
        }

        /// <summary>
        /// バトル数
        /// </summary>
        public int? count { get; set; }
}
}
