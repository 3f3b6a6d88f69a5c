/*
 * Strengthen payload: ids, pawn rows under before and after, a level_up flag, a success string and
 * an optional limit100 block.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnSyncStrengthenResultData
	{
		public int? id { get; set; }
		public int? user_pawn_id { get; set; }
		public int? pawn_id { get; set; }
		public UserBox_UserPawn_TableJson before { get; set; }
		public bool? level_up { get; set; }
		public UserBox_UserPawn_TableJson after { get; set; }
		public string success { get; set; }
		public GiftPawnSyncStrengthen_Limit100 limit100 { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
