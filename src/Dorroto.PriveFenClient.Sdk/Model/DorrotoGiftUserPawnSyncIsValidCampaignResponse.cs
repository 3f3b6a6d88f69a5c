/*
 * Response to the campaign check that turns the nullable is_valid flag into a plain bool.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;

	public class DorrotoGiftUserPawnSyncIsValidCampaignResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		/// <summary>
		/// Reading .Value requires result and is_valid to be present; a null is_valid throws
		/// InvalidOperationException.
		/// </summary>
		public Boolean IsCampaignValid
		{
			get {return result.is_valid.Value;}
		}
	
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnSyncIsValidCampaignResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
