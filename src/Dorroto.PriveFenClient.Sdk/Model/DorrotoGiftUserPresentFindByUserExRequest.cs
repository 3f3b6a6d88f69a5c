/*
 * Request for dorroto.gift.userPresent.findByUserEx, answered by
 * DorrotoGiftUserPresentFindByUserExResponse, that sends only a user_id.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;

	public class DorrotoGiftUserPresentFindByUserExRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserPresentFindByUserExRequest()
		{	
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userPresent.findByUserEx";
		public override string GetProcedure() {
			return PROCEDURE;
		}
		
		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserPresentFindByUserExResponse);
		}
		
		public int? user_id { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
