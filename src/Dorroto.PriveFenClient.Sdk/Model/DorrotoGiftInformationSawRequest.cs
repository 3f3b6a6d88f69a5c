/*
 * Request parameters for "dorroto.gift.information.saw", paired with
 * DorrotoGiftInformationSawResponse as its response type. It carries the user id and the notice
 * id, and both start null.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftInformationSawRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.information.saw";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftInformationSawResponse); }

		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id { get; set; }
		/// <summary>
		/// お知らせID
		/// </summary>
		public int? information_id { get; set; }
	}
}
