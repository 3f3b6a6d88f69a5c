/*
 * Response for the coupon-friend lookup. The JSON "result" maps to a wrapper whose list holds
 * friend rows, and unlike the other friend lookups it has no count or list helpers.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class DorrotoGiftFriendFindCouponFriendResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftFriendFindCouponFriendResultData result;
    }

    public class DorrotoGiftFriendFindCouponFriendResultData
    {
        public List<User_Box_Friend_TableJson> list { get; set; }
    }
}
