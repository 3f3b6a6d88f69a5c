/*
 * Request for dorroto.gift.userPresent.accept, answered by DorrotoGiftUserPresentAcceptResponse,
 * carrying a user_id and a list of ids.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Collections.Generic;

	public class DorrotoGiftUserPresentAcceptRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserPresentAcceptRequest()
		{	
		}
	
		public static readonly string PROCEDURE = "dorroto.gift.userPresent.accept";
		public override string GetProcedure() {
			return PROCEDURE;
		}
		
		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserPresentAcceptResponse);
		}
		
		/// <summary>
		/// id is a list of Int32 values, not a single id, and it starts null.
		/// </summary>
		public List<Int32> id { get; set; }
		public int? user_id { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
