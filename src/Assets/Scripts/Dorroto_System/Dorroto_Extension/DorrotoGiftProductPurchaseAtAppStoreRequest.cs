/*
 * Request for an App Store purchase: the caller sends user_id, the receipt string and the
 * list_time_at paired with the product list, and the reply carries a status and message.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.product.purchaseAtAppStore'のリクエスト
	/// </summary>
	public class DorrotoGiftProductPurchaseAtAppStoreRequest: RequestParam
	{

		//クラス共通処理
		public static readonly string PROCEDURE = "dorroto.gift.product.purchaseAtAppStore";

		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		/// <summary>
		/// Names DorrotoGiftProductPurchaseAtAppStoreResponse as the reply class.
		/// </summary>
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftProductPurchaseAtAppStoreResponse);
		}

        /// <summary>
        /// ユーザーID
        /// </summary>
        public int? user_id { get; set; }

        // iOSが発行するレシートパラメータ
        public string receipt { get; set; }

        // 商品リストに紐づいているリスト取得日時
        public long? list_time_at { get; set; }

    }
}
