/*
 * Request for dorroto.gift.userPawnSync.strengthen, answered by
 * DorrotoGiftUserPawnSyncStrengthenResponse. It names a user, one user_pawn_id and a
 * user_pawn_id_list, plus three optional with_ flags.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Collections.Generic;

	public class DorrotoGiftUserPawnSyncStrengthenRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserPawnSyncStrengthenRequest()
		{	
			// Only with_skill gets a default, false; with_pawn_data and with_user_sphere_data
			// start null unless a caller sets them.
			with_skill = false;
		}
	
		public static readonly string PROCEDURE = "dorroto.gift.userPawnSync.strengthen";
		public override string GetProcedure() {
			return PROCEDURE;
		}
		
		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserPawnSyncStrengthenResponse);
		}
		
		public int? user_id { get; set; }
		public int? user_pawn_id { get; set; }
		public List<Int32> user_pawn_id_list { get; set; }
		public bool? with_pawn_data { get; set; }
		public bool? with_skill { get; set; }
		public bool? with_user_sphere_data { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
