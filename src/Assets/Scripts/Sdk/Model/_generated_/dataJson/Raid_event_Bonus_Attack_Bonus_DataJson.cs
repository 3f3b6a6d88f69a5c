namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Bonus_Attack_Bonus_DataJson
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
		/// 珠石の種類を指定（珠石の場合のみ）
		/// </summary>
		public int? sphere_id { get; set; }
		/// <summary>
		/// 割引券の種類を指定（割引券の場合のみ）
		/// </summary>
		public int? coupon_id { get; set; }
		/// <summary>
		/// pawn（PIT）id指定（PIT獲得のみ）
		/// </summary>
		public int? pawn_id { get; set; }
		/// <summary>
		/// pawn（PIT）のレベル（PIT獲得のみ）
		/// </summary>
		public int? level_normal { get; set; }
		public Raid_event_Bonus_Attack_Bonus_Adjust_DataJson adjust { get; set; }
	}
}
