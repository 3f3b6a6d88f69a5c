/*
 * Reply class for marking every gift in the user box as read. The JSON "result" value is kept as
 * an untyped list of objects.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ユーザーBox内ギフトを一括既読にする
    /// </summary>
    public class DorrotoGiftUserGiftReadResponse : ResponseBody
    {
        [JsonName("result")]
        public List<object> result;
    }
}
