/*
 * Groups the easy, normal and hard battle count holders that Game_Quest_TableJson exposes as
 * battle_info.
 */
namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// クエストバトル情報テーブル(easy,normal,hard)
    /// </summary>
    public class Game_Quest_Battle_info_TableJson {
        /// <summary>
        /// Leaves all three difficulty entries null, so a caller reading a count must check both
        /// the entry and its count.
        /// </summary>
        public Game_Quest_Battle_info_TableJson() {
        }

        /// <summary>
        /// クエストeasy難易度
        /// </summary>
        public Game_Quest_Battle_info_Easy_TableJson easy { get; set; }

        /// <summary>
        /// クエストNormal難易度
        /// </summary>
        public Game_Quest_Battle_info_Normal_TableJson normal { get; set; }

        /// <summary>
        /// クエストhard難易度
        /// </summary>
        public Game_Quest_Battle_info_Hard_TableJson hard { get; set; }
}
}
