/*
 * Request for dorroto.gift.userSphere.sell, answered by DorrotoGiftUserSphereSellResponse,
 * carrying a user_id and a list of Int32 ids; the constructor sets no defaults.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Collections.Generic;

	public class DorrotoGiftUserSphereSellRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserSphereSellRequest()
		{	
		}
			
		public static readonly string PROCEDURE = "dorroto.gift.userSphere.sell";
		public override string GetProcedure() {
			return PROCEDURE;
		}
		
		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserSphereSellResponse);
		}
		
		public int? user_id { get; set; }
		public List<Int32> id { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
