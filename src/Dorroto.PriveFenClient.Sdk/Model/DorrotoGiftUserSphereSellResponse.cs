/*
 * Reply body for the sphere sale; its data is read from the JSON key result.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserSphereSellResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserSphereSellResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
