/*
 * One nullable flag for each colour (red, blue, green, yellow, purple) that a hard-tier condition
 * can set.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_Difficulty_Hard_Conditions_Element_DataJson
    {
		public bool? red { get; set; }
		public bool? blue { get; set; }
		public bool? green { get; set; }
		public bool? yellow { get; set; }
		public bool? purple { get; set; }
	}
}
