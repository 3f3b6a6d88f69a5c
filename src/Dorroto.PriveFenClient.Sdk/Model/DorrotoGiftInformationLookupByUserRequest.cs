/*
 * Request parameters for "dorroto.gift.information.lookupByUser", paired with
 * DorrotoGiftInformationLookupByUserResponse as its response type. It carries a notice master id
 * and a user id, and both start null.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftInformationLookupByUserRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.information.lookupByUser";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftInformationLookupByUserResponse); }

		/// <summary>
		/// お知らせマスタID
		/// </summary>
		public int? id { get; set; }
		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id { get; set; }
	}
}
