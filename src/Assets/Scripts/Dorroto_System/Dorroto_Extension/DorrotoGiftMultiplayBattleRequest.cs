/*
 * Maps the battle request lookup response: the JSON result object becomes a result-data instance,
 * and BattleRequestList hands back its battle_request_list unchanged.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 'dorroto.gift.multiplayBattleRequest.getAllByMultiplayBattleId'のレスポンス
    /// </summary>
    public class DorrotoGiftMultiplayBattleRequestResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftMultiplayBattleRequestResultData result;

        //バトルリクエストリスト
        public List<BattleRequest> BattleRequestList
        {
            // Reads through result with no null check, so it is valid only after result has been
            // deserialized; the list reference itself is returned, not a copy.
            get { return result.battle_request_list; }
        }
    }

    /// <summary>
    /// 'dorroto.gift.multiplayBattleRequest.getAllByMultiplayBattleId'のレスポンスのresult部
    /// </summary>
    public class DorrotoGiftMultiplayBattleRequestResultData
    {
        public List<BattleRequest> battle_request_list { get; set; }
    }


}
