/*
 * Data shapes for one battle request entry: a BattleRequest nests the requesting user with that
 * user's own pawn, the status block and a pawn with level and vitality. Every member is nullable
 * or a reference, so anything absent from the JSON stays null.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class BattleRequest
    {
        public int? rescue_id { get; set; }
        public int? encounter_id { get; set; }
        /// <summary>
        /// Held as long?, unlike the int? ids above.
        /// </summary>
        public long? escape_at { get; set; }
        public BattleRequest_User user_data { get; set; }
        public BattleRequest_Status status { get; set; }
        public BattleRequest_Pawn pawn { get; set; }
    }

    public class BattleRequest_User
    {
        public int? user_id { get; set; }
        public string name { get; set; }
        public BattleRequest_UserPawn user_pawn { get; set; }
    }

    public class BattleRequest_UserPawn
    {
        public int? pawn_id { get; set; }
        public string name { get; set; }
        public string image { get; set; }
    }

    public class BattleRequest_Status
    {
        public int? remaining_vitality { get; set; }
        public int? rescue_count { get; set; }
        /// <summary>
        /// Nullable too, so read HasValue before treating it as false.
        /// </summary>
        public bool? is_battle { get; set; }
    }

    public class BattleRequest_Pawn
    {
        public int? pawn_id { get; set; }
        public string name { get; set; }
        public string image { get; set; }
        public int? level { get; set; }
        public int? vitality { get; set; }
    }
}
