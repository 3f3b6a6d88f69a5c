/*
 * Raid event conditions: an optional detail text plus element and race flags, laid out like the
 * quest difficulty conditions.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Conditions_DataJson
    {
		/// <summary>
		/// 補足内容を掲示する場合のテキスト
		/// </summary>
		public string detail { get; set; }
		public Raid_event_Conditions_Element_DataJson element { get; set; }
		public Raid_event_Conditions_Race_DataJson race { get; set; }
	}
}
