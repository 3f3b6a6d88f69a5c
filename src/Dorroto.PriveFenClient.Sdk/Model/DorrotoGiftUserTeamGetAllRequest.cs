/*
 * Request parameters for the team get-all procedure. GiftService sends the PROCEDURE string as the
 * method and deserializes the reply into the type from GetResponseType. The helper ids are
 * strings, while user_id is a nullable int.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;

	public class DorrotoGiftUserTeamGetAllRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserTeamGetAllRequest()
		{
		}

		public static readonly string PROCEDURE = "dorroto.gift.userTeam.getAll";
		public override string GetProcedure() {
			return PROCEDURE;
		}

		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserTeamGetAllResponse);
		}

		public int? user_id { get; set; }
		public string helper_id { get; set; }
		public string helper_pawn_id { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
