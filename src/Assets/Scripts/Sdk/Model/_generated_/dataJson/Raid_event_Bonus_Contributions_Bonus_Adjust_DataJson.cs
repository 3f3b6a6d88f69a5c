namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Bonus_Contributions_Bonus_Adjust_DataJson
    {
		/// <summary>
		/// 攻撃力の調整値
		/// </summary>
		public int? attack { get; set; }
		/// <summary>
		/// 回復力の調整値
		/// </summary>
		public int? recovery { get; set; }
		/// <summary>
		/// 体力の調整値
		/// </summary>
		public int? vitality { get; set; }
	}
}
