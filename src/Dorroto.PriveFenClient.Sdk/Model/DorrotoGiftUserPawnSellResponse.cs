/*
 * Response that JsonFx fills from the JSON result member into a DorrotoGiftUserPawnSellResultData.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnSellResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnSellResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
