namespace Dorroto.PriveFenClient.Sdk.Model {
    /// <summary>
    /// クエストプレイ状態テーブル(normal)
    /// </summary>
    public class Game_Quest_Play_status_Normal_TableJson {
        /// <summary>
        /// is_played and is_clear are bool?, so an unset flag is null and not the same as false.
        /// </summary>
        public Game_Quest_Play_status_Normal_TableJson() {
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
