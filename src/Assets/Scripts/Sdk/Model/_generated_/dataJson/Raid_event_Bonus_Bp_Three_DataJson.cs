namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// BP増減3回戦目
    /// </summary>
    public class Raid_event_Bonus_Bp_Three_DataJson
    {
		/// <summary>
		/// BP増減ボーナスメッセージ
		/// </summary>
		public string message { get; set; }
		/// <summary>
		/// BP増減割合
		/// </summary>
		public Raid_event_Bonus_Bp_Three_Rate_DataJson rate { get; set; }
	}
}
