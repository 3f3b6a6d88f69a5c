/*
 * Request parameters for "dorroto.gift.master.getAll", paired with DorrotoGiftMasterGetAllResponse
 * as its response type. It carries a user id and an on_cache flag.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMasterGetAllRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.master.getAll";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftMasterGetAllResponse); }

		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id { get; set; }
		/// <summary>
		/// キャッシュの受け渡し
		/// </summary>
		public bool? on_cache { get; set; }

		/// <summary>
		/// on_cache defaults to true while user_id stays null, so callers set it to false
		/// explicitly when they want the other behavior.
		/// </summary>
		public DorrotoGiftMasterGetAllRequest()
		{
			on_cache = true;
		}
	}
}
