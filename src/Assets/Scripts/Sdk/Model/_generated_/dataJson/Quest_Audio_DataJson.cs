/*
 * Holds two audio strings for a quest, one named normal and one named boss.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_Audio_DataJson
    {
		public string normal { get; set; }
		public string boss { get; set; }
	}
}
