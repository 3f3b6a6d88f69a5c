/*
 * Campaign-check payload holding one nullable is_valid flag.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnSyncIsValidCampaignResultData
	{		
		public bool? is_valid { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
