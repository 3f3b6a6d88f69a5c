/*
 * Request for the organize-multiple procedure. Its response type has an empty result. user_id,
 * default_team_no and data go out as the params, and GiftService sends the PROCEDURE string as the
 * method.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;

	public class DorrotoGiftUserTeamOrganizeMultipleRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserTeamOrganizeMultipleRequest()
		{
		}

		public static readonly string PROCEDURE = "dorroto.gift.userTeam.organizeMultiple";
		public override string GetProcedure() {
			return PROCEDURE;
		}

		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserTeamOrganizeMultipleResponse);
		}

		public int? user_id { get; set; }
		public int? default_team_no { get; set; }
		public UserTeamMultiple_DataJson data { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
