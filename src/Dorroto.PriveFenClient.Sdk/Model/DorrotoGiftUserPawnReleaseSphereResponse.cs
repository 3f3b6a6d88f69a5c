/*
 * Response that JsonFx fills from the JSON result member into a
 * DorrotoGiftUserPawnReleaseSphereResultData.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnReleaseSphereResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnReleaseSphereResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
