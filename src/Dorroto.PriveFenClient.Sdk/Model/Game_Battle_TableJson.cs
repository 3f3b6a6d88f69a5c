/*
 * Holds one battle row made of nullable ids, difficulty, timestamps, a nested data object and a
 * list of pool entries; every property, the list included, starts null rather than empty.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Game_Battle_TableJson{
        public Game_Battle_TableJson()
        {
        }
        
        
        public int? id { get; set; }
        
        public int? no { get; set; }
        
        public int? quest_id { get; set; }
                
        public int? pool_id { get; set; }

        public string difficulty { get; set; }

        public Battle_DataJson data { get; set; }

        public long? created_at { get; set; }

        public long? updated_at { get; set; }


        /// <summary>
        /// pool_id and this list are separate properties that nothing here ties together, so each
        /// must be set on its own.
        /// </summary>
        public List<Game_PoolForBattle_TableJson> pool { get; set; }
       
    }
}
