/*
 * Request for buying a product with gold: the caller names the product by iap_code, adds user_id
 * and the list_time_at from the product list, and the reply type is fixed by GetResponseType.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.product.purchaseAtGold'のリクエスト
	/// </summary>
	public class DorrotoGiftProductPurchaseAtGoldRequest: RequestParam
	{

		//クラス共通処理
		public static readonly string PROCEDURE = "dorroto.gift.product.purchaseAtGold";

		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		/// <summary>
		/// Returns DorrotoGiftProductPurchaseAtGoldResponse.
		/// </summary>
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftProductPurchaseAtGoldResponse);
		}

        /// <summary>
        /// ユーザーID
        /// </summary>
        public int? user_id { get; set; }

        // 購入する商品の商品コード
        public string iap_code { get; set; }

        // 商品リストに紐づいているリスト取得日時
        public long? list_time_at { get; set; }

    }
}
