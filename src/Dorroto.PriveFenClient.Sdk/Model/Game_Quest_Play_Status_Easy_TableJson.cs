namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// クエストプレイ状態テーブル(easy)
    /// </summary>
    public class Game_Quest_Play_status_Easy_TableJson {
        /// <summary>
        /// is_played and is_clear are bool?, so an unset flag is null rather than false.
        /// </summary>
        public Game_Quest_Play_status_Easy_TableJson() {
        }

        /// <summary>
        /// プレイ済みフラグ
        /// </summary>
        public bool? is_played { get; set; }

        /// <summary>
        /// クリアフラグ
        /// </summary>
        public bool? is_clear { get; set; }
}
}
