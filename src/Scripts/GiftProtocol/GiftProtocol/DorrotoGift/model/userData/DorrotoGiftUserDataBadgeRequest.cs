/*
 * Request for dorroto.gift.userData.badge, keyed by a nullable user_id that the constructor leaves
 * unset; the reply is read through DorrotoGiftUserDataBadgeResponse, whose getters default when
 * result is null.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserDataBadgeRequest : RequestParam
    {
		public DorrotoGiftUserDataBadgeRequest ()
		{
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userData.badge";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserDataBadgeResponse);
		}
		
		/// <summary>
		/// ユーザID
		/// </summary>
		public int? user_id{ get; set; }
    }
}
