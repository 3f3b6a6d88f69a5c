/*
 * Request for dorroto.gift.userExtension.get with a nullable user_id; its reply,
 * DorrotoGiftUserExtensionGetResponse, finds the pawn and sphere extension entries by
 * capacity_type.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserExtensionGetRequest : RequestParam
    {
		public DorrotoGiftUserExtensionGetRequest ()
		{
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userExtension.get";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserExtensionGetResponse);
		}
		
		/// <summary>
		/// ユーザID.
		/// </summary>
		public int? user_id{ get; set; }
    }
}
