/*
 * Holds a list of teams, each pairing a nullable number with a list of pawn ids; both lists start
 * null rather than empty.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class UserTeamMultiple_DataJson{
        public UserTeamMultiple_DataJson()
        {
        }
        
        
        public List<UserTeamMultiple_Teams_DataJson> teams { get; set; }
       
    }

    public class UserTeamMultiple_Teams_DataJson{
        public UserTeamMultiple_Teams_DataJson()
        {
        }
        
        
        /// <summary>
        /// The element type is int?, so individual entries can be null as well as the list itself.
        /// </summary>
        public List<int?> user_pawn_id { get; set; }
        
        public int? no { get; set; }
        
       
    }
}
