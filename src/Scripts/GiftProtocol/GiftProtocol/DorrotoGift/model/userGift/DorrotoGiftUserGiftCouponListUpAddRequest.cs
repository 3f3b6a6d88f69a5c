/*
 * Request for dorroto.gift.userGift.coupon.listUpAdd with a user_id and an is_test flag; the
 * constructor sets is_test to false so it holds a value even when callers never touch it.
 */
using System;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserGiftCouponListUpAddRequest : RequestParam
    {
		public DorrotoGiftUserGiftCouponListUpAddRequest ()
		{
			is_test = false;
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userGift.coupon.listUpAdd";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserGiftCouponListUpAddResponse);
		}
		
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
