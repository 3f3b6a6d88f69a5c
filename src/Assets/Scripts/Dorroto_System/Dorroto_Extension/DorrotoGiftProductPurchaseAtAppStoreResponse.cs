/*
 * Maps the App Store purchase reply into a result holder carrying a status flag and a message.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.product.purchaseAtAppStore'のレスポンス
	/// </summary>
	public class DorrotoGiftProductPurchaseAtAppStoreResponse : ResponseBody
	{

		/// <summary>
		/// Bound to the JSON key result; its status is bool?, so an absent flag stays null instead
		/// of reading as false.
		/// </summary>
		[JsonName("result")]
		public DorrotoGiftProductPurchaseAtAppStoreResultData result;

	}

	/// <summary>
	/// 'dorroto.gift.product.purchaseAtAppStore'のレスポンスのresult部
	/// </summary>
	public class DorrotoGiftProductPurchaseAtAppStoreResultData
	{
        // 判定処理に成功したか
        public bool? status { get; set; }

        // 判定結果のメッセージ
        public string message { get; set; }
	}

}
