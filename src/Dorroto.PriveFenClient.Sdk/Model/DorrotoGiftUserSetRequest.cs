using System;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// ユーザー情報更新
	/// </summary>
	public class DorrotoGiftUserSetRequest : RequestParam
	{
		/** サーバーに渡すパラメーター一覧 */

		/// <summary>
		/// ユーザーID
		/// </summary>
		public int?  id { get; set; }

		/// <summary>
		/// ユーザー名
		/// </summary>
		public string  name { get; set; }

		/// <summary>
		/// プローフィール(comment)
		/// </summary>
		public string  comment { get; set; }

		/// <summary>
		/// デバイスUID
		/// </summary>
		public string  udid { get; set; }

		/// <summary>
		/// デバイストークン
		/// </summary>
		public string  device_token { get; set; }

		/// <summary>
		/// デバイス名
		/// </summary>
		public string  device_name { get; set; }

		/// <summary>
		/// ユーザー os 機種情報 (/^(android|ios|desktop|unknown)$/)
		/// </summary>
		public string  os_type { get; set; }

		/// <summary>
		/// os バージョン
		/// </summary>
		public string  os_version { get; set; }

		/// <summary>
		/// プッシュ通知を受け取るかどうか
		/// </summary>
		public bool?  allow_notification { get; set; }

		/// <summary>
		/// チュートリアル進行状況
		/// </summary>
		public int?  tutorial_progress { get; set; }

		/** 使用するプロシージャ名 */
		public static readonly string PROCEDURE = "dorroto.gift.user.set";

		/**
		 * プロシージャ名を返す
		 */
		public override string GetProcedure()
		{
			// No parameter has a default here, so every field left unset is null. os_type should
			// follow the pattern in its doc comment, just as the reservation request's does.
			return PROCEDURE;
		}

		/**
		 * レスポンス型を返す
		 */
		public override System.Type GetResponseType()
		{
			// The response type must stay paired with PROCEDURE for this request.
			return typeof(DorrotoGiftUserSetResponse);
		}		
	}
}
