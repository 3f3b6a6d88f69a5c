/*
 * Request for the dorroto.gift.user.swearWordCheck procedure: word holds the text to check, the
 * constructor sets no defaults, and the reply is typed as DorrotoGiftUserSwearWordCheckResponse.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserSwearWordCheckRequest : RequestParam
    {
		public DorrotoGiftUserSwearWordCheckRequest ()
		{
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.user.swearWordCheck";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserSwearWordCheckResponse);
		}
		
		/// <summary>
		/// チェック対象の文字列.
		/// </summary>
		public string word{ get; set; }
    }
}
