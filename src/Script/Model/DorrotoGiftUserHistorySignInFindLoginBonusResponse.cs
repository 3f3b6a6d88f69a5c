/*
 * Reply class for the claimable login bonus call. The JSON "result" object becomes a holder with a
 * list of login bonus rows, and LoginBonusList returns that list.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ログインボーナス受取可能分取得
    /// </summary>
    public class DorrotoGiftUserHistorySignInFindLoginBonusResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftUserHistorySignInFindLoginBonusResultData result;

        /// <value>
        /// ログインボーナス付与情報
        /// </value>
        /// <remarks>
        /// ログインボーナス付与情報
        /// </remarks>
        public List<Game_LoginBonus_TableJson> LoginBonusList
        {
            get
            {
                // Returns the list as received, without filtering, so callers share the same list
                // object. If result is null, this read throws NullReferenceException.
                return result.list;
            }
        }
    }

    public class DorrotoGiftUserHistorySignInFindLoginBonusResultData
    {
        /// <value>
        /// ログインボーナス付与情報リスト
        /// </value>
        /// <remarks>
        /// ログインボーナス付与情報リスト
        /// </remarks>
        public List<Game_LoginBonus_TableJson> list { get; set; }
    }
}
