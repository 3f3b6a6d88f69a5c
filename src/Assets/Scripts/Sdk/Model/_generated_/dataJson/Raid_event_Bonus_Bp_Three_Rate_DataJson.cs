namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// BP増減割合
    /// </summary>
    public class Raid_event_Bonus_Bp_Three_Rate_DataJson
    {
		/// <summary>
		/// 体力の増減割合
		/// </summary>
		public int? vitality { get; set; }
		/// <summary>
		/// 攻撃力の増減割合
		/// </summary>
		public int? attack { get; set; }
	}
}
