/*
 * Request for the dorroto.gift.userPawnBook.get procedure, answered by
 * DorrotoGiftUserPawnBookGetResponse, that sends a user_id and an on_cache flag.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;

	public class DorrotoGiftUserPawnBookGetRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserPawnBookGetRequest()
		{
			// on_cache is a string, not a bool, and starts as "true" on every new request.
			on_cache = "true";
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userPawnBook.get";
		public override string GetProcedure() {
			return PROCEDURE;
		}
		
		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserPawnBookGetResponse);
		}
		
		public int? user_id { get; set; }
		public string on_cache { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
