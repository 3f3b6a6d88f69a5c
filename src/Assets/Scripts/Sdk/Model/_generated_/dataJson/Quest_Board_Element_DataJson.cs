/*
 * Six nullable integers, one for each of the five colours and one for heal, read from the quest
 * board data.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_Board_Element_DataJson
    {
		public int? red { get; set; }
		public int? blue { get; set; }
		public int? green { get; set; }
		public int? yellow { get; set; }
		public int? purple { get; set; }
		public int? heal { get; set; }
	}
}
