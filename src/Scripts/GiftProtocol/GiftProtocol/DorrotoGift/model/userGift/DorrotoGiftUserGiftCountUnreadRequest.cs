/*
 * Request for dorroto.gift.userGift.countUnread carrying a nullable user_id that the constructor
 * leaves null; the reply type returned by GetResponseType is
 * DorrotoGiftUserGiftCountUnreadResponse.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserGiftCountUnreadRequest : RequestParam
    {
		public DorrotoGiftUserGiftCountUnreadRequest ()
		{
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userGift.countUnread";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserGiftCountUnreadResponse);
		}
		
		/// <summary>
		/// ユーザID.
		/// </summary>
		public int? user_id{ get; set; }
    }
}
