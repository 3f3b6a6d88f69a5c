/*
 * Request for the organize procedure with a user id, a team number and a list of user pawn ids.
 * GetResponseType tells GiftService to parse the reply as the organize response.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Collections.Generic;

	public class DorrotoGiftUserTeamOrganizeRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserTeamOrganizeRequest()
		{
		}

		public static readonly string PROCEDURE = "dorroto.gift.userTeam.organize";
		public override string GetProcedure() {
			return PROCEDURE;
		}

		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserTeamOrganizeResponse);
		}

		public int? user_id { get; set; }
		public int? no { get; set; }
		public List<Int32> user_pawn_id { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
