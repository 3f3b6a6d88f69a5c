/*
 * Request for dorroto.gift.userGift.coupon.listUpAddEx; unlike the listUpAdd request it also sends
 * id, a List<object> of gift ids, so element types are not checked at compile time. The
 * constructor sets is_test to false and leaves both ids null.
 */
using System;
using System.Collections.Generic;

using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftUserGiftCouponListUpAddExRequest : RequestParam
    {
		public DorrotoGiftUserGiftCouponListUpAddExRequest ()
		{
			is_test = false;
		}
		
		public static readonly string PROCEDURE = "dorroto.gift.userGift.coupon.listUpAddEx";
		
		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override Type GetResponseType()
		{
			return typeof (DorrotoGiftUserGiftCouponListUpAddExResponse);
		}
		
		/// <summary>
		/// ギフトIDの一覧.
		/// </summary>
		public List<object> id{ get; set; }
		
		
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
