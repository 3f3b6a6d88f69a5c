/*
 * Response that JsonFx fills from the JSON result member into a
 * DorrotoGiftUserPawnEditSphereResultData.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnEditSphereResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnEditSphereResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
