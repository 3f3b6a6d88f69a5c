/*
 * A mission has a description and a gift box list. Each gift has a type string plus a nullable
 * amount and item id.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Mission_DataJson
    {
		public string description { get; set; }
		public List<Mission_Gift_box_DataJson> gift_box { get; set; }
	}

    public class Mission_Gift_box_DataJson
    {
		public string type { get; set; }
		public int? amount { get; set; }
		public int? item_id { get; set; }
	}
}
