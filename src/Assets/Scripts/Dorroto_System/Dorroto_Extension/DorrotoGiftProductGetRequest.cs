/*
 * Request for the product list procedure: callers set user_id, shop_type and os_type, and the
 * reply type is DorrotoGiftProductGetResponse.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 'dorroto.gift.product.get'のリクエスト
    /// </summary>
    public class DorrotoGiftProductGetRequest : RequestParam
    {

        //クラス共通処理
        public static readonly string PROCEDURE = "dorroto.gift.product.get";

        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        /// <summary>
        /// The matching response returns the product list together with list_time_at and shop_type.
        /// </summary>
        public override System.Type GetResponseType()
        {
            return typeof(DorrotoGiftProductGetResponse);
        }

        /// <summary>
        /// ユーザID
        /// </summary>
        public int? user_id { get; set; }

        // 取得するショップID
        public string shop_type { get; set; }

        // OSタイプの指定
        public string os_type { get; set; }
    }
}
