/*
 * Request for dorroto.gift.userPawnSync.isValidCampaign, answered by
 * DorrotoGiftUserPawnSyncIsValidCampaignResponse; it declares no parameters of its own.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;

	public class DorrotoGiftUserPawnSyncIsValidCampaignRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserPawnSyncIsValidCampaignRequest()
		{	
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userPawnSync.isValidCampaign";
		public override string GetProcedure() {
			return PROCEDURE;
		}
		
		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserPawnSyncIsValidCampaignResponse);
		}
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
