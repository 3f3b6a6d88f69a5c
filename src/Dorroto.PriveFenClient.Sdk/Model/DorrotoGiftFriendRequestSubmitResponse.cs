/*
 * Maps the JSON "result" of submitting a friend request onto a wrapper holding a nullable id and a
 * nullable status.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftFriendRequestSubmitResponse : ResponseBody
	{
		[JsonName("result")]
		public DorrotoGiftFriendRequestSubmitResultData result;
	}

	public class DorrotoGiftFriendRequestSubmitResultData
	{
		public int? id { get; set; }
		public int? status { get; set; }
	}
}
