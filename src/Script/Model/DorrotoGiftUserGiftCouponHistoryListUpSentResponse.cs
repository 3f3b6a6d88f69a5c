/*
 * Reply class for the sent coupon history call. The JSON "result" object becomes a holder with a
 * list of user gift rows, and UserGiftList hands that list back as received.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポンを取得する（上限指定・送信済）（単体テスト用）
    /// </summary>
    public class DorrotoGiftUserGiftCouponHistoryListUpSentResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftUserGiftCouponHistoryListUpSentResultData result;

        // <value>
        // ユーザーBox情報リスト
        // </value>
        // <remarks>
        // ユーザーBox情報リスト
        // </remarks>
        public List<UserBox_UserGift_TableJson> UserGiftList
        {
            get
            {
                // Returns the deserialized list itself, with no expiry filter, so callers share
                // the same list object. If result is null, this read throws
                // NullReferenceException.
                return result.list;
            }
        }
    }

    public class DorrotoGiftUserGiftCouponHistoryListUpSentResultData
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
