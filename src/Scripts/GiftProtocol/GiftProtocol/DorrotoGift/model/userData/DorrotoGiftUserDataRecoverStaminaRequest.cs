/*
 * Request for dorroto.gift.userData.recoverStamina carrying only a nullable user_id, left null by
 * the constructor; the reply, DorrotoGiftUserDataRecoverStaminaResponse, exposes its result only
 * as an untyped list.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserDataRecoverStaminaRequest : RequestParam
    {
		public DorrotoGiftUserDataRecoverStaminaRequest ()
		{
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userData.recoverStamina";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserDataRecoverStaminaResponse);
		}
		
		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id{ get; set; }
    }
}
