/*
 * Maps the reply that carries a user's unread gift total: the JSON "result" object becomes a
 * holder with a nullable int, and UnreadCount unwraps that int.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ユーザーBox未読ギフト総数を取得する
    /// </summary>
    public class DorrotoGiftUserGiftCountUnreadResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftUserGiftCountUnreadResultData result;

        /**
         * 未読ギフト総数の取得
         */
        public int UnreadCount
        {
            get
            {
                // Reads through both levels with no checks. If result is null, the read throws
                // NullReferenceException, and if value is null, .Value throws
                // InvalidOperationException.
                return result.value.Value;
            }
        }
    }

    public class DorrotoGiftUserGiftCountUnreadResultData
    {
        /// <value>
        /// unreadCount
        /// </value>
        /// <remarks>
        /// 未読ギフト総数
        /// </remarks>
        public int? value { get; set; }
    }
}
