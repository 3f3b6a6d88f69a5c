/*
 * Holds the one main audio string for a raid event.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Audio_DataJson
    {
		public string main { get; set; }
	}
}
