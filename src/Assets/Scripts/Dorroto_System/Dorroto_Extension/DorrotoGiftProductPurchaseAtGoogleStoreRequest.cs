/*
 * Request for a Google Play purchase: it sends user_id, the purchase data string with its
 * signature, and the list_time_at tied to the product list, under a fixed procedure name.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 'dorroto.gift.product.purchaseAtGoogleStore'のリクエスト
    /// </summary>
    public class DorrotoGiftProductPurchaseAtGoogleStoreRequest : RequestParam
    {

        //クラス共通処理
        public static readonly string PROCEDURE = "dorroto.gift.product.purchaseAtGoogleStore";

        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        /// <summary>
        /// Points to DorrotoGiftProductPurchaseAtGoogleStoreResponse as the reply class.
        /// </summary>
        public override System.Type GetResponseType()
        {
            return typeof(DorrotoGiftProductPurchaseAtGoogleStoreResponse);
        }

        /// <summary>
        /// ユーザーID
        /// </summary>
        public int? user_id { get; set; }

        // Androidが発行するレシートパラメータ
        public string purchase_data { get; set; }

        // 購入データのシグネチャ
        public string purchase_signature { get; set; }

        // 商品リストに紐づいているリスト取得日時
        public long? list_time_at { get; set; }

    }
}
