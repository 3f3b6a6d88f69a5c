/*
 * Holds one battle log row as mutable properties; data nests its own type, and every property
 * starts null until it is set.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Battlelog_TableJson{
        public Battlelog_TableJson()
        {
        }
        
        
        public int? id { get; set; }
        
        public int? encounter_id { get; set; }

        public Battlelog_DataJson data { get; set; }

        public long? created_at { get; set; }

        public string time { get; set; }
       
    }
}
