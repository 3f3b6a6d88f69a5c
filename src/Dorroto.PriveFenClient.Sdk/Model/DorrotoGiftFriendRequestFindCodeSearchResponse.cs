/*
 * Maps the JSON "result" of a user-code search straight onto one user row, with no wrapper.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftFriendRequestFindCodeSearchResponse : ResponseBody
	{
		[JsonName("result")]
		public User_User_TableJson result;
	}
}
