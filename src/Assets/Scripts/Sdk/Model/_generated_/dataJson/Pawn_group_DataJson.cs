/*
 * Flags for the limit-up and skill-up groups, plus a nested limit bonus with a type and an item
 * id.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Pawn_group_DataJson
    {
		public bool? is_limitup_group { get; set; }
		public bool? is_skillup_group { get; set; }
		public Pawn_group_Limit_bonus_DataJson limit_bonus { get; set; }
	}

    public class Pawn_group_Limit_bonus_DataJson
    {
		public string type { get; set; }
		public int? item_id { get; set; }
	}
}
