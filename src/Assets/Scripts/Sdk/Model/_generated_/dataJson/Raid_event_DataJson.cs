/*
 * The root of a raid event definition, joining its images, its audio, the enemy pawn and pool IDs,
 * its limits, the board piece rates, its conditions and its rewards.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 降臨イベント定義
    /// </summary>
    public class Raid_event_DataJson
    {
		public Raid_event_Image_DataJson image { get; set; }
		public Raid_event_Audio_DataJson audio { get; set; }
		public Raid_event_Enemy_DataJson enemy { get; set; }
		/// <summary>
		/// 制限
		/// </summary>
		public Raid_event_Limit_DataJson limit { get; set; }
		public Raid_event_Board_DataJson board { get; set; }
		public Raid_event_Conditions_DataJson conditions { get; set; }
		public Raid_event_Bonus_DataJson bonus { get; set; }
	}
}
