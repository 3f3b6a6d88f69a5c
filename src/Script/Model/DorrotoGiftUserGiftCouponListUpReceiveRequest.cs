/*
 * Describes the coupon receive call without an id list. The two overrides give the procedure
 * string and the reply class, and user_id and is_test carry the arguments.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポンを受け取る（上限指定）（単体テスト用）
    /// </summary>
    public class DorrotoGiftUserGiftCouponListUpReceiveRequest : RequestParam
    {
        public DorrotoGiftUserGiftCouponListUpReceiveRequest()
        {
            // is_test defaults to false instead of null, so the flag has a value unless a caller
            // changes it.
            is_test = false;
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userGift.coupon.listUpReceive";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserGiftCouponListUpReceiveResponse);
        }

        //ユーザーID
        public int? user_id { set; get; }

        //テストフラグ（true：テスト　false：本番）
        public bool? is_test { set; get; }

    }
}
