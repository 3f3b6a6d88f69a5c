namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// ストーリープレイ状態テーブル
    /// </summary>
    public class Game_Story_Play_status_TableJson {
        /// <summary>
        /// Holds the same three flags as the top level of Game_Quest_Play_status_TableJson, but
        /// with no per-difficulty detail.
        /// </summary>
        public Game_Story_Play_status_TableJson() {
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
}
}
