/*
 * Request for dorroto.gift.userData.recoverBp carrying only a nullable user_id, left null by the
 * constructor; the reply, DorrotoGiftUserDataRecoverBpResponse, exposes its result only as an
 * untyped list.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserDataRecoverBpRequest : RequestParam
    {
		public DorrotoGiftUserDataRecoverBpRequest ()
		{
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userData.recoverBp";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserDataRecoverBpResponse);
		}
		
		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id{ get; set; }
    }
}
