/*
 * Describes the quest-limited shop call: procedure name and response class are fixed per class,
 * and the caller fills user_id and display_type.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 'dorroto.gift.product.QuestLimitedShop'のリクエスト
    /// </summary>
    public class DorrotoGiftProductQuestLimitedShopRequest : RequestParam
    {

        //クラス共通処理
        public static readonly string PROCEDURE = "dorroto.gift.product.QuestLimitedShop";

        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        /// <summary>
        /// Links this request to DorrotoGiftProductQuestLimitedShopResponse, which reads its first
        /// listed product.
        /// </summary>
        public override System.Type GetResponseType()
        {
            return typeof(DorrotoGiftProductQuestLimitedShopResponse);
        }

        /// <summary>
        /// ユーザID
        /// </summary>
        public int? user_id { get; set; }

        // 表示場所ID
        public string display_type { get; set; }
    }
}
