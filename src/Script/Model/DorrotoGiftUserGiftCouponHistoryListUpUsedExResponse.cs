/*
 * Reply class for the id-narrowed used coupon history call. The JSON "result" object becomes a
 * holder whose list carries user gift rows. No accessor unwraps it, so callers read result.list
 * directly.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポンを取得する（上限指定・使用済・ID対応版）（単体テスト用）
    /// </summary>
    public class DorrotoGiftUserGiftCouponHistoryListUpUsedExResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftUserGiftCouponHistoryListUpUsedExResultData result;
    }

    public class DorrotoGiftUserGiftCouponHistoryListUpUsedExResultData
    {
        // <value>
        // ローカルDB-user_gift情報リスト
        // </value>
        // <remarks>
        // ローカルDB-user_gift情報リスト
        // </remarks>
        public List<UserBox_UserGift_TableJson> list{get;set;}
    }
}
