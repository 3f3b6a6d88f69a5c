/*
 * Holds the one battle image string for a quest.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_Image_DataJson
    {
		public string battle { get; set; }
	}
}
