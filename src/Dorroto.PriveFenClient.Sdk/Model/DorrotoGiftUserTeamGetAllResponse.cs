/*
 * Reply body for the team get-all call; the team data is read from the JSON key result.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserTeamGetAllResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserTeamGetAllResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
