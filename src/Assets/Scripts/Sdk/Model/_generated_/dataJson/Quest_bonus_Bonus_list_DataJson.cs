/*
 * One bonus entry: a type string with an amount, an item ID and a level.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_bonus_Bonus_list_DataJson
    {
		public string type { get; set; }
		public int? amount { get; set; }
		public int? item_id { get; set; }
		public int? level { get; set; }
	}
}
