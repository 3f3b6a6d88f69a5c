namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// クエストプレイ状態テーブル(easy,normal,hard)
    /// </summary>
    public class Game_Quest_Play_status_TableJson {
        /// <summary>
        /// The top-level is_clear is a field of its own. Nothing here derives it from the is_clear
        /// flags on easy, normal or hard, and any difficulty object may be null.
        /// </summary>
        public Game_Quest_Play_status_TableJson() {
        }

        /// <summary>
        /// 新規フラグ
        /// </summary>
        public bool? is_new { get; set; }

        /// <summary>
        /// クリアフラグ
        /// </summary>
        public bool? is_clear { get; set; }

        /// <summary>
        /// 有効フラグ
        /// </summary>
        public bool? is_valid { get; set; }

        /// <summary>
        /// クエストeasy難易度のプレイ状態
        /// </summary>
        public Game_Quest_Play_status_Easy_TableJson easy { get; set; }

        /// <summary>
        /// クエストnormal難易度のプレイ状態
        /// </summary>
        public Game_Quest_Play_status_Normal_TableJson normal { get; set; }

        /// <summary>
        /// クエストhard難易度のプレイ状態
        /// </summary>
        public Game_Quest_Play_status_Hard_TableJson hard { get; set; }
}
}
