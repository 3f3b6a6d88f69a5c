/*
 * Reply class for the id-narrowed coupon receive call. The JSON "result" object becomes a holder
 * whose list carries user gift rows. No accessor unwraps it, so callers read result.list directly.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポンを受け取る（上限指定・ID対応版）（単体テスト用）
    /// </summary>
    public class DorrotoGiftUserGiftCouponListUpReceiveExResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftUserGiftCouponListUpReceiveExResultData result;
    }

    public class DorrotoGiftUserGiftCouponListUpReceiveExResultData
    {
        // <value>
        // ユーザーBox情報リスト
        // </value>
        // <remarks>
        // ユーザーBox情報リスト
        // </remarks>
        public List<UserBox_UserGift_TableJson> list { get; set; }
    }
}
