/*
 * Carries the arguments for sending a coupon to a friend: the sender user_id, the recipient
 * send_user_id, and user_gift_id naming the coupon row in tbl_user_gifts. All three are nullable
 * ints that the empty constructor leaves null.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model{
/// <summary>
/// フレンドにクーポンを送る。
/// </summary>
public class DorrotoGiftFriendSendCouponRequest : RequestParam {

    public DorrotoGiftFriendSendCouponRequest() {
    }

    public static readonly string PROCEDURE = "dorroto.gift.friend.sendCoupon";

    public override string GetProcedure() {
        return PROCEDURE;
    }

    /// <summary>
    /// Pairs the sendCoupon procedure with DorrotoGiftFriendSendCouponResponse as the type expected
    /// back.
    /// </summary>
    public override Type GetResponseType() {
        return typeof(DorrotoGiftFriendSendCouponResponse);
    }

    /// <summary>
    /// ユーザーid
    /// </summary>
    public int? user_id { get; set; }

    /// <summary>
    /// クーポン送付するユーザーid
    /// </summary>
    public int? send_user_id { get; set; }

    /// <summary>
    /// 送付するクーポンのID (tbl_user_gifts)
    /// </summary>
    public int? user_gift_id { get; set; }
}
}
