namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Bonus_Ranking_Bonus_DataJson
    {
		/// <summary>
		/// ボーナスの種類を指定
		/// </summary>
		public string type { get; set; }
		/// <summary>
		/// 獲得数
		/// </summary>
		public int? amount { get; set; }
		/// <summary>
		/// typeが「珠石」の場合、設定する
		/// </summary>
		public int? sphere_id { get; set; }
		/// <summary>
		/// typeが「割引券」の場合、設定する
		/// </summary>
		public int? coupon_id { get; set; }
		public int? pawn_id { get; set; }
		public int? level_normal { get; set; }
		public Raid_event_Bonus_Ranking_Bonus_Adjust_DataJson adjust { get; set; }
	}
}
