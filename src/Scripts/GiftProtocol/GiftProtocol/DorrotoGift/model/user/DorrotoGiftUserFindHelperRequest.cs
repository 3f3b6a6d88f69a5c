/*
 * Request parameters for the dorroto.gift.user.findHelper procedure, answered by
 * DorrotoGiftUserFindHelperResponse; the constructor presets length and with_signed_at, and leaves
 * id null.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserFindHelperRequest : RequestParam
    {
		public DorrotoGiftUserFindHelperRequest ()
		{
			// Set here rather than left null, so an untouched request already carries 3.
			length = 3;
			with_signed_at = false;
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.user.findHelper";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserFindHelperResponse);
		}
		
		/// <summary>
		/// ユーザID.
		/// </summary>
		public int? id{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： 3.
		/// </summary>
		public int? length{ get; set; }
		
		
		/// <summary>
		/// デフォルト値 ： false.
		/// </summary>
		public bool? with_signed_at{ get; set; }
    }
}
