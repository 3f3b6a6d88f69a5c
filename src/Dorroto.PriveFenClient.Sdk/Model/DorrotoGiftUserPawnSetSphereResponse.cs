/*
 * Response that JsonFx fills from the JSON result member into a
 * DorrotoGiftUserPawnSetSphereResultData.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnSetSphereResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnSetSphereResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
