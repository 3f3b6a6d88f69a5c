/*
 * Reply class for the coupon list call. The JSON "result" object becomes a holder with the user
 * gift rows, and UserGiftList returns only the rows that have not yet expired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポンを取得する（上限指定）（単体テスト用）
    /// </summary>
    public class DorrotoGiftUserGiftCouponListUpAddResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftUserGiftCouponListUpAddResultData result;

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
                long now = UnixTime.ToUnixTime(DateTime.Now);
                // Keeps rows whose expired_at is 0 or not earlier than the current time, which is
                // taken fresh on each read. For example, with now at 1000, values 0, 999, 1000 and
                // 1500 keep 0, 1000 and 1500. ToList builds a new list every time.
                return result.list.Where(c => c.expired_at == 0 || c.expired_at >= now).ToList();
            }
        }
    }

    public class DorrotoGiftUserGiftCouponListUpAddResultData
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
