/*
 * Request for dorroto.gift.userPawnSync.evolve, answered by DorrotoGiftUserPawnSyncEvolveResponse.
 * It carries a user_id, a single user_pawn_id and a user_pawn_id_list, and because the constructor
 * sets nothing, every field starts null.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Collections.Generic;

	public class DorrotoGiftUserPawnSyncEvolveRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserPawnSyncEvolveRequest()
		{
		}
	
		public static readonly string PROCEDURE = "dorroto.gift.userPawnSync.evolve";
		public override string GetProcedure() {
			return PROCEDURE;
		}
		
		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserPawnSyncEvolveResponse);
		}
		
		public int? user_id { get; set; }
		public int? user_pawn_id { get; set; }
		public List<Int32> user_pawn_id_list { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
