namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Bonus_Ranking_Target_DataJson
    {
		/// <summary>
		/// 指定値
		/// </summary>
		public int? level { get; set; }
		/// <summary>
		/// 設定値の最小値
		/// </summary>
		public int? minimum { get; set; }
		/// <summary>
		/// 設定値の最大値
		/// </summary>
		public int? maximum { get; set; }
	}
}
