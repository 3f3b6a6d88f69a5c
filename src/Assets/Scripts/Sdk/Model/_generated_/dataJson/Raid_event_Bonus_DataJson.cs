using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Bonus_DataJson
    {
		/// <summary>
		/// BP獲得・増減
		/// </summary>
		public Raid_event_Bonus_Bp_DataJson bp { get; set; }
		/// <summary>
		/// 攻略報酬獲得
		/// </summary>
		public List<Raid_event_Bonus_Attack_DataJson> attack { get; set; }
		/// <summary>
		/// 貢献獲得
		/// </summary>
		public List<Raid_event_Bonus_Contributions_DataJson> contributions { get; set; }
		/// <summary>
		/// 順位獲得
		/// </summary>
		public List<Raid_event_Bonus_Ranking_DataJson> ranking { get; set; }
	}
}
