/*
 * Payload under result in the pawn-book response: the list of pawn-book rows.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System.Collections.Generic;

	public class DorrotoGiftUserPawnBookGetResultData
	{
		public List<UserBox_UserPawnBook_TableJson> list { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
