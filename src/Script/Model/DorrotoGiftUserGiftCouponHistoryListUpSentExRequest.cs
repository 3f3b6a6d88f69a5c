/*
 * Describes one call to the coupon history procedure for sent coupons, narrowed by a list of ids.
 * GetProcedure supplies the procedure string, GetResponseType names the reply class, and the
 * properties carry the arguments.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポンを取得する（上限指定・送信済・ID対応版）（単体テスト用）
    /// </summary>
    public class DorrotoGiftUserGiftCouponHistoryListUpSentExRequest : RequestParam
    {
        public DorrotoGiftUserGiftCouponHistoryListUpSentExRequest()
        {
            // Starts is_test at false rather than null, so the flag holds a value unless a caller
            // changes it.
            is_test = false;
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userGift.coupon.history.listUpSentEx";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserGiftCouponHistoryListUpSentExResponse);
        }

        //user_user_gift_id(配列)
        public List<object> id { set; get; }

        //ユーザーID
        public int? user_id { set; get; }

        //テストフラグ（true：テスト　false：本番）
        public bool? is_test { set; get; }

    }
}
