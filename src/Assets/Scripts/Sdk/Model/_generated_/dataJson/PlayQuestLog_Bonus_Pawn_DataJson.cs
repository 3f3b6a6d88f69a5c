namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クエストの報酬を獲得した場合に呼ばれます（Pawn用）
    /// </summary>
    public class PlayQuestLog_Bonus_Pawn_DataJson
    {
		/// <summary>
		/// 助っ人に設定した場合はtrue、通常所持の場合はfalse
		/// </summary>
		public bool? is_helper { get; set; }
		/// <summary>
		/// 通常時のレベル
		/// </summary>
		public int? level_normal { get; set; }
		/// <summary>
		/// ピットマスターデータのID
		/// </summary>
		public int? pawn_id { get; set; }
	}
}
