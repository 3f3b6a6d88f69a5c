/*
 * Request parameters for "dorroto.gift.friendRequest.accept", paired with
 * DorrotoGiftFriendRequestAcceptResponse. It carries the sender and receiver user ids of the
 * friend request. Both are nullable and no constructor sets them, so each starts null until the
 * caller assigns it.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftFriendRequestAcceptRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.friendRequest.accept";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftFriendRequestAcceptResponse); }

		/// <summary>
		/// ユーザーID(送信元)
		/// </summary>
		public int? user_id_from { get; set; }
		/// <summary>
		/// ユーザーID(送信先)
		/// </summary>
		public int? user_id_to { get; set; }
	}
}
