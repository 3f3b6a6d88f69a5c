/*
 * Response that JsonFx fills from the JSON result member into a
 * DorrotoGiftUserPawnToggleFavoriteResultData.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnToggleFavoriteResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnToggleFavoriteResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
