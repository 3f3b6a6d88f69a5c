/*
 * One contribution reward tier: its ID and name, a target given as a level or as a minimum and a
 * maximum, and the list of bonuses it grants.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 貢献獲得
    /// </summary>
    public class Raid_event_Bonus_Contributions_DataJson
    {
		/// <summary>
		/// 貢献付与ID
		/// </summary>
		public int? id { get; set; }
		/// <summary>
		/// 付与名称
		/// </summary>
		public string name { get; set; }
		public Raid_event_Bonus_Contributions_Target_DataJson target { get; set; }
		public List<Raid_event_Bonus_Contributions_Bonus_DataJson> bonus { get; set; }
	}
}
