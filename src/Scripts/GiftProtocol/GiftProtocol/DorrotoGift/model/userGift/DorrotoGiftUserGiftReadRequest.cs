/*
 * Request for dorroto.gift.userGift.read, naming one user gift by a nullable id that the
 * constructor leaves null; the reply type is DorrotoGiftUserGiftReadResponse.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserGiftReadRequest : RequestParam
    {
		public DorrotoGiftUserGiftReadRequest ()
		{
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userGift.read";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserGiftReadResponse);
		}
		
		/// <summary>
		/// ユーザギフトID.
		/// </summary>
		public int? id{ get; set; }
    }
}
