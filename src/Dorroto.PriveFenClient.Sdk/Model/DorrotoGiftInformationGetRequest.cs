/*
 * Request parameters for "dorroto.gift.information.get", paired with
 * DorrotoGiftInformationGetResponse as its response type. It carries one user id, which starts
 * null.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftInformationGetRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.information.get";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftInformationGetResponse); }

		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id { get; set; }
	}
}
