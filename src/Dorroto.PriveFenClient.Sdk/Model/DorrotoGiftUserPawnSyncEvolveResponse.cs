/*
 * Response that JsonFx fills from the JSON result member into a
 * DorrotoGiftUserPawnSyncEvolveResultData.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnSyncEvolveResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnSyncEvolveResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
