/*
 * Reply class for the id-narrowed coupon list call. The JSON "result" object becomes a holder
 * whose list carries user gift rows. No accessor is defined, so callers read result.list directly.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポンを取得する（上限指定・ID対応版）（単体テスト用）
    /// </summary>
    public class DorrotoGiftUserGiftCouponListUpAddExResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftUserGiftCouponListUpAddExResultData result;
    }

    public class DorrotoGiftUserGiftCouponListUpAddExResultData
    {
        // <value>
        // ユーザーBox情報リスト
        // </value>
        // <remarks>
        // ユーザーBox情報リスト
        // </remarks>
        public List<UserBox_UserGift_TableJson> list{get;set;}
    }
}
