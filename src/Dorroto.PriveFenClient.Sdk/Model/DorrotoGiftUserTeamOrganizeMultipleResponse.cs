/*
 * Reply body for the organize-multiple call, whose result is read from the JSON key result.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserTeamOrganizeMultipleResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserTeamOrganizeMultipleResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
