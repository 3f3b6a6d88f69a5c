/*
 * Data shapes for one recording entry and the pawn it refers to; every member is nullable or a
 * reference, so fields missing from the JSON stay null.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Recording
    {
        public int? encounter_id { get; set; }
        /// <summary>
        /// Kept as a string, not a number, so any parsing is up to the caller.
        /// </summary>
        public string end_at { get; set; }
        public bool? is_encounter { get; set; }
        public string user_name { get; set; }
        public string subduing { get; set; }
        public int? rescue_count { get; set; }
        public int? contributions { get; set; }
        public int? damage { get; set; }
        public RecordingBoss pawn { get; set; }
    }

    public class RecordingBoss
    {
        public int? pawn_id { get; set; }
        public string name { get; set; }
        public string image { get; set; }
        public int? level { get; set; }
    }
}
