/*
 * Reply class for the id-narrowed sent coupon history call. The JSON "result" object becomes a
 * holder whose list carries user gift rows. No accessor unwraps it, so callers read result.list
 * directly.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポンを取得する（上限指定・送信済・ID対応版）（単体テスト用）
    /// </summary>
    public class DorrotoGiftUserGiftCouponHistoryListUpSentExResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftUserGiftCouponHistoryListUpSentExResultData result;
    }

    public class DorrotoGiftUserGiftCouponHistoryListUpSentExResultData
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
