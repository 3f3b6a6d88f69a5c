/*
 * Describes the sent coupon history call without an id list. The two overrides give the procedure
 * string and the reply class, and user_id and is_test carry the arguments.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポンを取得する（上限指定・送信済）（単体テスト用）
    /// </summary>
    public class DorrotoGiftUserGiftCouponHistoryListUpSentRequest : RequestParam
    {
        public DorrotoGiftUserGiftCouponHistoryListUpSentRequest()
        {
            // is_test defaults to false instead of null, so the flag has a value unless a caller
            // changes it.
            is_test = false;
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userGift.coupon.history.listUpSent";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserGiftCouponHistoryListUpSentResponse);
        }

        //ユーザーID
        public int? user_id { set; get; }

        //テストフラグ（true：テスト　false：本番）
        public bool? is_test { set; get; }

    }
}
