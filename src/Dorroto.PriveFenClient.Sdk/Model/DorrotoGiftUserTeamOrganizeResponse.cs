/*
 * Reply body for the organize call, whose result is read from the JSON key result.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserTeamOrganizeResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserTeamOrganizeResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
