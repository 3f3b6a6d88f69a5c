/*
 * Request parameters for the "dorroto.gift.friend.findCouponFriend" procedure, paired with
 * DorrotoGiftFriendFindCouponFriendResponse as its response type. It carries only a user id, which
 * stays null until set.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftFriendFindCouponFriendRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.friend.findCouponFriend";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftFriendFindCouponFriendResponse); }

		/// <summary>
		/// ユーザID
		/// </summary>
		public int? user_id { get; set; }
	}
}
