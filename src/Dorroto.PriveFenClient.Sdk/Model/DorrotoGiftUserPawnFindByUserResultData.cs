/*
 * Payload holding the list of pawn rows read from the JSON result member.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System.Collections.Generic;

	public class DorrotoGiftUserPawnFindByUserResultData
	{		
		public List<UserBox_UserPawn_TableJson> list { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
