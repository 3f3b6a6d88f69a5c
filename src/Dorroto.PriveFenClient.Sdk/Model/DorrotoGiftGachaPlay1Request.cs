/*
 * Request parameters for "dorroto.gift.gacha.play1", paired with DorrotoGiftGachaPlay1Response as
 * its response type. It carries the gacha master id and the user id, and both stay null until set.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftGachaPlay1Request : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.gacha.play1";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftGachaPlay1Response); }

		/// <summary>
		/// ガチャマスタID
		/// </summary>
		public int? id { get; set; }
		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id { get; set; }
	}
}
