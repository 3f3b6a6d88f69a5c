using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserLookupByCodeRequest : RequestParam
    {
		public DorrotoGiftUserLookupByCodeRequest ()
		{
			// Every flag set here starts false, so each extra section is requested only when a
			// caller turns it on; code stays null for the caller to fill.
			on_cache = false;
			with_data_sensitive = false;
			with_data = false;
			with_friend = false;
			with_friend_count = false;
			with_pawn = false;
			with_team_leader = false;
			with_team = false;
			with_signed_at = false;
		}
		
		/// <summary>
		/// Procedure name for this request; GetResponseType pairs it with
		/// DorrotoGiftUserLookupByCodeResponse, whose result is a single User_User_TableJson.
		/// </summary>
		public static readonly string PROCEDURE = "dorroto.gift.user.lookupByCode";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserLookupByCodeResponse);
		}
		
		/// <summary>
		/// ユーザコード.
		/// </summary>
		public string code{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： true.
		/// </summary>
		public bool? is_active{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? on_cache{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? with_data_sensitive{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? with_data{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? with_friend{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? with_friend_count{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? with_pawn{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? with_team_leader{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? with_team{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? with_signed_at{ get; set; }
    }
}
