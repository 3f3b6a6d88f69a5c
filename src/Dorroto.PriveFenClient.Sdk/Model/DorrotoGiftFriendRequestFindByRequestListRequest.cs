/*
 * Request parameters for "dorroto.gift.friendRequest.findByRequestList", paired with
 * DorrotoGiftFriendRequestFindByRequestListResponse as its response type. It carries a single
 * nullable user id, which starts null.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftFriendRequestFindByRequestListRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.friendRequest.findByRequestList";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftFriendRequestFindByRequestListResponse); }

		/// <summary>
		/// ユーザID
		/// </summary>
		public int? user_id { get; set; }
	}
}
