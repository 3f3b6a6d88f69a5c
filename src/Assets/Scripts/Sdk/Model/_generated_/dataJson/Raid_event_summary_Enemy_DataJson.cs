/*
 * Holds only the enemy level in a player's event summary.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_summary_Enemy_DataJson
    {
		/// <summary>
		/// レベル
		/// </summary>
		public int? level { get; set; }
	}
}
