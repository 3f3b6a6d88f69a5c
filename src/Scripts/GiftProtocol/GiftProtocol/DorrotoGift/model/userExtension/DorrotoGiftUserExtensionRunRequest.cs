/*
 * Request for dorroto.gift.userExtension.run that pairs an extension id with a user_id, both left
 * null by the constructor; the reply, DorrotoGiftUserExtensionRunResponse, is an untyped list.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserExtensionRunRequest : RequestParam
    {
		public DorrotoGiftUserExtensionRunRequest ()
		{
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userExtension.run";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserExtensionRunResponse);
		}
		
		/// <summary>
		/// 拡張ID.
		/// </summary>
		public int? id{ get; set; }
		
		
		/// <summary>
		/// ユーザID.
		/// </summary>
		public int? user_id{ get; set; }
    }
}
