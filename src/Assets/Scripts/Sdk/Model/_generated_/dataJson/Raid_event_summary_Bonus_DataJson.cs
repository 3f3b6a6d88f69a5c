/*
 * Lists the attack, contribution and ranking rewards a player received in an event; each entry
 * records a bonus ID, an encounter ID, the time and a name.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_summary_Bonus_DataJson
    {
		/// <summary>
		/// 攻略報酬付与
		/// </summary>
		public List<Raid_event_summary_Bonus_Attack_DataJson> attack { get; set; }
		/// <summary>
		/// 貢献賞付与
		/// </summary>
		public List<Raid_event_summary_Bonus_Contributions_DataJson> contributions { get; set; }
		/// <summary>
		/// 順位賞付与
		/// </summary>
		public List<Raid_event_summary_Bonus_Ranking_DataJson> ranking { get; set; }
	}
}
