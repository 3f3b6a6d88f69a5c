/*
 * Encounter data splits into the enemy's base numbers and a status part with remaining vitality
 * and an update count. Every number is nullable, so a missing value stays null instead of becoming
 * zero.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Encounter_DataJson
    {
		public Encounter_Enemy_DataJson enemy { get; set; }
		public Encounter_Status_DataJson status { get; set; }
	}

    public class Encounter_Enemy_DataJson
    {
		public int? level { get; set; }
		public int? vitality { get; set; }
		public int? attack { get; set; }
		public int? defence { get; set; }
	}

    public class Encounter_Status_DataJson
    {
		public int? remaining_vitality { get; set; }
		public string subduing { get; set; }
		public int? vitality_update_count { get; set; }
	}
}
