/*
 * Evolve payload: the user pawn id, the pawn id and a full pawn table row.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnSyncEvolveResultData
	{
		public int? user_pawn_id { get; set; }
		public int? pawn_id { get; set; }
		public Game_Pawn_TableJson pawn { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
