/*
 * Login bonus data is a list of days, each holding its own list of bonuses described by type,
 * amount and item id. Unset lists stay null.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Login_bonus_DataJson
    {
		public List<Login_bonus_Bonus_list_DataJson> bonus_list { get; set; }
	}

    public class Login_bonus_Bonus_list_DataJson
    {
		public int? day { get; set; }
		public List<Login_bonus_Bonus_list_Bonus_DataJson> bonus { get; set; }
	}

    public class Login_bonus_Bonus_list_Bonus_DataJson
    {
		public string type { get; set; }
		public int? amount { get; set; }
		public int? item_id { get; set; }
	}
}
