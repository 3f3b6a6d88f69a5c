/*
 * Five numbered team lists plus one helper pawn. A team that is not set leaves its list null
 * rather than empty.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System.Collections.Generic;

	public class DorrotoGiftUserTeamGetAllResultData
	{
		public List<UserBox_UserTeam_TableJson> team1 { get; set; }
		public List<UserBox_UserTeam_TableJson> team2 { get; set; }
		public List<UserBox_UserTeam_TableJson> team3 { get; set; }
		public List<UserBox_UserTeam_TableJson> team4 { get; set; }
		public List<UserBox_UserTeam_TableJson> team5 { get; set; }
		public UserBox_UserPawn_TableJson helper { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
