/*
 * Request parameters for "dorroto.gift.information.lookupEx", paired with
 * DorrotoGiftInformationLookupExResponse as its response type. It carries only a notice master id,
 * which starts null.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftInformationLookupExRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.information.lookupEx";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftInformationLookupExResponse); }

		/// <summary>
		/// お知らせマスタID
		/// </summary>
		public int? id { get; set; }
	}
}
