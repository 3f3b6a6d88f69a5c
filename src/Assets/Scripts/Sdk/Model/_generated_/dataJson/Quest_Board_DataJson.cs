/*
 * Wraps one element object that holds a quest board's integer value for each colour.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_Board_DataJson
    {
		public Quest_Board_Element_DataJson element { get; set; }
	}
}
