namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 残存（売却）アイテム
    /// </summary>
    public class Pool_Pool_Bonus_DataJson
    {
		/// <summary>
		/// アイテムタイプ
		/// </summary>
		public string type { get; set; }
		/// <summary>
		/// 数量
		/// </summary>
		public int? amount { get; set; }
		/// <summary>
		/// 出す確率（万分率）
		/// </summary>
		public int? rate { get; set; }
		/// <summary>
		/// typeがspheres（珠石）またはpawns（pit）の場合
		/// </summary>
		public int? item_id { get; set; }
		/// <summary>
		/// typeがpawnsの場合
		/// </summary>
		public int? level { get; set; }
	}
}
