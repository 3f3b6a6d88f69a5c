/*
 * Request for dorroto.gift.userGift.useCoupon that names one user gift by id together with
 * user_id; is_test starts as false in the constructor while both ids start null, and the reply is
 * typed as DorrotoGiftUserGiftUseCouponResponse.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserGiftUseCouponRequest : RequestParam
    {
		public DorrotoGiftUserGiftUseCouponRequest ()
		{
			is_test = false;
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userGift.useCoupon";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserGiftUseCouponResponse);
		}
		
		/// <summary>
		/// ユーザギフトID.
		/// </summary>
		public int? id{ get; set; }
		
		
		/// <summary>
		/// ユーザID.
		/// </summary>
		public int? user_id{ get; set; }
		
		
		/// <summary>
		/// テスト用チェックフラグデフォルト値 ： false.
		/// </summary>
		public bool? is_test{ get; set; }
    }
}
