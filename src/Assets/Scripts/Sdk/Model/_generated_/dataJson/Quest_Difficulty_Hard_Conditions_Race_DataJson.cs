/*
 * One nullable flag for each race (spirit, divine_beast, magical_beast, dragon) that a hard-tier
 * condition can set.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_Difficulty_Hard_Conditions_Race_DataJson
    {
		public bool? spirit { get; set; }
		public bool? divine_beast { get; set; }
		public bool? magical_beast { get; set; }
		public bool? dragon { get; set; }
	}
}
