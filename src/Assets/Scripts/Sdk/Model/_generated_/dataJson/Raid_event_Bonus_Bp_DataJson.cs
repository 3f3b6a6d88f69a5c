namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// BP獲得・増減
    /// </summary>
    public class Raid_event_Bonus_Bp_DataJson
    {
		/// <summary>
		/// BP増減2回戦目
		/// </summary>
		public Raid_event_Bonus_Bp_Two_DataJson two { get; set; }
		/// <summary>
		/// BP増減3回戦目
		/// </summary>
		public Raid_event_Bonus_Bp_Three_DataJson three { get; set; }
	}
}
