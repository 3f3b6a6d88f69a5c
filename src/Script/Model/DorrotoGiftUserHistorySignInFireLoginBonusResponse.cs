/*
 * Reply class for pressing the login bonus. The JSON "result" value is kept as an untyped list of
 * objects.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ログインボーナス押下
    /// </summary>
    public class DorrotoGiftUserHistorySignInFireLoginBonusResponse : ResponseBody
    {
        [JsonName("result")]
        public List<object> result;
    }
}
