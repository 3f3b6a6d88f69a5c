/*
 * Request parameters for "dorroto.gift.friendRequest.findCodeSearch", paired with
 * DorrotoGiftFriendRequestFindCodeSearchResponse. It carries the searching user's id and the user
 * code being looked up. Both start null because no constructor assigns them.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftFriendRequestFindCodeSearchRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.friendRequest.findCodeSearch";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftFriendRequestFindCodeSearchResponse); }

		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id { get; set; }
		/// <summary>
		/// ユーザーコード
		/// </summary>
		public string user_code { get; set; }
	}
}
