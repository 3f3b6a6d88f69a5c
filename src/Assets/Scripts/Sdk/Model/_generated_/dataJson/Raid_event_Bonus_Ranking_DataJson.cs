using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 順位獲得
    /// </summary>
    public class Raid_event_Bonus_Ranking_DataJson
    {
		/// <summary>
		/// 報酬付与ID
		/// </summary>
		public int? id { get; set; }
		/// <summary>
		/// 付与名称
		/// </summary>
		public string name { get; set; }
		public Raid_event_Bonus_Ranking_Target_DataJson target { get; set; }
		public List<Raid_event_Bonus_Ranking_Bonus_DataJson> bonus { get; set; }
	}
}
